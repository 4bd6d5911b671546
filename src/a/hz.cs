namespace a
{
    /// <summary>The snap-in's string table: one method per string that the code names.</summary>
    public static class hz
    {
        public static string 튉() { return "Tomorrow"; }
        public static string 튊() { return "Remind me:"; }
        public static string 튊튈() { return ""; }
        public static string 튊튋() { return "Office 365"; }
        public static string 튊튏() { return "http://"; }
        public static string 튊튔() { return "Delegate"; }
        public static string 튊튖() { return "PublishingAuthor"; }
        public static string 튊튘() { return ","; }
        public static string 튊튚() { return "Scheduled"; }
        public static string 튊튝() { return "Contributor"; }
        public static string 튊튠() { return "InternalMessage"; }
        public static string 튊튢() { return "IsWheelChairAccessible"; }
        public static string 튊튥() { return "ExternalAudience"; }
        public static string 튊튪() { return "Mailbox"; }
        public static string 튊튫() { return "AudioDeviceName"; }
        public static string 튊튭() { return "Never"; }
        public static string 튊튮() { return ""; }
        public static string 튊튯() { return "Tags"; }
        public static string 튊튱() { return ""; }
        public static string 튊튴() { return "Publishing Author"; }
        public static string 튊튶() { return "NonEditingAuthor"; }
        public static string 튊튷() { return "Delegate, CanViewPrivateItems"; }
        public static string 튊튺() { return ":5985/wsman"; }
        public static string 튊튽() { return "99991231"; }
        public static string 튊튾() { return "Floor"; }
        public static string 튊튿() { return "StartTime"; }
        public static string 튊틁() { return "DsObjectNames"; }
        public static string 튊틂() { return "|"; }
        public static string 튊틉() { return "Delegate, can view private items"; }
        public static string 튊틌() { return "VideoDeviceName"; }
        public static string 튊틐() { return "ADSync"; }
        public static string 튊틑() { return "EndTime"; }
        public static string 튊틔() { return ""; }
        public static string 튊틖() { return "Owner"; }
        public static string 튊틗() { return "Error"; }
        public static string 튊틘() { return "All"; }
        public static string 튊틛() { return "yyyyMMdd"; }
        public static string 튊틞() { return ""; }
        public static string 튊틣() { return "Author"; }
        public static string 튊틧() { return ""; }
        public static string 튊틨() { return "DisplayDeviceName"; }
        public static string 튊틫() { return "AutoReplyState"; }
        public static string 튊틭() { return "ExternalMessage"; }
        public static string 튊티() { return "None"; }
        public static string 튊틱() { return "SyncServer"; }
        public static string 튊틲() { return "Nonediting Author"; }
        public static string 튊틸() { return "Capacity"; }
        public static string 튊틽() { return "editor"; }
        public static string 튊틿() { return ""; }
        public static string 튊팀() { return "Editor"; }
        public static string 튊팅() { return "Building"; }
        public static string 튊팇() { return "None"; }
        public static string 튏() { return "labelLatestVersionValue"; }
        public static string 튑() { return "Installed version:"; }
        public static string 튒() { return "yyyyMMdd"; }
        public static string 튒튈() { return "Connector server could not be reached"; }
        public static string 튒튛() { return "PolicyType"; }
        public static string 튒튢() { return "ExchangeItems"; }
        public static string 튒튣() { return "AD Sync could not be verified: "; }
        public static string 튒튱() { return "Get-ADSyncConnectorRunStatus"; }
        public static string 튒틔() { return "AD Sync is not installed"; }
        public static string 튒틕() { return "Delta"; }
        public static string 튒틞() { return "AD Sync could not be queried"; }
        public static string 튒틧() { return "Get-ADSyncScheduler"; }
        public static string 튒틱() { return "Start-ADSyncSyncCycle"; }
        public static string 튒틿() { return "RunState"; }
        public static string 튒팇() { return "MemberOf"; }
        public static string 튗() { return "Never"; }
        public static string 튛() { return "You are running the latest version."; }
        public static string 튟() { return "Value"; }
        public static string 튟튉() { return "toggleEnableArchiveButton"; }
        public static string 튟튊() { return "Limit the size of the mailbox and when its user is warned."; }
        public static string 튟튋() { return "Get-DistributionGroup"; }
        public static string 튟튎() { return "Set-MailboxAutoReplyConfiguration"; }
        public static string 튟튏() { return "Get-CalendarProcessing"; }
        public static string 튟튑() { return "Get-MailboxAutoReplyConfiguration"; }
        public static string 튟튒() { return "propertyMoveMailboxLabel"; }
        public static string 튟튕() { return Pririza.DorneTra.Properties.Settings.Default.ExchangeGovernmentEndpoint; }
        public static string 튟튖() { return "@"; }
        public static string 튟튗() { return "Exchange Online sign-in failed: "; }
        public static string 튟튘() { return "MailboxRegion"; }
        public static string 튟튚() { return "Set-Mailbox"; }
        public static string 튟튞() { return "/InvokeCommand"; }
        public static string 튟튟() { return "Create"; }
        public static string 튟튢() { return "Archive"; }
        public static string 튟튤() { return "changeExchangeSettingsMaxRecipientsPerMessageLabel"; }
        public static string 튟튦() { return "yyyy-MM-ddTHH:mm:ss"; }
        public static string 튟튧() { return "Delegates..."; }
        public static string 튟튨() { return "FullAccess"; }
        public static string 튟튩() { return "propertyAutoExpandMailboxLabel"; }
        public static string 튟튪() { return "ExternalDirectoryObjectId -eq '"; }
        public static string 튟튫() { return "Get-RecipientPermission"; }
        public static string 튟튭() { return "'"; }
        public static string 튟튯() { return "New-Mailbox"; }
        public static string 튟튰() { return "Archive..."; }
        public static string 튟튲() { return "MailboxPage"; }
        public static string 튟튵() { return "Filter"; }
        public static string 튟트() { return "userPrincipalNameValueLabel"; }
        public static string 튟튺() { return "Identity"; }
        public static string 튟튻() { return "Trustee"; }
        public static string 튟튼() { return "Calendar..."; }
        public static string 튟튽() { return "Add-MailboxPermission"; }
        public static string 튟튾() { return "Get-Mailbox"; }
        public static string 튟틁() { return "MailContact"; }
        public static string 튟틂() { return "EmailAddresses -eq '"; }
        public static string 튟틃() { return "Booking settings and place of a room or equipment mailbox."; }
        public static string 튟틅() { return "FolderScope"; }
        public static string 튟틆() { return "toggleHideFromAddressListsButton"; }
        public static string 튟틇() { return "Set-Place"; }
        public static string 튟틈() { return "Set-CalendarProcessing"; }
        public static string 튟틊() { return "Confirm"; }
        public static string 튟틋() { return "Who may see and change the calendar."; }
        public static string 튟틌() { return "ResultSize"; }
        public static string 튟틎() { return "toggleUnlockedQuotaStateCheckBox"; }
        public static string 튟틐() { return "NT AUTHORITY\\SELF"; }
        public static string 튟틒() { return "Change type..."; }
        public static string 튟틗() { return "Get-MailboxFolderStatistics"; }
        public static string 튟틘() { return "SharingPermissionFlags"; }
        public static string 튟틙() { return "interactive_sign_in_requested"; }
        public static string 튟틚() { return "Booking..."; }
        public static string 튟틛() { return "Add-RecipientPermission"; }
        public static string 튟틜() { return "Get-Recipient"; }
        public static string 튟틝() { return "viewMailboxSettingsButton"; }
        public static string 튟틠() { return "changeTypeButton"; }
        public static string 튟틡() { return "SendAs"; }
        public static string 튟틢() { return "AutoMapping"; }
        public static string 튟틥() { return "InheritanceType"; }
        public static string 튟틨() { return "Get-Recipient"; }
        public static string 튟틪() { return "Enable or disable the online archive."; }
        public static string 튟틫() { return "PictureData"; }
        public static string 튟틮() { return "Not signed in"; }
        public static string 튟틯() { return "typeComboBox"; }
        public static string 튟티() { return "Set-UserPhoto"; }
        public static string 튟틳() { return "Forward mail and send automatic replies."; }
        public static string 튟틴() { return "Remove-MailboxPermission"; }
        public static string 튟틶() { return Pririza.DorneTra.Properties.Settings.Default.ExchangeEndpoint; }
        public static string 튟틷() { return "viewMoveMailboxButton"; }
        public static string 튟틸() { return "Get-Place"; }
        public static string 튟틹() { return "Full Access, Send on Behalf and Send As rights of others."; }
        public static string 튟틺() { return "viewAutoExpandMailboxButton"; }
        public static string 튟틻() { return "Get-MailboxFolderPermission"; }
        public static string 튟틾() { return "Remove-RecipientPermission"; }
        public static string 튟팁() { return "Mail flow..."; }
        public static string 튟팂() { return "AccessRights"; }
        public static string 튟팃() { return "Calendar"; }
        public static string 튟팄() { return "changeExchangeSettingsHideFromAddressListLabel"; }
        public static string 튟팅() { return "Get-MailboxPermission"; }
        public static string 튟팆() { return "Microsoft Graph sign-in failed: "; }
        public static string 튟팇() { return "Get-MailboxStatistics"; }
        public static string 튠() { return "forwardingAddressLabel"; }
        public static string 튣() { return "Update notification"; }
        public static string 튩() { return "OK"; }
        public static string 튰() { return "In a week"; }
        public static string 튲() { return "groupBox"; }
        public static string 튳() { return "https://www.pririza.com/dornetra/download?tenant="; }
        public static string 트() { return "Update notification:"; }
        public static string 트튉() { return "Erroneous"; }
        public static string 트튊() { return "Synchronize with Office 365 on save"; }
        public static string 트튐() { return "PrimarySmtpAddress"; }
        public static string 트튒() { return "CanMailEnable"; }
        public static string 트튙() { return "Text"; }
        public static string 트튧() { return "Free/Busy time, subject, location"; }
        public static string 트튭() { return "Shared"; }
        public static string 트튰() { return "IsDirSyncEnabled"; }
        public static string 트트() { return "StartSyncOnCommit"; }
        public static string 트특() { return "Identity"; }
        public static string 트틃() { return "MailEnabled"; }
        public static string 트틄() { return "Visible"; }
        public static string 트틆() { return "LimitedDetails"; }
        public static string 트틓() { return "User"; }
        public static string 트틜() { return "Equipment"; }
        public static string 트틝() { return "Publishing Editor"; }
        public static string 트틪() { return "DirSyncText"; }
        public static string 트틮() { return "MailboxStatus"; }
        public static string 트틯() { return "-"; }
        public static string 트틳() { return "PublishingEditor"; }
        public static string 트틷() { return "Status"; }
        public static string 트틹() { return "Free/Busy time"; }
        public static string 트팁() { return "Reviewer"; }
        public static string 트팃() { return "Room"; }
        public static string 트팄() { return "AvailabilityOnly"; }
        public static string 튺() { return "0.0.0.0"; }
        public static string 튼() { return "labelStatus"; }
        public static string 튽() { return "The DorneTra web site"; }
        public static string 튿() { return "labelEmailAddresses"; }
        public static string 틃튖() { return "AutoReplyEnabled"; }
        public static string 틃튴() { return "AutoReplyScheduled"; }
        public static string 틃틖() { return "Mail flow - "; }
        public static string 틃틲() { return "Mail flow - multiple users"; }
        public static string 틅() { return "labelLatestVersion"; }
        public static string 틋() { return "labelUpdateSetting"; }
        public static string 틍() { return "Release notes are on the web site:"; }
        public static string 틎() { return "Key"; }
        public static string 틎튉() { return "buttonApply"; }
        public static string 틎튊() { return "labelName"; }
        public static string 틎튋() { return "Online archive"; }
        public static string 틎튏() { return "Disable the online archive of the selected users? Its content is kept for 30 days only."; }
        public static string 틎튑() { return ""; }
        public static string 틎튒() { return "labelAliasCaption"; }
        public static string 틎튔() { return "HasMailbox"; }
        public static string 틎튖() { return "emailLabel"; }
        public static string 틎튗() { return "The archive is being created; more ..."; }
        public static string 틎튝() { return "MailboxErroneous"; }
        public static string 틎튟() { return "Custom Attributes..."; }
        public static string 틎튣() { return "Quotas..."; }
        public static string 틎튤() { return "Name:"; }
        public static string 틎튧() { return "labelNameCaption"; }
        public static string 틎튩() { return "checkBoxSync"; }
        public static string 틎튭() { return ""; }
        public static string 틎튰() { return "Mail-Enable"; }
        public static string 틎튳() { return "Online archive - multiple users"; }
        public static string 틎튴() { return "propertyMailboxSettingsLabel"; }
        public static string 틎튵() { return "Enable the online archive"; }
        public static string 틎튶() { return "A user mailbox needs a licence that includes Exchange Online. Assign one on the Office 365 tab, or choose a shared, room or equipment mailbox."; }
        public static string 틎튷() { return "HasMailbox"; }
        public static string 틎트() { return "labelTypeCaption"; }
        public static string 틎튺() { return "Online archive"; }
        public static string 틎튼() { return "ContactControl"; }
        public static string 틎튽() { return "The user has no online archive."; }
        public static string 틎튿() { return "ExchangeEnabled"; }
        public static string 틎틁() { return "OnlineArchive"; }
        public static string 틎틂() { return "linkLabelInfo"; }
        public static string 틎틃() { return "Alias:"; }
        public static string 틎틄() { return "propertyEnableArchiveLabel"; }
        public static string 틎틅() { return "labelProgress"; }
        public static string 틎틆() { return "E-mail Addresses..."; }
        public static string 틎틉() { return "IsResource"; }
        public static string 틎틊() { return "Name"; }
        public static string 틎틋() { return "labelType"; }
        public static string 틎틎() { return "buttonCustomAttributes"; }
        public static string 틎틏() { return "Online archive - "; }
        public static string 틎틐() { return "The archive is being removed."; }
        public static string 틎틑() { return "SelectedValue"; }
        public static string 틎틓() { return "Archive: "; }
        public static string 틎틖() { return "toggleDisableCheckBox"; }
        public static string 틎틗() { return "progressBarSync"; }
        public static string 틎틙() { return "https://learn.microsoft.com/purview/enable-archive-mailboxes"; }
        public static string 틎틚() { return "labelStatus"; }
        public static string 틎틛() { return "In-Place Archive - "; }
        public static string 틎틜() { return "checkBoxPasswordSync"; }
        public static string 틎틝() { return "pictureBoxHelp"; }
        public static string 틎틟() { return "RecipientTypeDetails"; }
        public static string 틎틣() { return "PrimarySmtpAddress"; }
        public static string 틎틦() { return "(multiple users selected)"; }
        public static string 틎틩() { return "HasMailbox"; }
        public static string 틎틪() { return "Custom attributes 1-15:"; }
        public static string 틎틬() { return "HasMailbox"; }
        public static string 틎틮() { return "https://learn.microsoft.com/purview/archive-mailboxes"; }
        public static string 틎틯() { return "Type:"; }
        public static string 틎틲() { return "Mailbox"; }
        public static string 틎틳() { return "pictureBoxHelp.Image"; }
        public static string 틎틷() { return "textBoxAlias"; }
        public static string 틎틹() { return "buttonEmailAddresses"; }
        public static string 틎틺() { return "E-mail addresses:"; }
        public static string 틎틻() { return "labelStatusText"; }
        public static string 틎틽() { return "PrimarySmtpAddress"; }
        public static string 틎틿() { return "viewMaxRecipientsPerMessageButton"; }
        public static string 틎팀() { return "UserMailbox"; }
        public static string 틎팁() { return "checkBoxSetting"; }
        public static string 틎팃() { return "Usage:"; }
        public static string 틎팄() { return "Hide from address lists"; }
        public static string 틎팆() { return "The archive is disabled and its content kept for 30 days; more ..."; }
        public static string 틏() { return "2.0.0.0"; }
        public static string 틐() { return "linkLabelDownload"; }
        public static string 틒() { return "Cancel"; }
        public static string 틓() { return "Skip this version"; }
        public static string 틕() { return "A new version is available."; }
        public static string 틗() { return "labelCurrentVersionValue"; }
        public static string 틙() { return "Version"; }
        public static string 틚() { return "Disabled"; }
        public static string 틛() { return "labelDownloadInfo"; }
        public static string 틜() { return "FormUpdateSettingsPopup"; }
        public static string 틝() { return "Office 365 GCC"; }
        public static string 틝튈() { return " is not a valid e-mail address."; }
        public static string 틝튋() { return "https://login.microsoftonline.com/organizations"; }
        public static string 틝튍() { return "The reply of Exchange Online could not be read: "; }
        public static string 틝튎() { return "innererror"; }
        public static string 틝튑() { return "gcchigh"; }
        public static string 틝튓() { return "The Exchange Online service returned no response."; }
        public static string 틝튘() { return "Directory.ReadWrite.All"; }
        public static string 틝튛() { return "labelCustomAttributes"; }
        public static string 틝튜() { return "value"; }
        public static string 틝튞() { return "Organization.Read.All"; }
        public static string 틝튢() { return "canceled"; }
        public static string 틝튦() { return "internalexception"; }
        public static string 틝튪() { return "https://login.microsoftonline.us/organizations"; }
        public static string 틝튫() { return "consent"; }
        public static string 틝튬() { return "Output"; }
        public static string 틝튭() { return "https://login.microsoftonline.com/organizations"; }
        public static string 틝튯() { return "User.ReadWrite.All"; }
        public static string 틝튲() { return "SMTP"; }
        public static string 틝튵() { return "offline_access"; }
        public static string 틝튼() { return ""; }
        public static string 틝튾() { return "https://login.microsoftonline.com/common/oauth2/nativeclient"; }
        public static string 틝틀() { return "message"; }
        public static string 틝틁() { return "https://login.microsoftonline.us/organizations"; }
        public static string 틝틂() { return "https://outlook.office365.us/.default"; }
        public static string 틝틄() { return "Deserialize"; }
        public static string 틝틅() { return " could not be read: "; }
        public static string 틝틊() { return " "; }
        public static string 틝틋() { return "Type"; }
        public static string 틝틌() { return "administrator"; }
        public static string 틝틔() { return "Forwarding"; }
        public static string 틝틘() { return "The details of the error could not be read."; }
        public static string 틝틜() { return "https://outlook.office365.com/.default"; }
        public static string 틝틤() { return "The Exchange Online service returned a response that could not be read."; }
        public static string 틝틧() { return "The forwarding address "; }
        public static string 틝틨() { return "Admin consent is required"; }
        public static string 틝틶() { return "Group.ReadWrite.All"; }
        public static string 틝틸() { return "Sign-in was canceled"; }
        public static string 틝틺() { return "smtp:"; }
        public static string 틝틻() { return "a0c73c16-a7e3-4564-9a95-2bdf47383716"; }
        public static string 틝틼() { return "error"; }
        public static string 틝팂() { return "details"; }
        public static string 틝팃() { return "14d82eec-204b-4c2f-b7e8-296a70dab67e"; }
        public static string 틝팅() { return "urn:ietf:wg:oauth:2.0:oob"; }
        public static string 틝팇() { return "https://login.microsoftonline.us/common/oauth2/nativeclient"; }
        public static string 틠() { return "buttonCancel"; }
        public static string 틦() { return "The update settings could not be shown: "; }
        public static string 틪() { return "buttonOk"; }
        public static string 틮() { return "In a month"; }
        public static string 틯튖() { return "Checked"; }
        public static string 틯튴() { return "ForeColor"; }
        public static string 틯튾() { return "HideFromAddressLists"; }
        public static string 틯틉() { return "Alias"; }
        public static string 틯틖() { return "<multiple selection>"; }
        public static string 틯틢() { return " "; }
        public static string 틯틦() { return "id"; }
        public static string 틯틲() { return "RecipientType"; }
        public static string 틯틽() { return "UserPrincipalName"; }
        public static string 틱() { return "Update settings"; }
        public static string 틳() { return "Office 365"; }
        public static string 틵() { return "Download the new version from the web site:"; }
        public static string 틷() { return "Enabled"; }
        public static string 틷튈() { return "autoReplyPanel"; }
        public static string 틷튉() { return "internalMessageTextBox"; }
        public static string 틷튊() { return "forwardingCheckBox"; }
        public static string 틷튌() { return "forwardingPanel"; }
        public static string 틷튐() { return "Keep a copy in the mailbox"; }
        public static string 틷튒() { return "scheduledCheckBox"; }
        public static string 틷튕() { return "https://learn.microsoft.com/powershell/module/exchange/set-mailbox#-grantsendonbehalfto"; }
        public static string 틷튗() { return "Known"; }
        public static string 틷튘() { return "https://learn.microsoft.com/powershell/module/exchange/add-mailboxpermission"; }
        public static string 틷튚() { return @"[^a-zA-Z0-9!#$%&'*+\-/=?^_`{|}~.]"; }
        public static string 틷튛() { return "startLabel"; }
        public static string 틷튞() { return "https://learn.microsoft.com/powershell/module/exchange/set-mailbox#-grantsendonbehalfto"; }
        public static string 틷튟() { return "endTimePicker"; }
        public static string 틷튡() { return "Forwarding"; }
        public static string 틷튢() { return "Delegates - "; }
        public static string 틷튣() { return "endLabel"; }
        public static string 틷튤() { return "The end time lies in the past."; }
        public static string 틷튧() { return "Automatic replies"; }
        public static string 틷튨() { return "isO365DistGroup"; }
        public static string 틷튩() { return "https://learn.microsoft.com/exchange/recipients-in-exchange-online/manage-user-mailboxes/configure-email-forwarding"; }
        public static string 틷튮() { return "autoReplyGroupBox"; }
        public static string 틷튰() { return "externalMessageTextBox"; }
        public static string 틷튱() { return "Reply inside the organization:"; }
        public static string 틷튲() { return "Forward to:"; }
        public static string 틷튳() { return "MailFlow"; }
        public static string 틷트() { return "forwardingAddressTextBox"; }
        public static string 틷특() { return "Forward the mail to another address"; }
        public static string 틷튼() { return "https://learn.microsoft.com/powershell/module/exchange/set-mailboxautoreplyconfiguration#-internalmessage"; }
        public static string 틷틃() { return "startDatePicker"; }
        public static string 틷틆() { return "The end time must lie after the start time."; }
        public static string 틷틈() { return "."; }
        public static string 틷틊() { return ".onmicrosoft.com"; }
        public static string 틷틋() { return "https://learn.microsoft.com/powershell/module/exchange/set-mailboxautoreplyconfiguration#-autoreplystate"; }
        public static string 틷틍() { return "Send only during this period"; }
        public static string 틷틎() { return "autoReplyEnabledCheckBox"; }
        public static string 틷틏() { return "Mail flow"; }
        public static string 틷틒() { return "https://learn.microsoft.com/powershell/module/exchange/set-mailboxautoreplyconfiguration#-externalmessage"; }
        public static string 틷틓() { return "Senders in my contacts"; }
        public static string 틷틔() { return "Reply outside the organization to:"; }
        public static string 틷틕() { return "Start:"; }
        public static string 틷틘() { return "isO365Contact"; }
        public static string 틷틚() { return "endDatePicker"; }
        public static string 틷틝() { return "EnableExternalMessages"; }
        public static string 틷틞() { return "internalMessageLabel"; }
        public static string 틷틠() { return "https://learn.microsoft.com/powershell/module/exchange/set-mailboxautoreplyconfiguration#-externalaudience"; }
        public static string 틷틢() { return "The Send As trustees of "; }
        public static string 틷틥() { return "Not in Exchange Online"; }
        public static string 틷틦() { return "All senders"; }
        public static string 틷틧() { return "Automatic replies"; }
        public static string 틷틪() { return "externalAudienceComboBox"; }
        public static string 틷틯() { return "keepCopyCheckBox"; }
        public static string 틷틱() { return "End:"; }
        public static string 틷틳() { return "ddd "; }
        public static string 틷틴() { return "https://learn.microsoft.com/powershell/module/exchange/add-recipientpermission"; }
        public static string 틷틵() { return "Send automatic replies"; }
        public static string 틷틶() { return "https://learn.microsoft.com/powershell/module/exchange/add-mailboxpermission#-automapping"; }
        public static string 틷틷() { return "startTimePicker"; }
        public static string 틷틹() { return "Enter the message for senders outside the organization."; }
        public static string 틷틺() { return "https://learn.microsoft.com/powershell/module/exchange/set-mailboxautoreplyconfiguration#-starttime"; }
        public static string 틷틿() { return "schedulePanel"; }
        public static string 틷팁() { return "Enter the message for senders inside the organization."; }
        public static string 틷팂() { return " mailbox"; }
        public static string 틷팄() { return "Automatic replies"; }
        public static string 틷팇() { return "Delegates - multiple users"; }
        public static string 틺() { return "comboBoxUpdateSetting"; }
        public static string 틻() { return "labelCurrentVersion"; }
        public static string 팁() { return "Office 365 GCC High"; }
        public static string 팃() { return "Latest version:"; }
        public static string 팆() { return "A new version is available."; }
    }
}
