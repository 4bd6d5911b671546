namespace Pririza.DorneTra.Operation_Pages
{
    internal static class Messages
    {
        public const string WindowSettings_VersionSkipNone = "";
        public const string WindowSettings_LoginPrompt = "<select to attach>";
        public const string WindowSettings_VerificationNotVerified = "Verifying the accounts...";
        public const string WindowSettings_LinkSuffix = " (?)";
        public const string Button_CancelAuthentication = "canceled";

        public const string hlnk_WindowSettings_NotValidUser = "Not signed in" + WindowSettings_LinkSuffix;
        public const string hlnk_WindowSettings_Consent = "Admin consent is required" + WindowSettings_LinkSuffix;
        public const string hlnk_WindowSettings_Insufficient_licensing = "No Office 365 licence" + WindowSettings_LinkSuffix;
        public const string hlnk_WindowSettings_NoMailbox = "No Exchange Online mailbox" + WindowSettings_LinkSuffix;
        public const string hlnk_WindowSettings_GitHub = "Sign-in failed" + WindowSettings_LinkSuffix;

        public const string hlnk_IkbNotValidUser = "https://learn.microsoft.com/microsoft-365/admin/add-users/add-users";
        public const string hlnk_IkbConsent = "https://learn.microsoft.com/entra/identity/enterprise-apps/grant-admin-consent";
        public const string hlnk_IkbKB4583460 = "https://support.microsoft.com/help/4583460";
        public const string hlnk_IkbNoMailbox = "https://learn.microsoft.com/exchange/recipients-in-exchange-online/create-user-mailboxes";
        public const string hlnk_IkbGitHub = "https://github.com/AzureAD/microsoft-authentication-library-for-dotnet/wiki";
        public const string hlnk_IkbKB4462015 = "https://support.microsoft.com/help/4462015";

        public const string LinkLabel_OetNotVerified = "Can't verify connector settings";
        public const string LinkLabel_OetNoAccount = "Connector server name not specified";
        public const string LinkLabel_OetServerNameIsIp = "Connector server name must be specified, not IP";
        public const string LinkLabel_OetSourceNotFound = "Connector server name can not be resolved";
        public const string LinkLabel_OetSourceNoModule = "Connector server has no ADSync module";
        public const string LinkLabel_OetConnectFailed = "Connector server did not respond";
        public const string LinkLabel_OetNoScope = "Connector server access denied";
        public const string LinkLabel_OetHostNotFound = "Connector server name could not be resolved";
        public const string LinkLabel_OetWinRm = "WinRM is not enabled on the connector server";

        public const string hlnk_SyncSrv_NotVerified = "https://learn.microsoft.com/entra/identity/hybrid/connect/tshoot-connect-connectivity";
        public const string hlnk_SyncSrv_NoAccount = "https://learn.microsoft.com/entra/identity/hybrid/connect/reference-connect-accounts-permissions";
        public const string hlnk_SyncSrv_NoMatch = "https://learn.microsoft.com/entra/identity/hybrid/connect/how-to-connect-install-prerequisites";
        public const string hlnk_SyncSrv_NoFound = "https://learn.microsoft.com/windows-server/networking/dns/troubleshoot/troubleshoot-dns-client";
        public const string hlnk_SyncSrv_NoModule = "https://learn.microsoft.com/entra/identity/hybrid/connect/reference-connect-adsync";
        public const string hlnk_SyncSrv_NoConnection = "https://learn.microsoft.com/entra/identity/hybrid/connect/tshoot-connect-connectivity";
        public const string hlnk_SyncSrv_NoScope = "https://learn.microsoft.com/entra/identity/hybrid/connect/reference-connect-accounts-permissions";
        public const string hlnk_SyncSrv_Syntax = "https://learn.microsoft.com/entra/identity/hybrid/connect/how-to-connect-install-prerequisites";
        public const string hlnk_SyncSrv_WinRm = "https://learn.microsoft.com/windows/win32/winrm/installation-and-configuration-for-windows-remote-management";
    }
}
