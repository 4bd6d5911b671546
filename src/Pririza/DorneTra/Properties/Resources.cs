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
    }
}
