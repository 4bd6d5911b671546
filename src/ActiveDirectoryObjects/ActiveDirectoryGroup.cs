/*
 * Wraps a directory group entry and combines its attributes with membership details and an
 * optional online distribution-group record. The constructor creates the membership details,
 * subscribes to their events and to token changes, then calls Load. Load finds the synchronized
 * object by SID and starts a background task that fetches the online group, loads the details,
 * raises change notifications and verifies the license. EnableMail sets mail attributes on a
 * background task, and CommitChanges writes the directory entry before the details. Change
 * notifications are posted to the captured SynchronizationContext, and Dispose unsubscribes and
 * then waits for the pending tasks.
 */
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

namespace ActiveDirectoryObjects
{
    public class ActiveDirectoryGroup : 틳.GroupBase, IDisposable
    {
        #region Private variables
        /// <summary>
        /// Holds only the most recent load. Each Load call, including one from a token change,
        /// replaces it, and Dispose waits on it.
        /// </summary>
        Task loadTask;
        Task mailEnableTask;
        /// <summary>
        /// Captured at construction. Every property-change notification is posted here, so
        /// listeners run on this context rather than on the thread-pool threads that run the loads.
        /// </summary>
        SynchronizationContext syncContext;
        bool o365DistGroup;
        bool securityEnabled;
        bool groupLoaded;
        /// <summary>
        /// Set once in the constructor. No shown code replaces it, so the event subscriptions made
        /// there stay valid.
        /// </summary>
        Recipients.MembershipInfo groupDetails;
        PSObject onlineObject;
        #endregion
        #region Public properties
        public string[] AcceptOnlySenders
        {
            get
            {
                // Builds a new array on each read: individual accepted senders first, then
                // accepted sender groups.
                return GetAcceptedSenders().Concat(GetAcceptedSenderGroups()).ToArray();
            }
        }
        public string[] RejectSenders
        {
            get
            {
                return GetRejectedSenders().Concat(GetRejectedSenderGroups()).ToArray();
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
                // An online distribution group counts as mail-enabled whatever its directory
                // attributes are. Otherwise the group needs at least one email address and a
                // recipient display type. For example, addresses with a null display type give
                // false.
                return isO365DistGroup || (GetEmailAddresses().Count > 0 && GetRecipientDisplayType().HasValue);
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

        internal Recipients.MembershipInfo GetGroupDetails()
        {
            return groupDetails;
        }
        void SetGroupDetails(Recipients.MembershipInfo details)
        {
            groupDetails = details;
        }
        internal PSObject GetOnlineObject()
        {
            return onlineObject;
        }
        void SetOnlineObject(PSObject value)
        {
            onlineObject = value;
        }
        internal bool IsDirSynced()
        {
            return base.IsSyncedByAadConnect();
        }

        #endregion
        #region Constructors
        internal ActiveDirectoryGroup(DirectoryEntry entry, SynchronizationContext context, bool single, bool extendedLoad) : base(entry)
        {
            syncContext = context;
            // A flag of 0 marks the group as security enabled. Any other value marks it as not
            // security enabled.
            SecurityEnabled = GetDistributionGroupFlag() == 0;
            // The details are keyed by the primary SMTP address read at construction time.
            SetGroupDetails(new Recipients.MembershipInfo(GetPrimarySmtpAddress(), context, extendedLoad));
            // These subscriptions are made before Load, so events raised during the first load
            // reach this object.
            GetGroupDetails().DataLoaded += OnDataLoaded;
            GetGroupDetails().PropertyChanged += OnPropertyChanged;
            Load();
            // Settings.Default is static, so this handler keeps the group reachable until Dispose
            // removes it.
            Settings.Default.TokenChanged += OnTokenChanged;
        }
        #endregion
        #region Private Event Handlers

        void OnDataLoaded(object sender, EventArgs args)
        {

        }
        #endregion
        #region Public Methods
        internal void Load()
        {
            // Blocks the caller until the SID lookup finishes. A null result makes
            // LoadOnlineGroupAsync skip the online query and pass null to the details.
            SetOnlineObject(SynchronizedGroupLookup.FindBySidAsync(base.GetSecurityIdentifier()).Result);
            loadTask = Task.Run(LoadOnlineGroupAsync);
        }

        internal void EnableMail(bool allDomains)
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
            // Queries the online group by an identifier taken from the synchronized object's
            // members. It only does so when Load found such an object.
            PSObject onlineGroup = GetOnlineObject() == null ? null : await global::틳.ExchangeOnline.GetDistributionGroupByObjectIdAsync(GetOnlineObject().Members[a.hz.틯틦()].Value.ToString());

            if (onlineGroup != null)
            {
                isO365DistGroup = true;
                OnPropertyChanged(a.hz.틷튨());
            }
            await GetGroupDetails().LoadAsync(onlineGroup);

            OnPropertyChanged(a.hz.트틃());
            OnPropertyChanged(a.hz.트튒());
            // Runs after the details have loaded and blocks on the tenant lookup before verifying.
            await Pririza.DorneTra.Licensing.License.Verify(global::DorneTra.MicrosoftGraph.Organization.GetTenant().Result, true);

        }

        async public Task CommitChanges(bool updateProxyAddresses)
        {
            try
            {
                // The directory entry is committed first. If it throws, the details commit is
                // skipped. Errors from either step are reported and not rethrown, so awaiting
                // callers see success.
                base.CommitChanges();
                await GetGroupDetails().CommitAsync();
            }
            catch (Exception e)
            {
                global::틳.ErrorReporter.Report(e, false);
            }
        }

        async public Task CommitChanges(ActiveDirectoryGroup source, bool updateProxyAddresses)
        {
            // Only the source's membership details are merged, and only when they have changes.
            // The source's directory attributes are not copied here.
            if (source.GetGroupDetails().HasChanges())
            {
                GetGroupDetails().Merge(source.GetGroupDetails());
            }

            await CommitChanges(updateProxyAddresses);
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Posting returns at once. Listeners see the change later, on the captured context.
            syncContext.Post(state => base.OnPropertyChanged(sender, e), null);
        }

        async internal static Task<ProxyAddressCollection> BuildProxyAddresses(ProxyAddressCollection proxyAddresses, bool allDomains, ActiveDirectoryGroup group)
        {

            List<string> domains = global::DorneTra.MicrosoftGraph.Organization.GetVerifiedDomainNames().Result;
            // The lowercased alias, a separator and the default domain become the group's mail
            // address. This is the only candidate for a new primary.
            group.SetMail(group.Alias.ToLower() + a.hz.튟튖() + global::DorneTra.MicrosoftGraph.Organization.GetDefaultDomain().Result);

            ProxyAddressCollection result = proxyAddresses;

            if (domains?.Count > 0)
            {
                // Builds one lowercased address per verified domain. For example, two domains give
                // two candidates that differ only after the separator.
                var addresses = domains.Select(k => (group.Alias + a.hz.튟튖() + k).ToLower()).ToArray();
                for (int i = 0; i < addresses.Length; i++)
                {
                    string address = addresses[i];
                    // Without allDomains, only candidates that end in the fixed suffix or equal
                    // the mail address are considered.
                    if (allDomains || address.EndsWith(a.hz.틷틊()) || address == group.GetMail().ToLower())
                    {
                        // Skips an address already present with the same type, compared
                        // case-insensitively.
                        if (result.FirstOrDefault(k => k.Email.ToLower() == address && k.Type == a.hz.틝튲()) == null)
                        {
                            // Marked primary only when it equals the mail address and no primary
                            // of that type exists yet, so an existing primary is kept.
                            result.Add(new MailObjectAddress
                            {
                                Email = address,
                                Type = a.hz.틝튲(),
                                IsPrimary = address == group.GetMail().ToLower() && result.FirstOrDefault(k => k.Type == a.hz.틝튲() && k.IsPrimary) == null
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
                // Falls back to the SAM account name when no alias is set, then applies the regex
                // replacement.
                Alias = Alias ?? GetSamAccountName();
                Alias = Regex.Replace(Alias,a.hz.틷튚(),a.hz.틝튼(), RegexOptions.None);
                DisplayName = DisplayName ?? GetCommonName();
                // Sets the calling thread's current user as the manager.
                SetManagedBy(UserPrincipal.Current.DistinguishedName);
                SetExchangeVersion((long?)44220983382016);
                // Picks the value from the low bit of the flag. For example, a flag of 1 gives 1
                // and a flag of 0 gives 1073741833.
                SetRecipientDisplayType((int?)((GetDistributionGroupFlag() & 1) == 1 ? 1 : 1073741833));
                SetRequireSenderAuthentication(true);
                // Builds the new addresses by adding to the group's current ones.
                SetEmailAddresses(await BuildProxyAddresses(GetEmailAddresses(), allDomains, this));
                SetReportToOriginator(true);
            }
            else
            {
                SetExchangeVersion(null);
                SetRecipientDisplayType(null);
            }
            
        }

        #endregion
        #region Private Methods
        string[] GetOwnerNames()
        {
            // The manager comes first, then the co-managers. The result is an empty array when
            // neither is set.
            string[] result = new string[0];
            if (GetManagedBy() != null)
            {
                result = result.Concat(new string[] { GetManagedBy() }).ToArray();
            }

            if (GetCoManagedBy() != null && GetCoManagedBy().Length > 0)
            {
                result = result.Concat(GetCoManagedBy()).ToArray();
            }
            return result;
        }
        #endregion
        #region IDisposable implementation

        public void Dispose()
        {
            // Unsubscribed before waiting, so a token change cannot start a new load while Dispose
            // runs.
            Settings.Default.TokenChanged -= OnTokenChanged;
            try
            {
                // The mail-enable task is waited on first. If it faults, the load wait is skipped,
                // and the error is reported rather than thrown.
                mailEnableTask?.Wait();
                
                loadTask?.Wait();
            }
            catch (Exception e)
            {
                global::틳.ErrorReporter.Report(e, false);
            }

        }

        void OnTokenChanged(object sender, PropertyChangedEventArgs args)
        {
            // Replaces loadTask with a fresh load that uses the new token.
            Load();
        }
        #endregion
    }
}
