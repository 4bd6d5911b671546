using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.DirectoryServices;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DorneTra.Core;
using ActiveDirectoryObjects;

namespace 틳
{
    #region interface IDataPanel
    // A page control that shows the selected groups.
    public interface IDataPanel
    {
        GroupSelection Groups { get; set; }

        void DataBind();
    }
    #endregion

    #region class GroupSelection
    // The AD groups selected in Active Directory Users and Computers, as the group page and its dialogs edit them.
    public class GroupSelection : INotifyPropertyChanged
    {
        private const string authOrig = "authOrig";
        private const string dLMemSubmitPerms = "dLMemSubmitPerms";
        private const string unauthOrig = "unauthOrig";
        private const string dLMemRejectPerms = "dLMemRejectPerms";
        private const string msExchRequireAuthToSendTo = "msExchRequireAuthToSendTo";
        private const string msExchEnableModeration = "msExchEnableModeration";
        private const string msExchModeratedByLink = "msExchModeratedByLink";
        private const string msExchBypassModerationLink = "msExchBypassModerationLink";
        private const string msExchModerationFlags = "msExchModerationFlags";
        private const string managedBy = "managedBy";
        private const string msExchCoManagedByLink = "msExchCoManagedByLink";

        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;
        private readonly ReadOnlyCollection<ActiveDirectoryGroup> groups;
        private readonly ReadOnlyCollection<DirectoryEntry> entries;
        private bool startSyncOnCommit;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler DataChanged;

        static GroupSelection()
        {
            PropertyChangedEvents.Register(typeof(GroupSelection), typeof(ActiveDirectoryGroup), typeof(Recipients.MembershipInfo));
        }

        internal GroupSelection(DsObjectNames selection)
        {
            DirectoryEntry[] adObjects = selection.GetADObjects();
            entries = new ReadOnlyCollection<DirectoryEntry>(adObjects);
            groups = new ReadOnlyCollection<ActiveDirectoryGroup>(adObjects.Select((entry, i) => new ActiveDirectoryGroup(entry, synchronizationContext, adObjects.Length == 1, i == 0)).ToList());
            foreach (ActiveDirectoryGroup group in groups)
            {
                group.PropertyChanged += OnGroupPropertyChanged;
            }
            AadSyncMonitor.Default.StatusChanged += OnSyncStatusChanged;
        }

        #region Selection

        internal int GetCount()
        {
            return groups.Count;
        }

        internal int Count()
        {
            return groups.Count;
        }

        internal ActiveDirectoryGroup GetItem(int index)
        {
            return groups[index];
        }

        internal ActiveDirectoryGroup GetGroup(int index)
        {
            return groups[index];
        }

        #endregion

        #region Page

        public bool MailEnabled => groups.All(g => g.MailEnabled);

        public bool CanMailEnable => groups.Any(g => g.CanMailEnable);

        public bool isO365DistGroup => groups.All(g => g.isO365DistGroup);

        public bool SecurityEnabled => groups.All(g => g.SecurityEnabled);

        public bool HideFromAddressLists
        {
            get { return groups.All(g => g.HideFromAddressLists); }
            set { SetValues(g => g.HideFromAddressLists = value); }
        }

        internal bool Loaded => groups.All(g => g.GetGroupDetails().IsLoaded);

        public string Status
        {
            get
            {
                if (!Loaded)
                    return "Loading...";
                if (!MailEnabled)
                    return "Not mail-enabled";
                if (!isO365DistGroup)
                    return "Not in Exchange Online";
                return string.Empty;
            }
        }

        public bool Erroneous => Loaded && MailEnabled && !isO365DistGroup;

        public string StatusMessage
        {
            get
            {
                if (Erroneous)
                    return "The group is mail-enabled in Active Directory but Exchange Online does not have it yet. Synchronize the directory to Office 365.";
                return Status;
            }
        }

        public bool IsDirSyncEnabled => AadSyncMonitor.Default.Ready;

        public bool StartSyncOnCommit
        {
            get
            {
                return IsDirSyncEnabled && startSyncOnCommit;
            }
            set
            {
                if (IsDirSyncEnabled)
                {
                    startSyncOnCommit = value;
                    OnPropertyChanged(nameof(StartSyncOnCommit));
                    OnDataChanged();
                }
            }
        }

        public string DirSyncText => AadSyncMonitor.Default.IsSyncRunning ? "Synchronizing with Office 365..." : "Synchronize with Office 365 after saving";

        internal string[] GetCustomAttributes()
        {
            string[] first = groups[0].CustomAttributes;
            return groups.All(g => g.CustomAttributes.SequenceEqual(first, StringComparer.Ordinal)) ? first : new string[15];
        }

        internal void SetCustomAttributes(string[] customAttributes)
        {
            SetValues(g => g.CustomAttributes = customAttributes);
        }

        // Mail-enables the groups that are not mail-enabled yet.
        internal void EnableMail()
        {
            SetValues(g => g.EnableMail(false));
            OnPropertyChanged(nameof(CanMailEnable));
            OnPropertyChanged(nameof(MailEnabled));
        }

        // Saves the changes of every group; the first one last, as the others copy its Exchange Online changes.
        internal async Task CommitChangesAsync(bool finalSync)
        {
            ActiveDirectoryGroup first = groups[0];
            await Task.WhenAll(groups.Skip(1).Select(g => g.CommitChanges(first, false)));
            await first.CommitChanges(false);

            if (AadSyncMonitor.Default.StartAfterCommit(startSyncOnCommit, finalSync))
                startSyncOnCommit = false;
            OnPropertyChanged(nameof(StartSyncOnCommit));
        }

        // Releases the groups when the property sheet closes.
        internal void Release()
        {
            AadSyncMonitor.Default.StatusChanged -= OnSyncStatusChanged;
            foreach (ActiveDirectoryGroup group in groups)
            {
                group.PropertyChanged -= OnGroupPropertyChanged;
                group.Dispose();
            }
        }

        #endregion

        #region Delivery management

        internal DirectoryMember[] GetAcceptOnlySenders()
        {
            return GetMembers(authOrig, dLMemSubmitPerms);
        }

        internal void SetAcceptOnlySenders(DirectoryMember[] members)
        {
            SetMembers(members, authOrig, dLMemSubmitPerms);
        }

        internal DirectoryMember[] GetRejectSenders()
        {
            return GetMembers(unauthOrig, dLMemRejectPerms);
        }

        internal void SetRejectSenders(DirectoryMember[] members)
        {
            SetMembers(members, unauthOrig, dLMemRejectPerms);
        }

        internal bool GetRequireSenderAuthentication()
        {
            return entries.All(e => (bool?)e.Properties[msExchRequireAuthToSendTo].Value == true);
        }

        internal void SetRequireSenderAuthentication(bool value)
        {
            if (value == GetRequireSenderAuthentication())
                return;
            SetValue(msExchRequireAuthToSendTo, value);
        }

        internal bool GetModerationEnabled()
        {
            return entries.All(e => (bool?)e.Properties[msExchEnableModeration].Value == true);
        }

        internal void SetModerationEnabled(bool value)
        {
            if (value == GetModerationEnabled())
                return;
            SetValue(msExchEnableModeration, value);
        }

        internal DirectoryMember[] GetModerators()
        {
            return GetMembers(msExchModeratedByLink);
        }

        internal void SetModerators(DirectoryMember[] members)
        {
            SetMembers(members, msExchModeratedByLink);
        }

        internal DirectoryMember[] GetBypassModerationSenders()
        {
            return GetMembers(msExchBypassModerationLink);
        }

        internal void SetBypassModerationSenders(DirectoryMember[] members)
        {
            SetMembers(members, msExchBypassModerationLink);
        }

        // 6: notify all senders, 2: notify senders in the organization, 0: notify nobody.
        internal int GetModerationNotifications()
        {
            int? first = (int?)entries[0].Properties[msExchModerationFlags].Value;
            return entries.All(e => (int?)e.Properties[msExchModerationFlags].Value == first) ? first ?? 6 : 6;
        }

        internal void SetModerationNotifications(int value)
        {
            if (value == GetModerationNotifications())
                return;
            SetValue(msExchModerationFlags, value);
        }

        #endregion

        #region Managers and owners

        internal DirectoryMember[] GetManagedBy()
        {
            return GetMembers(managedBy);
        }

        internal void SetManagedBy(DirectoryMember[] members)
        {
            if (SameMembers(members, GetManagedBy()))
                return;
            SetValue(managedBy, members.FirstOrDefault()?.DistinguishedName);
        }

        internal DirectoryMember[] GetManagers()
        {
            return GetMembers(msExchCoManagedByLink);
        }

        internal void SetManagers(DirectoryMember[] members)
        {
            SetMembers(members, msExchCoManagedByLink);
        }

        // The owners in Exchange Online: the manager and the co-managers.
        internal DirectoryMember[] GetOwners()
        {
            return GetMembers(managedBy, msExchCoManagedByLink);
        }

        // The current manager stays the manager while it is among the owners; otherwise the first owner becomes it.
        internal void SetOwners(DirectoryMember[] members)
        {
            if (SameMembers(members, GetOwners()))
                return;
            DirectoryMember manager = members.FirstOrDefault(m => m.DistinguishedName == (string)entries[0].Properties[managedBy].Value) ?? members.FirstOrDefault();
            SetValue(managedBy, manager?.DistinguishedName);
            SetValue(msExchCoManagedByLink, members.Where(m => m != manager).Select(m => m.DistinguishedName).ToArray());
        }

        #endregion

        #region Private

        private static string[] GetNames(DirectoryEntry entry, string attribute)
        {
            object value = entry.Properties[attribute].Value;
            if (value == null)
                return new string[0];
            if (value is string)
                return new[] { (string)value };
            return ((object[])value).Where(v => v != null).Select(v => v.ToString()).ToArray();
        }

        // The members the attributes of every group name alike; none when the groups differ.
        private DirectoryMember[] GetMembers(params string[] attributes)
        {
            string[] first = attributes.SelectMany(a => GetNames(entries[0], a)).ToArray();
            if (entries.Any(e => !attributes.SelectMany(a => GetNames(e, a)).OrderBy(n => n).SequenceEqual(first.OrderBy(n => n))))
                return new DirectoryMember[0];
            return first.Select(name => new DirectoryMember(name)).OrderBy(m => m.DisplayName).ToArray();
        }

        // Writes the members to the attributes: groups to the second attribute where there is one, the others to the first.
        private void SetMembers(DirectoryMember[] members, string attribute, string groupAttribute = null)
        {
            if (SameMembers(members, groupAttribute == null ? GetMembers(attribute) : GetMembers(attribute, groupAttribute)))
                return;
            if (groupAttribute == null)
            {
                SetValue(attribute, members.Select(m => m.DistinguishedName).ToArray());
                return;
            }
            SetValue(attribute, members.Where(m => !m.IsGroup).Select(m => m.DistinguishedName).ToArray());
            SetValue(groupAttribute, members.Where(m => m.IsGroup).Select(m => m.DistinguishedName).ToArray());
        }

        // Whether the members are the ones the groups' list answers: a list left as the dialog showed it is not written.
        private static bool SameMembers(DirectoryMember[] members, DirectoryMember[] current)
        {
            return members.Select(m => m.DistinguishedName).OrderBy(n => n).SequenceEqual(current.Select(m => m.DistinguishedName).OrderBy(n => n));
        }

        private void SetValue(string attribute, object value)
        {
            if (value is string[] && ((string[])value).Length == 0)
                value = null;
            foreach (DirectoryEntry entry in entries)
            {
                object current = entry.Properties[attribute].Value;
                bool same = value is string[] ? current != null && GetNames(entry, attribute).SequenceEqual((string[])value) : Equals(current, value);
                if (!same)
                {
                    entry.Properties[attribute].Value = value;
                    OnDataChanged();
                }
            }
        }

        private void SetValues(Action<ActiveDirectoryGroup> set)
        {
            foreach (ActiveDirectoryGroup group in groups)
            {
                set.Invoke(group);
            }
        }

        private void OnGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (groups.Any(g => g.HasChanges))
            {
                OnDataChanged();
            }
            OnPropertyChanged(e.PropertyName);
            OnPropertyChanged(nameof(MailEnabled));
            OnPropertyChanged(nameof(CanMailEnable));
            OnPropertyChanged(nameof(Status));
            OnPropertyChanged(nameof(Erroneous));
            OnPropertyChanged(nameof(StatusMessage));
        }

        private void OnSyncStatusChanged(object sender, EventArgs e)
        {
            synchronizationContext?.Post(state =>
            {
                OnPropertyChanged(nameof(IsDirSyncEnabled));
                OnPropertyChanged(nameof(StartSyncOnCommit));
                OnPropertyChanged(nameof(DirSyncText));
            }, null);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnDataChanged()
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
    #endregion
}
