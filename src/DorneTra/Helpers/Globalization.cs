namespace DorneTra.Helpers
{
    // The texts of the mailbox quota and calendar permission dialogs.
    internal static class Globalization
    {
        internal const string mbxProperties = "Mailbox quotas - ";
        internal const string mbxPropertiesMultiple = "Mailbox quotas - multiple users";
        internal const string mbxCalendarPermissions = "Calendar permissions - ";
        internal const string mbxCalendarPermissionsMultiple = "Calendar permissions - multiple users";
        internal const string mailboxQuotasTitle = "Mailbox quotas";
        internal const string permissionLabel = "Permission:";
        internal const string calendarPermissionsTitle = "Calendar permissions";
        internal const string nameColumnHeader = "Name";
        internal const string emailColumnHeader = "E-mail address";
        internal const string reviewerAccessRight = "Reviewer";
        internal const string editorAccessRight = "editor";
        internal const string losDefault = "default";
        internal const string losAnonymous = "anonymous";
        internal const string cmdOK = "OK";
        internal const string cmdCancel = "Cancel";
        internal const string txtBtnAdd = "Add...";
        internal const string txtBtnRemove = "Remove";
        internal const string grpSizeLimit = "Storage limits";
        internal const string radioDay = "Use the default limits of the organization";
        internal const string radioWeek = "Use these limits (GB):";
        internal const string lblMax = "Issue a warning at:";
        internal const string lblSend = "Prohibit sending at:";
        internal const string lblReceive = "Prohibit sending and receiving at:";
        internal const string lblGigabytes = "GB";
        internal const string lblDetails = "Mailbox usage:";
        internal const string lblStatus = "";
        internal const string lblSharingPermissionType = "Sharing:";
        internal const string invalidQuotaMessage = "The limits must be numbers of gigabytes.";
    }

    // The control names of the mailbox quota and calendar permission dialogs.
    internal static class DefaultStrings
    {
        internal const string txtEditMailboxQuotas = "MailboxQuotas";
        internal const string txtEditCalendarPermission = "CalendarPermissions";
        internal const string txtCmdOK = "cmdOK";
        internal const string txtCmdCancel = "cmdCancel";
        internal const string txtBtnAdd = "btnAdd";
        internal const string txtBtnRemove = "btnRemove";
        internal const string cmbCalendarPermissionType = "cmbCalendarPermissionType";
        internal const string txtCmbSharingPermissionType = "cmbSharingPermissionType";
        internal const string txtColDisplayNameDataPropertyName = "DisplayName";
        internal const string txtColEmailAddresses = "colEmailAddresses";
        internal const string txtColEmailAddressesDataPropertyName = "RecipientPrincipal";
        internal const string txtData = "dataGridView1";
        internal const string txtGrpPeriod = "grpPeriod";
        internal const string txtLblCalendarProperties = "lblCalendarProperties";
        internal const string txtLblDetails = "lblDetails";
        internal const string txtLblMax = "lblMax";
        internal const string txtLblReceive = "lblReceive";
        internal const string txtLblSend = "lblSend";
        internal const string txtLblSendGoal = "lblSendGoal";
        internal const string txtLblSharingPermissionType = "lblSharingPermission";
        internal const string txtLblStatus = "lblStatus";
        internal const string txtLblUnlimGoal = "lblUnlimGoal";
        internal const string txtLblWarn = "lblWarn";
        internal const string txtMessageGoalX = "messageGoalX";
        internal const string txtMessageMaxX = "messageMaxX";
        internal const string txtMessageWarnX = "messageWarnX";
        internal const string txtPrgOperation = "prgOperation";
        internal const string txtRadioDay = "radioDay";
        internal const string txtRadioWeek = "radioWeek";
    }
}
