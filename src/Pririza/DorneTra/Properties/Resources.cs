using System.Drawing;

namespace Pririza.DorneTra.Properties
{
    // The snap-in's texts and symbols. The symbols are blank placeholders.
    internal class Resources
    {
        internal static Bitmap Placeholder()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Icon_Symbol_Valid { get; } = Placeholder();
        internal static Bitmap Icon_Symbol_NotValid { get; } = Placeholder();
        internal static Bitmap Icon_Symbol_Unknown { get; } = Placeholder();
        internal static Bitmap Icon_Symbol_Warning { get; } = Placeholder();

        internal static string DateFormat { get { return "yyyyMMdd"; } }
        internal static string NoExpiration { get { return "Never"; } }
        internal static string SignatureSeparator { get { return "|"; } }
        internal static string JsonContentType { get { return "application/json"; } }
        internal static string LicenseServiceUrl { get { return Settings.Default.LicenseServiceUrl; } }
        internal static string LoggingUrl { get { return Settings.Default.LoggingUrl; } }
        internal static string TenantDetailsRegistrant { get { return "Trial"; } }
        internal static string TenantNotFoundRegistrant { get { return "Tenant not found"; } }
        internal static string ErrorRegistrant { get { return "Licence check failed"; } }
        internal static string LicenseExpiredMessage { get { return "The licence of {0} has expired. Renew it to keep using the Office 365 pages."; } }
        internal static string TenantNotFoundMessage { get { return "No licence was found for the tenant {0}."; } }
        internal static string GracePeriodMessage { get { return "The licence grace period could not be verified."; } }
        internal static string LicenseErrorMessage { get { return "The licence could not be checked. Try again later."; } }
        internal static string NoResponseMessage { get { return "The licence service did not answer."; } }
        internal static string TenantNotFoundLogPrefix { get { return "No licence for the tenant: "; } }
        internal static string ErrorLogPrefix { get { return "The licence could not be checked: "; } }

        internal static string AccessTokenPrefix { get { return "Bearer "; } }
        internal static string Error { get { return "Error"; } }
        internal static string Reason { get { return "Reason:"; } }
        internal static string ErrorConnectToTenant { get { return "Could not connect to the Office 365 tenant"; } }
        internal static string ErrorTokenExpired { get { return "The access token has expired. Sign in again in the settings."; } }
        internal static string ErrorTokenExpiredTitle { get { return "Access token expired"; } }
        internal static string ErrorTokenInvalid { get { return "The access token is not valid. Sign in again in the settings."; } }
        internal static string ErrorTokenNotResolved { get { return "The Azure AD credential has expired. Sign in again in the settings."; } }
        internal static string ErrorTokenNotResolvedTitle { get { return "Sign-in required"; } }
        internal static string ErrorTokenRevoked { get { return "The access token has been revoked"; } }
        internal static string ErrorTokenValidationFailed { get { return "The signed-in account could not be found in the directory of the tenant."; } }
        internal static string ErrorTokenValidationFailedTitle { get { return "Token validation failed"; } }
        internal static string Loading { get { return "Loading..."; } }
        internal static string Processing { get { return "Processing..."; } }
        internal static string UserMailboxType { get { return "User"; } }
        internal static string RecipientProperty { get { return "Item[]"; } }
        internal static string StatusProperty { get { return "Status"; } }
        internal static string StatusMessageProperty { get { return "StatusMessage"; } }
        internal static string ErroneousProperty { get { return "Erroneous"; } }
        internal static string MailboxStatusProperty { get { return "MailboxStatus"; } }
        internal static string SynchronizedProperty { get { return "Synchronized"; } }
        internal static string CanCreateProperty { get { return "CanCreate"; } }
        internal static string StartSyncOnCommitProperty { get { return "StartSyncOnCommit"; } }
        internal static string IsDirSyncEnabledProperty { get { return "IsDirSyncEnabled"; } }
        internal static string DirSyncTextProperty { get { return "DirSyncText"; } }
        internal static string MailboxUnavailable { get { return "No mailbox in Exchange Online"; } }
        internal static string UpnNotAligned { get { return "The user principal name is not in a verified domain: why"; } }
        internal static string UpnNotAlignedMessage { get { return "The user principal name must end with a verified domain of the tenant before the user can be synchronized."; } }
        internal static string NotSynchronized { get { return "The user is not synchronized with Microsoft 365"; } }
        internal static string NotSynchronizedMessage { get { return "The user has no cloud user yet: start a synchronization, or create a mailbox of another type."; } }
        internal static string MailboxNotSynchronized { get { return "The mailbox is not available before synchronization"; } }
        internal static string NoCountry { get { return "The user has no usage location: how"; } }
        internal static string NoCountryMessage { get { return "Set the user's country or region so that licences can be assigned."; } }
        internal static string CloudMailbox { get { return "Exchange Online mailbox"; } }
        internal static string RemoteUserMailbox { get { return "RemoteUserMailbox"; } }
        internal static string RemoteSharedMailbox { get { return "RemoteSharedMailbox"; } }
        internal static string RemoteRoomMailbox { get { return "RemoteRoomMailbox"; } }
        internal static string MicrosoftSyncing { get { return "Synchronizing with Microsoft 365..."; } }
        internal static string MicrosoftSynchronize { get { return "Synchronize with Microsoft 365 after saving"; } }
        internal static string Ask { get { return "Ask"; } }
        internal static string AlwaysValue { get { return "always"; } }
        internal static string NeverValue { get { return "never"; } }
        internal static string Always { get { return "Always"; } }
        internal static string Never { get { return "Never"; } }
        internal static string PhotoTooLarge { get { return "The photo is too large: choose a JPEG file smaller than 100 KB."; } }
    }
}
