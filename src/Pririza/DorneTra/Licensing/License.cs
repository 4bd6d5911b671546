/*
 * Checks a tenant's license against a remote service and publishes the outcome through the static
 * Current instance. Verify first trusts a locally stored grace period if its date is still ahead
 * of the local clock and its signature passes Token.VerifyHash. It then posts a LicenseRequest as
 * JSON and turns the reply into a License, downgrading its Status for expiry or a bad grace-period
 * signature. Request failures produce TenantNotFound or Error licenses unless the cached grace
 * period is in force. The result is copied into Settings.Default when any stored field differs,
 * and one of two static events is raised for listeners.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pririza.DorneTra.Properties;
using 틳;

namespace Pririza.DorneTra.Licensing
{
    /// <summary>
    /// Json.NET honours the data contract, so only members tagged DataMember are read from the
    /// service reply; TenantId and Status are set locally by Verify instead.
    /// </summary>
    [DataContract]
    public class License
    {
        private string registrant;
        private string version;
        private string expires;
        private string versionLatest;
        private string versionNextReleaseDate;
        private string tenantId;
        private LicenseStatus status;
        private bool? msp;
        private bool? userCountPending;
        private string challengeResponse;
        private string gracePeriod;
        private string gracePeriodSignature;
        /// <summary>
        /// True while Verify relies on the stored grace period; in that state a failed or invalid
        /// reply leaves Current in place, marked Valid.
        /// </summary>
        private bool usingCachedData;
        /// <summary>
        /// Read once in the static constructor, then sent to the service and saved to settings on
        /// every Verify call.
        /// </summary>
        private static readonly Version assemblyVersion;

        [DataMember]

        public string Registrant { get => registrant; set => registrant = value; }
        [DataMember]
        public string Version { get => version; set => version = value; }
        [DataMember]
        public string Expires { get => expires; set => expires = value; }
        [DataMember]
        public string VersionLatest { get => versionLatest; set => versionLatest = value; }
        [DataMember]
        public string VersionNextReleaseDate { get => versionNextReleaseDate; set => versionNextReleaseDate = value; }

        /// <summary>
        /// Null or empty Expires gives null; otherwise the text must match the resource date format
        /// exactly in the invariant culture, or ParseExact throws FormatException.
        /// </summary>
        public DateTime? ExpirationDate
        {
            get
            {
                if (string.IsNullOrEmpty(Expires)) return null;

                return DateTime.ParseExact(Expires, Resources.DateFormat, CultureInfo.InvariantCulture);
            }
        }

        public string TenantId { get => tenantId; set => tenantId = value; }
        internal LicenseStatus Status { get => status; private set => status = value; }
        internal bool IsValid => Status is LicenseStatus.Valid;
        [DataMember]
        public bool? MSP { get => msp; set => msp = value; }
        [DataMember]
        public bool? UserCountPending { get => userCountPending; set => userCountPending = value; }
        [DataMember]
        public string ChallengeResponse { get => challengeResponse; set => challengeResponse = value; }
        [DataMember]
        public string GracePeriod { get => gracePeriod; set => gracePeriod = value; }
        [DataMember]
        public string GracePeriodSignature { get => gracePeriodSignature; set => gracePeriodSignature = value; }


        public static event EventHandler ShowExpirationNotice;
        public static event EventHandler DisablePropertyPage;
        /// <summary>
        /// Outside code cannot construct licenses and reads Current instead.
        /// </summary>
        private License() {}
        private bool UsingCachedData { get => usingCachedData; set => usingCachedData = value; }
        internal string SupportMessage
        {
            get
            {
                // Valid and any other unlisted status map to an empty string, so callers can test
                // the message for emptiness.
                return Status switch
                {
                    LicenseStatus.Expired => string.Format(Resources.LicenseExpiredMessage, Registrant),
                    LicenseStatus.TenantNotFound => string.Format(Resources.TenantNotFoundMessage, TenantId),
                    LicenseStatus.GracePeriodInvalid => string.Format(Resources.GracePeriodMessage),
                    LicenseStatus.Error => Resources.LicenseErrorMessage,
                    _ => string.Empty,
                };
            }
        }
        
        private static License current;
        public static License Current { get => current; private set => current = value; }
        /// <summary>
        /// Current is created by the static constructor, so this can be read before Verify has ever
        /// run.
        /// </summary>
        public static bool IsInvalid => !Current.IsValid;
        private static bool initialCheckDone;
        public static bool InitialCheckDone { get => initialCheckDone; set => initialCheckDone = value; }

        private static readonly DataContractJsonSerializerSettings serializerSettings = new DataContractJsonSerializerSettings { DateTimeFormat = new DateTimeFormat(Resources.DateFormat) };
        /// <summary>
        /// Runs before any static member is used, so Current starts as an empty License.
        /// </summary>
        static License()
        {
            assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
            Current = new License();
        }

        /// <summary>
        /// Does nothing for a null or empty account name. With disableOnly set, an invalid license
        /// raises DisablePropertyPage rather than ShowExpirationNotice.
        /// </summary>
        public static async Task Verify(string accountName, bool disableOnly = false)
        {
            if (!string.IsNullOrEmpty(accountName))
            {
                // Update local settings with DorneTra version
                Settings.Default.Version = assemblyVersion.ToString();
                Settings.Default.Save();
                // The stored grace period is only trusted if both tests below pass; the signed
                // text joins the account name and the grace-period string, so a grace period saved
                // for another tenant is checked against a different string.
                DateTime currentGracePeriod = Settings.Default.GracePeriod.OfflineStringToDtP(false);
                DateTime localComputerDate = SystemInfo.GetCurrentDate();
                if (localComputerDate < currentGracePeriod && 
                    Token.VerifyHash(accountName + Resources.SignatureSeparator + Settings.Default.GracePeriod, Settings.Default.GracePeriodSignature))
                {
                    Current.UsingCachedData = true;
                    Current.Status = LicenseStatus.Valid;
                }
                else
                {
                    // Without cached data, a failed request below replaces Current with a
                    // TenantNotFound or Error license.
                    Current.UsingCachedData = false;
                }
                License license = null;
                string expiresSetting = string.Empty;
                try
                {
                    // Sets TLS 1.2 for the whole process before the first connection is made.
                    ServicePointManager.SecurityProtocol =
                        SecurityProtocolType.Tls12;
                    using (var client = new WebClient())
                    {
                        // The tenant is lowercased, and the first request always reports zero
                        // users.
                        LicenseRequest request = new LicenseRequest { Tenant = accountName?.ToLower(), Version = assemblyVersion.ToString(), UserCount = 0 };
                        string requestJson = JsonConvert.SerializeObject(request);
                        client.Headers[HttpRequestHeader.ContentType] = Resources.JsonContentType;
                        // WebClient.UploadString posts synchronously and throws WebException for a
                        // non-success status, which the handlers below turn into a license status.
                        string response = client.UploadString(Resources.LicenseServiceUrl, requestJson);

                        if (response != null)
                        {
                            license = JsonConvert.DeserializeObject<License>(response);
                            // The service asks for a user count; a second request with the real
                            // count is started, but the license already parsed from the first
                            // reply is kept.
                            if (license.UserCountPending == true)
                            {
                                request.UserCount = SystemInfo.GetUserCount();
                                requestJson = JsonConvert.SerializeObject(request);
                                client.Headers[HttpRequestHeader.ContentType] = Resources.JsonContentType;
                                client.UploadStringTaskAsync(Resources.LicenseServiceUrl, requestJson);
                            }
                            // Only this registrant value triggers sending organization details;
                            // Result blocks until those details have been gathered.
                            if (license.Registrant == Resources.TenantDetailsRegistrant)
                            {
                                // Send tenant details in background
                                OrganizationInfo details = Logging.PopulateRequestBodyWithDetails().Result;
                                if (details != null)
                                {
                                    details.Tenant = accountName;
                                    requestJson = JsonConvert.SerializeObject(details);
                                    client.Headers[HttpRequestHeader.ContentType] = Resources.JsonContentType;
                                    client.UploadStringTaskAsync(Resources.LoggingUrl, requestJson);
                                }
                            }

                            // MSP licenses skip the date check, and a null MSP counts as non-MSP.
                            // Example: Expires two days before the local date makes CompareTo
                            // negative, so Status becomes Expired; a null ExpirationDate compares
                            // as false and leaves Status alone.
                            if (license.MSP != true)
                            {
                                if (license.ExpirationDate?.CompareTo(localComputerDate) < 0)
                                {
                                    // If license is not MSP and has expiration date
                                    license.Status = LicenseStatus.Expired;
                                }
                            }

                            // If grace period signature is invalid
                            if (!Token.VerifyHash(accountName + Resources.SignatureSeparator + license.GracePeriod, license.GracePeriodSignature))
                            {
                                // Runs after the expiry check, so a bad signature overrides an
                                // Expired status.
                                license.Status = LicenseStatus.GracePeriodInvalid;
                            }
                        }
                        else
                        {
                            // Server did not respond with value
                            license = new License { Registrant = Resources.TenantNotFoundRegistrant };
                            license.Status = LicenseStatus.TenantNotFound;
                            ErrorReporter.Report(Resources.NoResponseMessage, true);
                        }
                    }
                }
                catch (WebException ex)
                {
                    // While the grace period holds, request errors are not reported and license
                    // stays null.
                    if (!Current.UsingCachedData)
                    {
                        // A 404 means the tenant is unknown; any other status, or no response at
                        // all, is treated as a general error.
                        if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                        {
                            // Tenant not found
                            license = new License { Registrant = Resources.TenantNotFoundRegistrant };
                            license.Status = LicenseStatus.TenantNotFound;
                            ErrorReporter.Report(Resources.TenantNotFoundLogPrefix + ex.Message, true);
                        }
                        else
                        {
                            // Undetermined error
                            license = new License { Registrant = Resources.ErrorRegistrant };
                            license.Status = LicenseStatus.Error;
                            ErrorReporter.Report(Resources.ErrorLogPrefix + ex.Message, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (!Current.UsingCachedData)
                    {
                        // Undetermined error
                        license = new License { Registrant = Resources.ErrorRegistrant };
                        license.Status = LicenseStatus.Error;
                        ErrorReporter.Report(Resources.ErrorLogPrefix + ex.Message, true);
                    }
                }
                // Example: offline within the grace period, the catch leaves license null, so
                // Current stays Valid and the method returns before settings are written or events
                // raised.
                if (Current.UsingCachedData)
                {
                    // Using cached data
                    if (license?.IsValid != true)
                    {
                        Current.Status = LicenseStatus.Valid;
                        return;
                    }
                }

                // Current is replaced as a whole, and TenantId comes from the caller because the
                // reply does not carry it.
                Current = license;
                Current.TenantId = accountName;
                expiresSetting = string.Empty;
                // Failure statuses store an empty Expires; otherwise a null Expires is stored as
                // the NoExpiration resource value.
                if (license.Status != LicenseStatus.TenantNotFound &&
                    license.Status != LicenseStatus.Error &&
                    license.Status != LicenseStatus.GracePeriodInvalid)
                {
                    expiresSetting = license.Expires is null ? Resources.NoExpiration : license.Expires;
                }

                // Update settings if changed
                if (Settings.Default.Tenant != accountName ||
                    Settings.Default.Registrant != license.Registrant ||
                    Settings.Default.Expires != expiresSetting ||
                    Settings.Default.VersionLatest != license.VersionLatest ||
                    Settings.Default.GracePeriod != license.GracePeriod ||
                    Settings.Default.GracePeriodSignature != license.GracePeriodSignature)
                {
                    Settings.Default.Tenant = accountName;
                    Settings.Default.Registrant = license.Registrant;
                    Settings.Default.Expires = expiresSetting;
                    Settings.Default.VersionLatest = license.VersionLatest;
                    Settings.Default.GracePeriod = license.GracePeriod;
                    Settings.Default.GracePeriodSignature = license.GracePeriodSignature;
                    // The update notification date only moves forward: it changes when the
                    // announced release date is later than the stored one.
                    DateTime releaseNoteToBeShown = license.VersionNextReleaseDate.UtcStringToDateTime();
                    if (releaseNoteToBeShown.CompareTo(Settings.Default.UpdateNotification.OfflineStringToDtP(false)) > 0)
                    {
                        Settings.Default.UpdateNotification = releaseNoteToBeShown.ToString(Resources.DateFormat);
                    }
                    Settings.Default.Save();
                }

                // ShowExpirationNotice needs an invalid license, a subscriber and disableOnly
                // false; in every other case DisablePropertyPage is raised if it has a subscriber,
                // including for valid licenses.
                if (Current.IsValid is false && ShowExpirationNotice != null && !disableOnly)
                {
                    ShowExpirationNotice(Current, EventArgs.Empty);
                }
                else if (DisablePropertyPage != null)
                {
                    DisablePropertyPage(Current, EventArgs.Empty);
                }
            }

        }

    }
}
