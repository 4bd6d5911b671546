namespace Pririza.DorneTra
{
    internal static class Constants
    {
        //
        // Sign-in
        //

        public const string _ApplicationName = "14d82eec-204b-4c2f-b7e8-296a70dab67e";
        public const string _ApplicationExoName = "a0c73c16-a7e3-4564-9a95-2bdf47383716";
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

        public const string _UIBindPropertyName = "Text";
        public const string _UIBindPropertyName2 = "SelectedValue";
        public const string _UIBindPropertyNameName = "DisplayName";
        public const string _UIBindPropertyNameName2 = "Name";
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
        public const string _UIUserPropertyHasLicense = "IsDirSyncEnabled";
        public const string _UIUserPropertyAssignLicense = "StartSyncOnCommit";
        public const string _UIUserPropertyHasLicenseText = "DirSyncText";
        public const string _UIUserPropertyHasLicenseMessage = "Status";
        public const string _UIUserPropertyHasLicenseMessageColor = "Erroneous";
        public const string _UIUserPropertyHasLicenseMessageTooltip = "StatusMessage";
        public const string _UIUserPropertyCanAssignLicense = "CanCreate";
        public const string _UIControlNoSelection = "Multiple";
        public const string _UIModuleVersionFormat = " ({0} available{1})";
        public const string _UIModuleFeatureStatusHidden = "Hidden";
        public const string _UIUserHasNewLicenseText = "The user principal name is not in a verified domain: why";
        public const string _UIUserHasNewLicenseLink = "https://learn.microsoft.com/microsoft-365/enterprise/prepare-a-non-routable-domain-for-directory-synchronization";
        public const string _UIUserHasDowngradedLicenseText = "The user has no usage location: how";
        public const string _UIUserHasDowngradedLicenseLink = "https://learn.microsoft.com/microsoft-365/enterprise/licenses-and-usage-location";
    }
}
