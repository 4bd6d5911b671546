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
    public interface IContactDataPanel
    {
        ContactSelection Contacts { get; set; }

        void DataBind();
    }

    /// <summary>
    /// The AD contacts selected in Active Directory Users and Computers, as the contact page shows and edits them.
    /// </summary>
    public class ContactSelection : INotifyPropertyChanged
    {
        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;
        private readonly ReadOnlyCollection<ActiveDirectoryContact> contacts;
        private bool startSyncOnCommit = false;

        static ContactSelection()
        {
            PropertyChangedEvents.Register(typeof(ContactSelection), typeof(ActiveDirectoryContact), typeof(Recipients.RecipientInfo));
        }

        internal ContactSelection(DsObjectNames selection)
        {
            DirectoryEntry[] adObjects = selection.GetADObjects();
            bool single = adObjects.Length == 1;
            int number = 0;
            contacts = new ReadOnlyCollection<ActiveDirectoryContact>((from entry in adObjects select new ActiveDirectoryContact(entry, synchronizationContext, single, number++ == 0)).ToList());
            foreach (ActiveDirectoryContact contact in contacts)
            {
                contact.PropertyChanged += Contact_PropertyChanged;
            }
            AadSyncMonitor.Default.StatusChanged += SyncMonitor_StatusChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler DataChanged;

        internal int GetCount() => contacts.Count;

        internal ActiveDirectoryContact GetContact(int index) => contacts[index];

        /// <summary>
        /// Custom attributes 1-15: a value that the contacts share, else empty. Setting changes on every contact only the values that were changed.
        /// </summary>
        internal string[] CustomAttributes
        {
            get
            {
                return Enumerable.Range(0, 15).Select(i => contacts.Select(c => c.CustomAttributes[i] ?? string.Empty).Distinct().Count() == 1 ? contacts[0].CustomAttributes[i] : string.Empty).ToArray();
            }
            set
            {
                string[] shared = CustomAttributes;
                foreach (ActiveDirectoryContact contact in contacts)
                {
                    string[] own = contact.CustomAttributes;
                    contact.CustomAttributes = Enumerable.Range(0, 15).Select(i => (value[i] ?? string.Empty) != (shared[i] ?? string.Empty) ? value[i] : own[i]).ToArray();
                }
            }
        }

        public bool HideFromAddressLists
        {
            get
            {
                bool hideFromAddressLists = contacts[0].HideFromAddressLists;
                return contacts.All(c => c.HideFromAddressLists == hideFromAddressLists) ? hideFromAddressLists : false;
            }
            set
            {
                foreach (ActiveDirectoryContact contact in contacts)
                {
                    contact.HideFromAddressLists = value;
                }
            }
        }

        public bool MailEnabled => contacts.All(c => c.MailEnabled);

        public bool CanMailEnable => contacts.Any(c => c.CanMailEnable);

        public bool IsDirSyncEnabled => AadSyncMonitor.Default.Ready;

        public bool StartSyncOnCommit
        {
            get
            {
                return IsDirSyncEnabled && startSyncOnCommit;
            }
            set
            {
                if (IsDirSyncEnabled && startSyncOnCommit != value)
                {
                    startSyncOnCommit = value;
                    DataChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string DirSyncText => AadSyncMonitor.Default.IsSyncRunning ? "Synchronizing with Office 365..." : "Synchronize with Office 365 on save";

        public string Status => AadSyncMonitor.Default.Erroneous ? AadSyncMonitor.Default.Error : string.Empty;

        public bool Erroneous => AadSyncMonitor.Default.Erroneous;

        /// <summary>
        /// Mail-enables the selected contacts that are not mail-enabled yet; the changes are written on commit.
        /// </summary>
        internal void EnableMail()
        {
            foreach (ActiveDirectoryContact contact in contacts.Where(c => c.CanMailEnable))
            {
                contact.EnableMail(false);
            }
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        internal async Task CommitChangesAsync(bool finalSync)
        {
            bool startSync = StartSyncOnCommit;
            ActiveDirectoryContact firstContact = contacts[0];
            await Task.WhenAll(contacts.Skip(1).Select(c => c.CommitChanges(firstContact, startSync)));
            await firstContact.CommitChanges(startSync);

            if (AadSyncMonitor.Default.StartAfterCommit(startSync, finalSync))
            {
                startSyncOnCommit = false;
            }
        }

        internal void Release()
        {
            AadSyncMonitor.Default.StatusChanged -= SyncMonitor_StatusChanged;
            foreach (ActiveDirectoryContact contact in contacts)
            {
                contact.PropertyChanged -= Contact_PropertyChanged;
                contact.Dispose();
            }
        }

        private void Contact_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (contacts.Any(c => c.HasChanges))
            {
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
            PropertyChanged?.Invoke(this, e);
        }

        private void SyncMonitor_StatusChanged(object sender, EventArgs e)
        {
            synchronizationContext.Post(delegate
            {
                foreach (string name in new[] { "IsDirSyncEnabled", "StartSyncOnCommit", "DirSyncText", "Status", "Erroneous" })
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
                }
            }, null);
        }
    }
}
