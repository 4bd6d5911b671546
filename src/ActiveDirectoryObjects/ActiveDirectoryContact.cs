/*
 * Represents a directory mail contact that pairs its directory entry with Exchange Online data,
 * and can mail-enable it by filling in Exchange attributes and building proxy addresses from the
 * tenant's verified domains. Construction creates the online data holder and starts a background
 * load. That load looks up the matching online contact, marks the object as an Office 365 contact
 * when one is found, and raises change notifications. Notifications are posted to the captured
 * synchronization context. Changes are saved to the directory first and then to Exchange Online,
 * and Dispose waits for pending background work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ActiveDirectoryObjects
{
    public class ActiveDirectoryContact : 틳.ContactBase, IDisposable
    {
        /// <summary>
        /// Captured at construction and used by every OnPropertyChanged call, so it must not be
        /// null.
        /// </summary>
        private SynchronizationContext syncContext;
        private System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
        #region MailEnabled Definition and Constructor

        /// <summary>
        /// An Office 365 contact always counts as enabled. Otherwise the contact needs at least one
        /// email address and a set msExchRecipientDisplayType; clearing that attribute turns the
        /// flag off.
        /// </summary>
        public bool MailEnabled
        {
            get
            {
                if (!isO365Contact)
                {
                    if (base.GetEmailAddresses().Count > 0) return msExchRecipientDisplayType.HasValue;
                    else return false;
                }
                else return true;
            }
        }
        public bool CanMailEnable 
        { 
            get 
            {
                return !MailEnabled;
            } 
        }

        internal ActiveDirectoryContact(DirectoryEntry entry, SynchronizationContext context, bool single, bool extendedLoad) : base(entry)
        {
            syncContext = context;
            // The online data holder is created before Load starts, because LoadAsync loads data
            // into it.
            MailContactData = new Recipients.RecipientInfo(base.GetPrimarySmtpAddress(), context, extendedLoad);
            MailContactData.DataLoaded += this.OnDataLoaded;
            MailContactData.PropertyChanged += OnPropertyChanged;
            Load();
            // Each token change starts a new load, and Dispose removes this handler.
            Pririza.DorneTra.Properties.Settings.Default.TokenChanged += this.OnTokenChanged;
        }
        private Recipients.RecipientInfo mailContactData;
        internal Recipients.RecipientInfo MailContactData
        {
            get { return mailContactData; }
            private set { mailContactData = value; }
        }
        internal new Recipients.RecipientInfo GetMailContactData()
        {
            return MailContactData;
        }
        private void OnDataLoaded(object sender, EventArgs e)
        {
        }
        internal void Load() 
        { 
            // Runs on the thread pool. A later call replaces the stored task, so Dispose only
            // waits for the most recent load.
            loadTask = Task.Run(LoadAsync);
        }
        internal bool IsDirSynced
        {
            get { return base.IsSyncedByAadConnect(); }
        }
        private System.Threading.Tasks.Task loadTask;
        private System.Threading.Tasks.Task mailEnableTask;
        #endregion

        #region properties
        #region O365

        public bool isO365Contact { get => isO365ContactValue; private set => isO365ContactValue = value; }
        private bool isO365ContactValue;
        public bool ContactLoaded { get => contactLoaded; private set => contactLoaded = value; }
        private bool contactLoaded;

        /// <summary>
        /// Enabling fills in Alias and DisplayName only when they are empty, sets the two Exchange
        /// attributes and rebuilds the proxy addresses. Disabling clears both attributes, so
        /// MailEnabled becomes false for contacts that are not Office 365 contacts.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateMailSettings(bool enable = false, bool allDomains = false)
        {
            if (enable)
            {
                // Alias is derived from CN and lowercased, then passed through a regex replacement
                // below.
                Alias = Alias ?? CN.Replace(a.hz.틯틢(), a.hz.틷틈()).ToLower();
                Alias = Regex.Replace(Alias, a.hz.틷튚(), a.hz.틝튼(), RegexOptions.None);
                DisplayName = DisplayName ?? CN;
                msExchVersion = 44220983382016L;
                msExchRecipientDisplayType = 6;
                var proxies = await BuildProxyAddresses(base.GetEmailAddresses(), allDomains, this);
                this.SetEmailAddresses(proxies);
            }
            else
            {
                msExchVersion = null;
                msExchRecipientDisplayType = null;
            }
        }
        /// <summary>
        /// The directory entry is saved first. If that throws, the Exchange Online commit is
        /// skipped. Exceptions are reported and never rethrown, so callers cannot tell that the
        /// save failed.
        /// </summary>
        public async Task CommitChanges(bool updateProxyAddresses)
        {
            try
            {
                base.CommitChanges();
                await MailContactData.CommitAsync(); //Commit the Exchange Online changes
            }
            catch (Exception x)
            {
                global::틳.ErrorReporter.Report(x, false);
            }
        }

        public async Task CommitChanges(ActiveDirectoryContact source,bool updateProxyAddresses)
        {
            // The source's online data is merged only when it has changed; the directory part is
            // committed in every case.
            if (source.MailContactData.HasChanged) MailContactData.Merge(source.MailContactData);
            await CommitChanges(updateProxyAddresses);
        }
        #region O365 Overrides
        private async System.Threading.Tasks.Task LoadAsync()
        {
            PSObject onlineContact = null;
            // No lookup is made without a primary SMTP address. isO365Contact is only ever set to
            // true here, never reset, and the data holder is given null when no online contact is
            // found.
            if (!string.IsNullOrEmpty(base.GetPrimarySmtpAddress()))
            {
                onlineContact = await global::틳.ExchangeOnline.GetMailContactAsync(base.GetPrimarySmtpAddress());
                if (onlineContact != null)
                {
                    isO365Contact = true;
                    OnPropertyChanged(a.hz.틷틘());
                }
            }
            await MailContactData.LoadAsync(onlineContact);
            OnPropertyChanged(a.hz.트틃());
            OnPropertyChanged(a.hz.트튒());

            // Blocks on the tenant lookup before verifying.
            await Pririza.DorneTra.Licensing.License.Verify(global::DorneTra.MicrosoftGraph.Organization.GetTenant().Result, true);
    
        }
        #endregion
        #endregion
        #region DirSync
        private void OnTokenChanged(object sender, PropertyChangedEventArgs e)
        {
            Load();
        }
        #region Mail
        #region Enable Mail

        internal void EnableMail(bool allDomains)
        {
            // Does nothing when the contact is already mail-enabled. The work runs on the thread
            // pool and notifications are raised only after the settings are updated.
            if (!MailEnabled)
            {
                mailEnableTask = Task.Run(async () =>
                {
                    await UpdateMailSettings(true, allDomains);
                    OnPropertyChanged(nameof(Alias));
                    OnPropertyChanged(a.hz.트틃());
                    OnPropertyChanged(a.hz.트튒());
                });
            }
        }
        #endregion
        #endregion

        #endregion
        #endregion

        #region Events
        #region NotifyPropertyChanged

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Post is asynchronous, so handlers run later on the context's thread rather than on
            // the background task that raised the change.
            syncContext.Post(state => base.OnPropertyChanged(sender, e), null);
        }

        #endregion
        #endregion

        #region Disposable

        public void Dispose()
        {
            Pririza.DorneTra.Properties.Settings.Default.TokenChanged -= this.OnTokenChanged;
            try
            {
                // Waits for the mail-enable task before the load task. Exceptions from either are
                // reported rather than thrown.
                mailEnableTask?.Wait();
                loadTask?.Wait();
            }
            catch (Exception x) 
            { 
                global::틳.ErrorReporter.Report(x, false);
            }
        }
        #endregion
        #region Proxy Addresses
        /// <summary>
        /// First sets the contact's Mail to the lowercased alias joined to the tenant's default
        /// domain. Then it forms one lowercased alias-plus-domain candidate per verified domain.
        /// For example, two verified domains with allDomains true give two candidates. Each
        /// candidate is added unless an entry with the same email (case-insensitive) and type
        /// already exists. Only the candidate equal to Mail can become primary, and only when no
        /// primary of that type exists yet. If there are no verified domains, the collection is
        /// returned with nothing added.
        /// </summary>
        internal static async Task<DorneTraSnapIn.ProxyAddressCollection> BuildProxyAddresses(DorneTraSnapIn.ProxyAddressCollection proxies, bool allDomains, ActiveDirectoryContact contact)
        {
            System.Collections.Generic.List<string> verifiedDomains = global::DorneTra.MicrosoftGraph.Organization.GetVerifiedDomainNames().Result;
            contact.SetMail(contact.Alias.ToLower() + a.hz.튟튖() + global::DorneTra.MicrosoftGraph.Organization.GetDefaultDomain().Result);
            DorneTraSnapIn.ProxyAddressCollection newProxies = proxies;
            if (verifiedDomains?.Count > 0)
            {
                string[] addresses = (from domain in verifiedDomains select (contact.Alias + a.hz.튟튖() + domain).ToLower()).ToArray();
                foreach (string proxy in addresses)
                {
                    if (allDomains || proxy.EndsWith(a.hz.틷틊()) || proxy == contact.GetMail().ToLower())
                    {
                        if (newProxies.FirstOrDefault(x2 => x2.Email.ToLower() == proxy && x2.Type == a.hz.틝튲())==null) newProxies.Add(new DorneTraSnapIn.MailObjectAddress() { Email = proxy, Type = a.hz.틝튲(), IsPrimary = (proxy == contact.GetMail().ToLower() && newProxies.FirstOrDefault(x2 => x2.Type == a.hz.틝튲() && x2.IsPrimary) == null) ? true : false }) ;
                    }
                }
            }
            return newProxies;
        }
        #endregion
    }
}
