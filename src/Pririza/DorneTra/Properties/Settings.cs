using System.ComponentModel;

namespace Pririza.DorneTra.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // Raised when a signed-in account's token cache has been replaced.
        public event PropertyChangedEventHandler TokenChanged;

        public void UpdateTokenCache()
        {
            this.TokenChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TokenCacheGraph)));
        }

        // Mono writes a setting that still has its default value as an empty value, which then hides the
        // default at the next start: every setting is saved with the value it has (set on its stored value, so
        // that saving raises no PropertyChanged). Loads save from several threads, and Mono's file writes do not wait for each other.
        public override void Save()
        {
            lock (this)
            {
                foreach (global::System.Configuration.SettingsProperty property in this.Properties)
                {
                    object value = this[property.Name];
                    this.PropertyValues[property.Name].PropertyValue = value;
                }
                base.Save();
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TokenCacheGraph
        {
            get { return ((string)(this["TokenCacheGraph"])); }
            set { this["TokenCacheGraph"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TokenCacheExo
        {
            get { return ((string)(this["TokenCacheExo"])); }
            set { this["TokenCacheExo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.pririza.com")]
        public string SiteUrl
        {
            get { return ((string)(this["SiteUrl"])); }
            set { this["SiteUrl"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("standard")]
        public string CloudVersion
        {
            get { return ((string)(this["CloudVersion"])); }
            set { this["CloudVersion"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SyncServer
        {
            get { return ((string)(this["SyncServer"])); }
            set { this["SyncServer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Tenant
        {
            get { return ((string)(this["Tenant"])); }
            set { this["Tenant"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Registrant
        {
            get { return ((string)(this["Registrant"])); }
            set { this["Registrant"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Expires
        {
            get { return ((string)(this["Expires"])); }
            set { this["Expires"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GracePeriod
        {
            get { return ((string)(this["GracePeriod"])); }
            set { this["GracePeriod"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GracePeriodSignature
        {
            get { return ((string)(this["GracePeriodSignature"])); }
            set { this["GracePeriodSignature"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExpirationNotification
        {
            get { return ((string)(this["ExpirationNotification"])); }
            set { this["ExpirationNotification"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdateNotification
        {
            get { return ((string)(this["UpdateNotification"])); }
            set { this["UpdateNotification"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Version
        {
            get { return ((string)(this["Version"])); }
            set { this["Version"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VersionLatest
        {
            get { return ((string)(this["VersionLatest"])); }
            set { this["VersionLatest"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VersionSkip
        {
            get { return ((string)(this["VersionSkip"])); }
            set { this["VersionSkip"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AutoUpdateProxyAddresses
        {
            get { return ((string)(this["AutoUpdateProxyAddresses"])); }
            set { this["AutoUpdateProxyAddresses"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://license.pririza.com/api/license")]
        public string LicenseServiceUrl
        {
            get { return ((string)(this["LicenseServiceUrl"])); }
            set { this["LicenseServiceUrl"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://license.pririza.com/api/logging")]
        public string LoggingUrl
        {
            get { return ((string)(this["LoggingUrl"])); }
            set { this["LoggingUrl"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://graph.microsoft.com/")]
        public string GraphEndpoint
        {
            get { return ((string)(this["GraphEndpoint"])); }
            set { this["GraphEndpoint"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://graph.microsoft.us/")]
        public string GraphGovernmentEndpoint
        {
            get { return ((string)(this["GraphGovernmentEndpoint"])); }
            set { this["GraphGovernmentEndpoint"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://outlook.office365.com/adminapi/beta/")]
        public string ExchangeEndpoint
        {
            get { return ((string)(this["ExchangeEndpoint"])); }
            set { this["ExchangeEndpoint"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://outlook.office365.us/adminapi/beta/")]
        public string ExchangeGovernmentEndpoint
        {
            get { return ((string)(this["ExchangeGovernmentEndpoint"])); }
            set { this["ExchangeGovernmentEndpoint"] = value; }
        }
    }
}
