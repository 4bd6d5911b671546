using Pririza;
using Pririza.DorneTra;
using Pririza.DorneTra.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Management.Automation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using 틳;
using DorneTraSnapIn;

namespace 틝
{
    public class 튙 : 틳.틌, IDisposable
    {
        #region Private variables
        Task loadTask;
        Task mailEnableTask;
        SynchronizationContext syncContext;
        bool o365DistGroup;
        bool securityEnabled;
        bool groupLoaded;
        Recipients.MembershipInfo groupDetails;
        PSObject onlineObject;
        #endregion
        #region Public properties
        public string[] AcceptOnlySenders
        {
            get
            {
                return 틃().Concat(틷()).ToArray();
            }
        }
        public string[] RejectSenders
        {
            get
            {
                return 틚().Concat(튉()).ToArray();
            }
        }
        public string[] GroupOwners
        {
            get
            {
                return GetOwnerNames();
            }
        }
        public bool MailEnabled
        {
            get
            {
                return isO365DistGroup || (틠().Count > 0 && 튩().HasValue);
            }
        }
        public bool CanMailEnable
        {
            get
            {
                return !MailEnabled;
            }
        }
        public bool isO365DistGroup
        {
            get
            {
                return o365DistGroup;
            }

            private set
            {
                o365DistGroup = value;
            }
        }
        public bool SecurityEnabled
        {
            get
            {
                return securityEnabled;
            }

            private set
            {
                securityEnabled = value;
            }
        }
        public bool GroupLoaded
        {
            get
            {
                return groupLoaded;
            }

            private set
            {
                groupLoaded = value;
            }
        }

        internal Recipients.MembershipInfo 틳()
        {
            return groupDetails;
        }
        void SetGroupDetails(Recipients.MembershipInfo details)
        {
            groupDetails = details;
        }
        internal PSObject 틝()
        {
            return onlineObject;
        }
        void SetOnlineObject(PSObject value)
        {
            onlineObject = value;
        }
        internal bool 팁()
        {
            return base.틳();
        }

        #endregion
        #region Constructors
        internal 튙(DirectoryEntry entry, SynchronizationContext context, bool reserved, bool extendedLoad) : base(entry)
        {
            syncContext = context;
            SecurityEnabled = 튼() == 0;
            SetGroupDetails(new Recipients.MembershipInfo(틒(), context, extendedLoad));
            틳().DataLoaded += OnDataLoaded;
            틳().PropertyChanged += OnPropertyChanged;
            팄();
            Settings.Default.TokenChanged += OnTokenChanged;
        }
        #endregion
        #region Private Event Handlers

        void OnDataLoaded(object sender, EventArgs args)
        {

        }
        #endregion
        #region Public Methods
        internal void 팄()
        {
            SetOnlineObject(틋.팄(base.팁()).Result);
            loadTask = Task.Run(LoadOnlineGroupAsync);
        }

        internal void 틳(bool allDomains)
        {
            if (!MailEnabled)
            {
                mailEnableTask = Task.Run(async () =>
                {
                    await SetMailEnabledAsync(true, allDomains);
                    OnPropertyChanged(nameof(DisplayName));
                    OnPropertyChanged(nameof(Alias));
                });

                OnPropertyChanged(a.hz.트틃());
            }
        }

        async private Task LoadOnlineGroupAsync()
        {
            PSObject onlineGroup = 틝() == null ? null : await global::틳.튉.틎(틝().Members[a.hz.틯틦()].Value.ToString());

            if (onlineGroup != null)
            {
                isO365DistGroup = true;
                OnPropertyChanged(a.hz.틷튨());
            }
            await 틳().LoadAsync(onlineGroup);

            OnPropertyChanged(a.hz.트틃());
            OnPropertyChanged(a.hz.트튒());
            await Pririza.DorneTra.Licensing.License.Verify(global::DorneTra.MicrosoftGraph.Organization.GetTenant().Result, true);

        }

        async public Task CommitChanges(bool updateProxyAddresses)
        {
            try
            {
                base.CommitChanges();
                await 틳().CommitAsync();
            }
            catch (Exception e)
            {
                global::틳.튧.틳(e, false);
            }
        }

        async public Task CommitChanges(튙 source, bool updateProxyAddresses)
        {
            if (source.틳().HasChanges())
            {
                틳().Merge(source.틳());
            }

            await CommitChanges(updateProxyAddresses);
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            syncContext.Post(state => base.OnPropertyChanged(sender, e), null);
        }

        async internal static Task<ProxyAddressCollection> 틳(ProxyAddressCollection proxyAddresses, bool allDomains, 튙 group)
        {

            List<string> domains = global::DorneTra.MicrosoftGraph.Organization.GetVerifiedDomainNames().Result;
            group.틳(group.Alias.ToLower() + a.hz.튟튖() + global::DorneTra.MicrosoftGraph.Organization.GetDefaultDomain().Result);

            ProxyAddressCollection result = proxyAddresses;

            if (domains?.Count > 0)
            {
                var addresses = domains.Select(k => (group.Alias + a.hz.튟튖() + k).ToLower()).ToArray();
                for (int i = 0; i < addresses.Length; i++)
                {
                    string address = addresses[i];
                    if (allDomains || address.EndsWith(a.hz.틷틊()) || address == group.튤().ToLower())
                    {
                        if (result.FirstOrDefault(k => k.Email.ToLower() == address && k.Type == a.hz.틝튲()) == null)
                        {
                            result.Add(new MailObjectAddress
                            {
                                Email = address,
                                Type = a.hz.틝튲(),
                                IsPrimary = address == group.튤().ToLower() && result.FirstOrDefault(k => k.Type == a.hz.틝튲() && k.IsPrimary) == null
                            });
                        }
                    }
                }
            }
            return result;
        }

        async private Task SetMailEnabledAsync(bool enable = false, bool allDomains = false)
        {
            if (enable)
            {
                Alias = Alias ?? 튧();
                Alias = Regex.Replace(Alias,a.hz.틷튚(),a.hz.틝튼(), RegexOptions.None);
                DisplayName = DisplayName ?? 틹();
                팁(UserPrincipal.Current.DistinguishedName);
                틳((long?)44220983382016);
                틳((int?)((튼() & 1) == 1 ? 1 : 1073741833));
                틝(true);
                틳(await 틳(틠(), allDomains, this));
                팁(true);
            }
            else
            {
                틳((long?)null);
                틳((int?)null);
            }
            
        }

        #endregion
        #region Private Methods
        string[] GetOwnerNames()
        {
            string[] result = new string[0];
            if (틎() != null)
            {
                result = result.Concat(new string[] { 틎() }).ToArray();
            }

            if (튒() != null && 튒().Length > 0)
            {
                result = result.Concat(튒()).ToArray();
            }
            return result;
        }
        #endregion
        #region IDisposable implementation

        public void Dispose()
        {
            Settings.Default.TokenChanged -= OnTokenChanged;
            try
            {
                mailEnableTask?.Wait();
                
                loadTask?.Wait();
            }
            catch (Exception e)
            {
                global::틳.튧.틳(e, false);
            }

        }

        void OnTokenChanged(object sender, PropertyChangedEventArgs args)
        {
            팄();
        }
        #endregion
    }
}
