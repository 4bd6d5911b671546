namespace Pririza.DorneTra.UI
{
    // Names and texts of the group page and the licence expiry notice.
    internal static class Strings
    {
        internal static string CancelButtonName() { return "buttonCancel"; }
        internal static string CancelButtonText() { return "Cancel"; }
        internal static string CheckedProperty() { return "Checked"; }
        internal static string ComboDisplayMember() { return "Key"; }
        internal static string ComboValueMember() { return "Value"; }
        internal static string CurrentDateCaptionName() { return "labelCurrentDateCaption"; }
        internal static string CurrentDateCaptionText() { return "Expires:"; }
        internal static string CurrentDateLabelName() { return "labelCurrentDate"; }
        internal static string CurrentDateLabelText() { return "-"; }
        internal static string CurrentGroupName() { return "groupCurrent"; }
        internal static string CurrentGroupText() { return "Current licence"; }
        internal static string DaysLeftLabelName() { return "labelDaysLeft"; }
        internal static string DaysLeftLabelText() { return "Renew it before it expires."; }
        internal static string DisabledOptionText() { return "Disabled"; }
        internal static string PrimarySmtpAddressMember() { return "PrimarySmtpAddress"; }
        internal static string EditItemButtonName() { return "buttonEditItem"; }
        internal static string EditItemButtonText() { return "E-mail addresses..."; }
        internal static string EditItemLabelName() { return "labelEditItem"; }
        internal static string EditItemLabelText() { return "E-mail addresses of the group"; }
        internal static string EditableMember() { return "MailEnabled"; }
        internal static string EnabledName() { return "Enabled"; }
        internal static string EntriesButtonName() { return "buttonEntries"; }
        internal static string EntriesButtonText() { return "Custom attributes..."; }
        internal static string EntriesLabelName() { return "labelEntries"; }
        internal static string EntriesLabelText() { return "Custom attributes 1 to 15"; }
        internal static string ExpirationErrorPrefix() { return "Licence expiry: "; }
        internal static string ExpirationFormName() { return "Office365ExpirationForm"; }
        internal static string ExpirationFormText() { return "Licence expiry"; }
        internal static string ExpirationNotificationTitle() { return "Licence expiry"; }
        internal static string ExpirationSettingsTitle() { return "Licence expiry settings"; }
        internal static string ExpiredLabelName() { return "labelExpired"; }
        internal static string ExpiredText() { return "The licence has expired."; }
        internal static string ExpiresSoonText() { return "The licence expires within 30 days."; }
        internal static string FirstEditorButtonName() { return "buttonFirstEditor"; }
        internal static string FirstEditorButtonText() { return "Delivery management..."; }
        internal static string FirstEditorLabelName() { return "labelFirstEditor"; }
        internal static string FirstEditorLabelText() { return "Who can send to the group, and message approval"; }
        internal static string ForeColorProperty() { return "ForeColor"; }
        internal static string GroupsPanelName() { return "Panel_Groups"; }
        internal static string MultipleValuesText() { return "<multiple values>"; }
        internal static string NameCaptionLabelName() { return "labelNameCaption"; }
        internal static string NameCaptionLabelText() { return "E-mail:"; }
        internal static string NameLabelName() { return "labelName"; }
        internal static string NotificationCaptionText() { return "Remind me:"; }
        internal static string NotificationDateFormat() { return "yyyyMMdd"; }
        internal static string OkButtonName() { return "buttonOk"; }
        internal static string OkButtonText() { return "OK"; }
        internal static string OneWeekOptionText() { return "In a week"; }
        internal static string OptionOneCheckName() { return "checkOptionOne"; }
        internal static string OptionOneCheckText() { return "Hide from address lists"; }
        internal static string HideFromAddressListsMember() { return "HideFromAddressLists"; }
        internal static string OptionThreeCheckName() { return "checkOptionThree"; }
        internal static string OptionThreeCheckText() { return "Synchronize after saving"; }
        internal static string IsDirSyncEnabledMember() { return "IsDirSyncEnabled"; }
        internal static string StartSyncOnCommitMember() { return "StartSyncOnCommit"; }
        internal static string DirSyncTextMember() { return "DirSyncText"; }
        internal static string OptionTwoCheckName() { return "checkOptionTwo"; }
        internal static string OptionTwoCheckText() { return "Security"; }
        internal static string SecurityEnabledMember() { return "SecurityEnabled"; }
        internal static string PlaceholderLabelText() { return "-"; }
        internal static string PrimaryCaptionLabelName() { return "labelPrimaryCaption"; }
        internal static string PrimaryCaptionLabelText() { return "Display name:"; }
        internal static string DisplayNameFieldMember() { return "DisplayName"; }
        internal static string PrimaryTextBoxName() { return "textPrimary"; }
        internal static string RefreshPictureImageKey() { return "pictureRefresh.Image"; }
        internal static string RefreshPictureName() { return "pictureRefresh"; }
        internal static string CanMailEnableMember() { return "CanMailEnable"; }
        internal static string ReloadButtonName() { return "buttonReload"; }
        internal static string ReloadButtonProperty() { return "Visible"; }
        internal static string ReloadButtonText() { return "Mail-enable"; }
        internal static string SecondEditorButtonName() { return "buttonSecondEditor"; }
        internal static string SecondEditorButtonText() { return "Managers..."; }
        internal static string SecondEditorLabelName() { return "labelSecondEditor"; }
        internal static string SecondEditorLabelText() { return "Managers of the group"; }
        internal static string SecondaryCaptionLabelName() { return "labelSecondaryCaption"; }
        internal static string SecondaryCaptionLabelText() { return "Alias:"; }
        internal static string AliasFieldMember() { return "Alias"; }
        internal static string SecondaryTextBoxName() { return "textSecondary"; }
        internal static string SettingCaptionText() { return "Expiry notice:"; }
        internal static string SettingComboName() { return "comboSetting"; }
        internal static string SettingLabelName() { return "labelSetting"; }
        internal static string StatusLabelName() { return "labelStatus"; }
        internal static string StatusTextMember() { return "Status"; }
        internal static string StatusTooltipMember() { return "StatusMessage"; }
        internal static string StatusTooltipProperty() { return "StatusTooltip"; }
        internal static string StatusWarningMember() { return "Erroneous"; }
        internal static string TenantLinkName() { return "linkTenant"; }
        internal static string TenantLinkPrefix() { return "https://www.pririza.com/license?tenant="; }
        internal static string TenantLinkText() { return "Renew the licence online"; }
        internal static string TextProperty() { return "Text"; }
        internal static string ThirdEditorButtonName() { return "buttonThirdEditor"; }
        internal static string ThirdEditorButtonText() { return "Owners..."; }
        internal static string IsO365DistGroupMember() { return "isO365DistGroup"; }
        internal static string ThirdEditorLabelName() { return "labelThirdEditor"; }
        internal static string ThirdEditorLabelText() { return "Owners of the group in Office 365"; }
        internal static string TomorrowOptionText() { return "Tomorrow"; }
        internal static string ValidText() { return "No expiry within the next 30 days."; }
    }
}
