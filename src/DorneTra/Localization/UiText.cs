namespace DorneTra.Localization
{
    // Names and texts of the controls of the dialogs.
    internal static class UiText
    {
        internal static string AcceptButtonName() { return "acceptButton"; }
        internal static string CancelButtonName() { return "cancelButton"; }
        internal static string YesText() { return "&Yes"; }
        internal static string NoText() { return "&No"; }
        internal static string OptionCheckBoxName() { return "optionCheckBox"; }
        internal static string OptionCheckBoxText() { return "Do not ask again"; }
        internal static string MessageLabelName() { return "messageLabel"; }
        internal static string PromptMessageText() { return "Users have been changed. Update their e-mail (proxy) addresses?"; }
        internal static string IconPictureBoxName() { return "iconPictureBox"; }
        internal static string ConfirmPromptName() { return "ConfirmPrompt"; }
        internal static string ConfirmPromptTitle() { return "Update e-mail addresses of changed users"; }

        internal static string OkText() { return "OK"; }
        internal static string CancelText() { return "Cancel"; }
        internal static string ListSeparator() { return ", "; }
        internal static string Quote() { return "\""; }
        internal static string DeliveryManagementDialogName() { return "DeliveryManagementDialog"; }
        internal static string DeliveryManagementDialogTitle() { return "Delivery management"; }
        internal static string DeliveryTitlePrefix() { return "Delivery management - "; }
        internal static string DeliveryTitleMultiple() { return "Delivery management - multiple groups"; }
        internal static string AcceptGroupBoxName() { return "acceptGroupBox"; }
        internal static string AcceptGroupBoxText() { return "Accept messages from"; }
        internal static string AllSendersRadioName() { return "allSendersRadioButton"; }
        internal static string AllSendersRadioText() { return "All senders"; }
        internal static string OnlySendersRadioName() { return "onlySendersRadioButton"; }
        internal static string OnlySendersRadioText() { return "Only senders in the following list:"; }
        internal static string AcceptSendersEditorName() { return "acceptSendersEditor"; }
        internal static string RequireAuthenticationName() { return "requireAuthenticationCheckBox"; }
        internal static string RequireAuthenticationText() { return "Require that all senders are authenticated"; }
        internal static string RejectGroupBoxName() { return "rejectGroupBox"; }
        internal static string RejectGroupBoxText() { return "Reject messages from"; }
        internal static string RejectNoSendersRadioName() { return "rejectNoSendersRadioButton"; }
        internal static string RejectNoSendersRadioText() { return "No senders"; }
        internal static string RejectListedRadioName() { return "rejectListedRadioButton"; }
        internal static string RejectListedRadioText() { return "Senders in the following list:"; }
        internal static string RejectSendersEditorName() { return "rejectSendersEditor"; }
        internal static string ApprovalGroupBoxName() { return "approvalGroupBox"; }
        internal static string ApprovalGroupBoxText() { return "Message approval"; }
        internal static string ModerationCheckBoxName() { return "moderationCheckBox"; }
        internal static string ModerationCheckBoxText() { return "Messages sent to this group must be approved by:"; }
        internal static string ModeratorsEditorName() { return "moderatorsEditor"; }
        internal static string BypassLabelName() { return "bypassLabel"; }
        internal static string BypassLabelText() { return "Senders who don't need approval:"; }
        internal static string BypassModerationEditorName() { return "bypassModerationEditor"; }
        internal static string NotifyAllRadioName() { return "notifyAllRadioButton"; }
        internal static string NotifyAllRadioText() { return "Notify all senders when a message is rejected"; }
        internal static string NotifyInternalRadioName() { return "notifyInternalRadioButton"; }
        internal static string NotifyInternalRadioText() { return "Notify senders in the organization when a message is rejected"; }
        internal static string NotifyNoneRadioName() { return "notifyNoneRadioButton"; }
        internal static string NotifyNoneRadioText() { return "Don't notify anyone when a message is rejected"; }
        internal static string SenderConflictMessage() { return "A sender cannot be both accepted and rejected: "; }
        internal static string GroupManagersDialogName() { return "GroupManagersDialog"; }
        internal static string GroupManagersDialogTitle() { return "Managers"; }
        internal static string ManagersTitlePrefix() { return "Managers - "; }
        internal static string ManagersTitleMultiple() { return "Managers - multiple groups"; }
        internal static string ManagedByGroupBoxName() { return "managedByGroupBox"; }
        internal static string ManagedByGroupBoxText() { return "Managed by"; }
        internal static string ManagedByPickerName() { return "managedByPicker"; }
        internal static string ManagersGroupBoxName() { return "managersGroupBox"; }
        internal static string ManagersGroupBoxText() { return "Co-managers"; }
        internal static string ManagersEditorName() { return "managersEditor"; }
        internal static string GroupOwnersDialogName() { return "GroupOwnersDialog"; }
        internal static string GroupOwnersDialogTitle() { return "Owners"; }
        internal static string OwnersTitlePrefix() { return "Owners - "; }
        internal static string OwnersTitleMultiple() { return "Owners - multiple groups"; }
        internal static string OwnersGroupBoxName() { return "ownersGroupBox"; }
        internal static string OwnersGroupBoxText() { return "Owners"; }
        internal static string OwnersEditorName() { return "ownersEditor"; }
        internal static string OwnerRequiredMessage() { return "A group must have at least one owner."; }
    }
}
