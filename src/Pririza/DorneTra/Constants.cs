namespace Pririza.DorneTra
{
    internal static class Constants
    {
        //
        // Sign-in
        //

        public const string _ApplicationId = "14d82eec-204b-4c2f-b7e8-296a70dab67e";
        public const string _ApplicationExoId = "a0c73c16-a7e3-4564-9a95-2bdf47383716";
        public const string _LocalSecretKeyEntropy = "Pririza.DorneTra.TokenCache";
        public const string _ManagerPublicKeyLocation = "Pririza.DorneTra.Resources.Manager.cer";



        //
        // Messages
        //

        public const string _ErrorMessageRetrieveTokenCache = "The token cache could not be read: ";
        public const string _ErrorMessageSaveTokenCache = "The token cache could not be saved: ";
        public const string _ErrorMessageUnknownException = "The signature could not be verified: ";
        public const string _ErrorMessageExceptionDelimiter = " - ";



        //
        // Settings dialog
        //

        public const string UIBASEKEY = @"Software\Wow6432Node\Pririza\DorneTra";
        public const string UIKEYTENANTSELECTIONBASE = UIBASEKEY + @"\";
        public const string UIKEYTENANTSELECTIONREGISTRY = "Enabled";
        public const string UIKEYENABLEDCHECKEXTENSIONS = @"Extensions\EnabledCheck";
        public const string UIKEYHARDENED = @"Extensions\Hardened";
        public const string UIKEYSHAREPOINTKNOWNEXTENSIONS = @"SharePoint\KnownExtensions";
        public const string UIKEYSPDNLOADDISABLED = @"SharePoint\DownloadDisabled";
        public const string UIKEYSHAREPOINTINFORMATION = @"SharePoint\Information";
        public const string UIKEYTEAMSINSTALLED = @"Teams\Installed";
        public const string UIKEYTEAMINCEPTIONWINDOWSIZE = @"Teams\InceptionWindowSize";
        public const string UIKEYLICENSING = @"Licensing";
        public const string UIKEYDEVELOPERKEYSDK = @"Developer\KeySdk";
        public const string UIKEYDEVELOPERKEY = @"Developer\Key";
        public const string UPDATEREVISION = "2.0.0.0";
        public const string EXPIRATIONDAYSNOTIFYSKIP = "29991231";



        //
        // User page
        //

        public const string _UIBindPropertyText = "Text";
        public const string _UIBindPropertySelectedValue = "SelectedValue";
        public const string _UICultureDisplayMember = "DisplayName";
        public const string _UICultureValueMember = "Name";
        public const string _UIBindPropertyImage = "Image";
        public const string _UIBindPropertyEnabled = "Enabled";
        public const string _UIBindPropertyChecked = "Checked";
        public const string _UIBindPropertyForeColor = "ForeColor";
        public const string _UIBindPropertyVisible = "Visible";
        public const string _UIBindPropertyToolTipText = "StatusTooltip";
        public const string _UIUserPropertyUpn = "UserPrincipalName";
        public const string _UIUserPropertyDisplayName = "FullName";
        public const string _UIUserPropertyEnabled = "Synchronized";
        public const string _UIUserPropertyCulture = "Culture";
        public const string _UIUserPropertyServices = "Synchronized";
        public const string _UIUserPropertyIsDirSyncEnabled = "IsDirSyncEnabled";
        public const string _UIUserPropertyStartSyncOnCommit = "StartSyncOnCommit";
        public const string _UIUserPropertyDirSyncText = "DirSyncText";
        public const string _UIUserPropertyStatus = "Status";
        public const string _UIUserPropertyErroneous = "Erroneous";
        public const string _UIUserPropertyStatusMessage = "StatusMessage";
        public const string _UIUserPropertyCanCreate = "CanCreate";
        public const string _UIControlMultipleSelection = "Multiple";
        public const string _UIModuleAvailableUnitsFormat = " ({0} available{1})";
        public const string _UIModuleFeatureStatusHidden = "Hidden";
        public const string _UIUserUpnNotAlignedText = "The user principal name is not in a verified domain: why";
        public const string _UIUserUpnNotAlignedLink = "https://learn.microsoft.com/microsoft-365/enterprise/prepare-a-non-routable-domain-for-directory-synchronization";
        public const string _UIUserNoCountryText = "The user has no usage location: how";
        public const string _UIUserNoCountryLink = "https://learn.microsoft.com/microsoft-365/enterprise/licenses-and-usage-location";
    }
}
