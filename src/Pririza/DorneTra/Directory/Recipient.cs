/*
 * Combines one or more selected directory objects into a single bindable model for the UI. Each
 * object is wrapped in a RecipientProfile. Reads return a shared value only when all recipients
 * agree, writes go to every recipient, and mailbox permission lists come from the first recipient
 * alone. License and mailbox load events from each recipient drive a status evaluation that sets
 * Status, StatusMessage, Erroneous and the mailbox status. Notifications are posted to the
 * synchronization context captured at construction, and Release detaches the shared event
 * subscriptions and disposes the recipients.
 */
using Pririza.DorneTra;
using Pririza.DorneTra.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Pririza.DorneTra.Directory;
using Licensing;
using DorneTra;
using DorneTra.Core;

namespace 틳
{
    public partial class UserCollection : INotifyPropertyChanged
    {
        /// <summary>
        /// Requires a selection with at least one directory object: the first entry initializes
        /// DirectoryHelper, and indexing an empty array throws.
        /// </summary>
        internal UserCollection(DsObjectNames selection)
        {
            // Status is assigned directly without raising PropertyChanged, while the mailbox
            // status goes through SetMailboxStatus and so posts a notification.
            Status = Resources.Loading;

            SetMailboxStatus(Resources.Loading);

            SystemHelper.CheckTLS();

            // Any token change resets the status to Loading; this subscription to the shared
            // settings is removed again in Release.
            Settings.Default.TokenChanged += GraphToken_Changed;

            DirectoryEntry[] adObjects = selection.GetADObjects();

            DirectoryHelper.Initialize(adObjects[0]);

            bool singleSelection = adObjects.Length == 1;

            int number = 0;

            // number++ == 0 is true only for the first projected object, so exactly one profile
            // gets the first-recipient flag. ToList runs the projection immediately, so the
            // counter advances once per object in order.
            recipients = new ReadOnlyCollection<RecipientProfile>((from r in adObjects select new RecipientProfile(r, synchronizationContext, singleSelection, number++ == 0)).ToList());
            // Only the first profile's property changes are forwarded, and Licenses and Mailbox
            // expose that same profile's data.
            recipients.First().PropertyChanged += Recipients_PropertyChanged;
            Licenses = recipients.First().Licenses;
            Mailbox = recipients.First().Mailbox;

            foreach (RecipientProfile recipient in recipients)
            {
                // Load events are wired for every profile because the status checks wait until all
                // of them have loaded.
                recipient.Licenses.DataLoaded += Licenses_DataLoaded;
                recipient.Mailbox.DataLoading += Mailbox_DataLoading;
                recipient.Mailbox.DataLoaded += Mailbox_DataLoaded;
            }

            AadSyncMonitor.Default.StatusChanged += SyncMonitor_StatusChanged;

        }


        /// <summary>
        /// Any mailbox type other than the user mailbox type forces the proxy address question. The
        /// single answer is then applied to every recipient.
        /// </summary>
        internal void CreateMailboxes(string mailboxType)
        {
            SetStatus(Resources.Processing);
            bool updateProxyAddresses = AskUpdateProxyAddresses(mailboxType != Resources.UserMailboxType);
            foreach (RecipientProfile recipient in recipients)
            {
                recipient.CreateMailbox(mailboxType, updateProxyAddresses);
            }
        }

        /// <summary>
        /// Recipients flagged IsNew are skipped. Afterwards the status chain is re-run as if
        /// licenses had just loaded.
        /// </summary>
        internal void SetMailAttributes()
        {
            foreach (RecipientProfile recipient in recipients)
            {
                if (recipient.IsNew)
                    continue;
                recipient.SetMailAttributes();
            }
            Licenses_DataLoaded(this, EventArgs.Empty);
        }

        internal void Reload()
        {
            foreach (RecipientProfile recipient in recipients)
            {
                recipient.Reload();
            }
            OnPropertyChanged(Resources.RecipientProperty);
        }

        /// <summary>
        /// Counts recipients that both have an entry for the license and have it enabled. For three
        /// recipients, where one lacks the entry and one has it disabled, the result is 1.
        /// </summary>
        internal int GetRecipientCount(string license)
        {
            return (from r in recipients
                    where r.Licenses[license] != null
                    && r.Licenses[license].Enabled
                    select r).Count();
        }

        /// <summary>
        /// The monitor may raise this event from another thread, so the three notifications are
        /// posted rather than raised directly.
        /// </summary>
        private void SyncMonitor_StatusChanged(object _, EventArgs __)
        {
            synchronizationContext.Post(OnIsDirSyncEnabled, null);
            synchronizationContext.Post(OnStartSyncOnCommit, null);
            synchronizationContext.Post(OnDirSyncText, null);
        }

        /// <summary>
        /// When no message is given, the status text doubles as the message; all three notices are
        /// posted through OnPropertyChanged.
        /// </summary>
        private void SetStatus(string status, bool erroneous = false, string message = null, string detail = null)
        {
            Status = status;
            StatusMessage = message ?? status;

            Erroneous = erroneous;

            OnPropertyChanged(Resources.StatusProperty);
            OnPropertyChanged(Resources.StatusMessageProperty);
            OnPropertyChanged(Resources.ErroneousProperty);
        }

        private void SetMailboxStatus(string mailboxStatus, bool erroneous = false)
        {
            MailboxErroneous = erroneous;
            MailboxStatus = mailboxStatus;
            OnPropertyChanged(Resources.MailboxStatusProperty);
        }

        /// <summary>
        /// Evaluated only once every profile's licenses have loaded and the Enterprise edition is
        /// active. The checks run in priority order, so a recipient still being created hides UPN,
        /// sync and country problems. Example: if all recipients are synchronized but one lacks a
        /// country, the result is NoCountry with Erroneous true, and the mailbox status is left as
        /// it was. The mailbox status is re-evaluated at the end whichever branch ran.
        /// </summary>
        private void Licenses_DataLoaded(object sender, EventArgs e)
        {
            if (LicensesLoaded && Edition<Enterprise>.IsActive())
            {
                if (recipients.Any(r => r.Creating))
                {
                    SetStatus(Resources.Processing);
                    SetMailboxStatus(Resources.MailboxUnavailable, true);
                }
                else if (!UserPrincipalNamesAligned && !Synchronized)
                {
                    SetStatus(Resources.UpnNotAligned, true, Resources.UpnNotAlignedMessage);
                    SetMailboxStatus(Resources.MailboxUnavailable, true);
                }
                else if (!Synchronized)
                {
                    SetStatus(Resources.NotSynchronized, true, Resources.NotSynchronizedMessage);
                    SetMailboxStatus(Resources.MailboxNotSynchronized, true);
                    OnPropertyChanged(Resources.SynchronizedProperty);
                }
                else if (!HasCountry)
                {
                    SetStatus(Resources.NoCountry, true, Resources.NoCountryMessage);
                }
                else
                {
                    SetStatus(string.Empty);
                    OnPropertyChanged(Resources.CanCreateProperty);
                }
            }
            Mailbox_DataLoaded(sender, e);
        }

        /// <summary>
        /// Does nothing until all profiles are synchronized and every mailbox has loaded. Then the
        /// first profile decides the result. A public folder clears the text, an Exchange license
        /// shows a cloud mailbox, and a remote recipient type keeps Loading. Anything else is
        /// marked unavailable with an error.
        /// </summary>
        private void Mailbox_DataLoaded(object _, EventArgs __)
        {
            if (Synchronized && recipients.All(r => r.Mailbox.IsLoaded))
            {
                MailboxErroneous = false;
                if (Mailbox.IsPublicFolder)
                {
                    SetMailboxStatus(string.Empty);
                }
                else if (Licenses.HasExchange)
                {
                    SetMailboxStatus(Resources.CloudMailbox);
                }
                else if (Mailbox.RecipientTypeDetails == Resources.RemoteUserMailbox || Mailbox.RecipientTypeDetails == Resources.RemoteSharedMailbox || Mailbox.RecipientTypeDetails == Resources.RemoteRoomMailbox)
                {
                    SetMailboxStatus(Resources.Loading);
                }
                else
                {
                    SetMailboxStatus(Resources.MailboxUnavailable, true);
                }
            }
        }

        private void Mailbox_DataLoading(object _, EventArgs __)
        {
            SetMailboxStatus(Resources.Loading);
        }

        private void GraphToken_Changed(object _, PropertyChangedEventArgs __)
        {
            SetStatus(Resources.Loading);
        }

        /// <summary>
        /// Returns the first recipient's value when every recipient agrees, otherwise null. For
        /// example, languages "en" and "de" give null, which PreferredLanguage turns into an empty
        /// string.
        /// </summary>
        private string GetValue(Func<RecipientProfile, string> get)
        {
            string value = get.Invoke(recipients.First());
            return recipients.Count == 1 || recipients.All(r => get.Invoke(r) == value) ? value : null;
        }

        private string[] GetValues(Func<RecipientProfile, string[]> get)
        {
            string[] values = get.Invoke(recipients.First());
            // Arrays are compared element by element with SequenceEqual, not by reference.
            return recipients.Count == 1 || recipients.All(r => get(r).SequenceEqual(values)) ? values : null;
        }

        /// <summary>
        /// Applies the setter to every recipient, so one edit on a multi-selection overwrites each
        /// recipient's own value.
        /// </summary>
        private void SetValues(Action<RecipientProfile> set)
        {
            foreach (RecipientProfile recipient in recipients)
            {
                set.Invoke(recipient);
            }
        }


        internal void NotifyDataChanged()
        {
            synchronizationContext.Post(OnDataChanged, null);
        }

        /// <summary>
        /// The explicit accessors store handlers in private backing events, which lets the class
        /// raise them from posted delegates.
        /// </summary>
        private event PropertyChangedEventHandler propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                propertyChanged += value;
            }
            remove
            {
                propertyChanged -= value;
            }
        }

        private event EventHandler dataChanged;
        public event EventHandler DataChanged
        {
            add
            {
                dataChanged += value;
            }
            remove
            {
                dataChanged -= value;
            }
        }

        internal bool LicensesLoaded => recipients.All(r => r.Licenses.IsLoaded);

        /// <summary>
        /// Find out whether all profiles in the set have been synchronized.
        /// </summary>
        public bool Synchronized => recipients.All(r => r.IsSynchronized);

        internal bool UserPrincipalNamesAligned => recipients.All(r => r.userPrincipalNameAligned);

        /// <summary>
        /// True only when the Enterprise edition is active, all licenses are loaded, at least one
        /// recipient is unsynchronized, none is read-only, and all user principal names are
        /// aligned.
        /// </summary>
        public bool CanCreate
        {
            get
            {
                return Edition<Enterprise>.IsActive()
                    && LicensesLoaded
                    && recipients.Any(r => !r.IsSynchronized)
                    && recipients.All(r => !r.IsReadOnly)
                    && UserPrincipalNamesAligned;
            }
        }

        public bool HasCountry => recipients.All(r => r.HasCountry);

        public bool Erroneous
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current status information of the profile instance.
        /// </summary>
        public string Status
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current status message of the profile instance.
        /// </summary>
        public string StatusMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current mailbox status information of the profile instance.
        /// </summary>
        public string MailboxStatus
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets whether the current mailbox status is an error.
        /// </summary>
        public bool MailboxErroneous
        {
            get;
            private set;
        }

        public string PreferredLanguage
        {
            get
            {
                return GetValue(r => r.PreferredLanguage) ?? string.Empty;
            }
            set
            {
                SetValues(r => r.PreferredLanguage = value);
            }
        }

        internal LicenseCollection Licenses
        {
            get;
            private set;
        }

        internal string[] ExtensionAttributes
        {
            get
            {
                // When recipients differ, fifteen null entries are returned instead of any one
                // recipient's values.
                return GetValues(r => r.ExtensionAttributes) ?? new string[15];
            }
            set
            {
                SetValues(r => r.ExtensionAttributes = value);
            }
        }

        internal bool HasExchange => recipients.All(r => r.Licenses.HasExchange);

        public bool HideFromAddressLists
        {
            get
            {
                var hideFromAddressLists = recipients.First().HideFromAddressLists;
                // A mixed selection reports false, so false can mean either not hidden or not
                // uniform.
                return recipients.Count == 1 || recipients.All(r => r.HideFromAddressLists == hideFromAddressLists) ? hideFromAddressLists : false;
            }
            set
            {
                SetValues(r => r.HideFromAddressLists = value);
            }
        }

        internal ExchangeMailbox Mailbox
        {
            get;
            private set;
        }

        /// <summary>
        /// The permission lists read and write only the first recipient's mailbox, even when
        /// several recipients are selected.
        /// </summary>
        internal CalendarAce[] FullAccessPermissions
        {
            get
            {
                return recipients[0].Mailbox.FullAccessPermissions;
            }
            set
            {
                recipients[0].Mailbox.FullAccessPermissions = value;
            }
        }

        internal CalendarAce[] SendAsPermissions
        {
            get
            {
                return recipients[0].Mailbox.SendAsPermissions;
            }
            set
            {
                recipients[0].Mailbox.SendAsPermissions = value;
            }
        }

        internal CalendarAce[] SendOnBehalfPermissions
        {
            get
            {
                return recipients[0].Mailbox.SendOnBehalfPermissions;
            }
            set
            {
                recipients[0].Mailbox.SendOnBehalfPermissions = value;
            }
        }

        internal CalendarAce[] CalendarPermissions
        {
            get
            {
                return recipients[0].Mailbox.CalendarPermissions;
            }
            set
            {
                recipients[0].Mailbox.CalendarPermissions = value;
            }
        }

        internal CalendarAce[] ContactsPermissions
        {
            get
            {
                return recipients[0].Mailbox.ContactsPermissions;
            }
            set
            {
                recipients[0].Mailbox.ContactsPermissions = value;
            }
        }

        internal string MailboxDump
        {
            get
            {
                return Mailbox.Dump();
            }
        }

        public bool CanMailEnable
        {
            get
            {
                return recipients.Any(r => r.CanMailEnable);
            }
        }

        public bool IsRoomMailbox
        {
            get
            {
                return recipients.All(r => r.IsRoomMailbox);
            }
        }

        public bool ExchangeEnabled
        {
            get
            {
                return recipients.Any(r => r.ExchangeEnabled);
            }
        }

        public bool IsDirSyncEnabled => AadSyncMonitor.Default.Ready;

        /// <summary>
        /// Reads false whenever directory sync isn't ready, and writes are ignored in that state. A
        /// successful write raises the property notice and posts a DataChanged event.
        /// </summary>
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
                    propertyChanged?.Invoke(this, new PropertyChangedEventArgs(Resources.StartSyncOnCommitProperty));
                    synchronizationContext.Post(OnAADMainSyncCommit, null);
                }
            }
        }

        /// <summary>
        /// Shows the syncing text only while IsSyncRunning is true.
        /// </summary>
        public string DirSyncText => AadSyncMonitor.Default.IsSyncRunning == true ? Resources.MicrosoftSyncing : Resources.MicrosoftSynchronize;

        public RecipientProfile this[int index] => recipients[index];

        internal int Count => recipients.Count;

        internal bool HasUserProperties => recipients.All(r => DirectoryHelper.IsUser(r.DirectoryObject));

        internal bool AnyUserProperties => recipients.Any(r => DirectoryHelper.IsUser(r.DirectoryObject));

        /// <summary>
        /// Captured when the instance is created. Every Post call relies on it being non-null, so
        /// the collection has to be built on a thread that has a synchronization context.
        /// </summary>
        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;
        private readonly ReadOnlyCollection<RecipientProfile> recipients;
        private bool startSyncOnCommit = false;


        private bool AskUpdateProxyAddresses(bool force = false)
        {
            // The prompt is also forced when any recipient has an Exchange plan enabled locally
            // but not yet on the server.
            force = force || recipients.Any(r => r.Licenses.Any(license => license.Any(plan => plan.Enabled && !plan.EnabledOnServer && plan.IsExchange)));

            bool updateProxyAddresses;

            if (force)
            {
                // A missing setting falls back to Ask. The value is lower-cased before it is
                // compared with the always and never values.
                string autoUpdateProxyAddresses = (Settings.Default.AutoUpdateProxyAddresses ?? Resources.Ask).ToLower();

                if (autoUpdateProxyAddresses != Resources.AlwaysValue && autoUpdateProxyAddresses != Resources.NeverValue)
                {
                    // Neither always nor never is set, so the user is asked. If the remember
                    // option is checked, the answer is saved for later calls.
                    using (ConfirmPrompt changedUsersDialog = new ConfirmPrompt())
                    {
                        updateProxyAddresses = changedUsersDialog.ShowDialog() == DialogResult.Yes;
                        if (changedUsersDialog.IsOptionChecked())
                        {
                            Settings.Default.AutoUpdateProxyAddresses = updateProxyAddresses ? Resources.Always : Resources.Never;
                            Settings.Default.Save();
                        }
                    }
                }
                else
                {
                    updateProxyAddresses = autoUpdateProxyAddresses == Resources.AlwaysValue;
                }
            }
            else
            {
                updateProxyAddresses = false;
            }

            return updateProxyAddresses;
        }



        /// <summary>
        /// The proxy question is asked once, before any commit. Every recipient except the first
        /// commits in parallel, each given the first recipient. The first recipient commits only
        /// after all of those finish.
        /// </summary>
        internal async Task CommitChanges(bool finalSync = false)
        {
            bool updateProxyAddresses = AskUpdateProxyAddresses();
            RecipientProfile firstRecipient = recipients[0];
            if (recipients.Count > 1)
            {
                List<Task> commitTasks = new List<Task>();
                for (int i = 1; i < recipients.Count; i++)
                {
                    commitTasks.Add(recipients[i].CommitChanges(firstRecipient, updateProxyAddresses));
                }
                await Task.WhenAll(commitTasks);
            }

            await firstRecipient.CommitChanges(updateProxyAddresses);

            // A pending sync request runs once and is then cleared. finalSync chooses FinalSync
            // instead of a regular StartAADCSync.
            if (startSyncOnCommit && AadSyncMonitor.Default.Ready)
            {
                startSyncOnCommit = false;
                if (finalSync)
                {
                    AadSyncMonitor.Default.FinalSync();
                }
                else
                {
                    AadSyncMonitor.Default.StartAADCSync();
                }
            }

            // Re-runs the status chain so the view reflects the committed state.
            Licenses_DataLoaded(this, EventArgs.Empty);
        }

        internal void SetPhoto(Stream data)
        {
            // Streams shorter than 102400 bytes are accepted. For example, 100000 bytes updates
            // the first recipient's photo, while 102400 sets PhotoTooLarge as an error. Only the
            // first recipient gets the photo, and nothing is written if its Photo is null.
            if (data.Length < 102400)
            {
                recipients[0].Photo?.Update(data);
                SetStatus(string.Empty);
            }
            else
            {
                SetStatus(Resources.PhotoTooLarge, true);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            synchronizationContext.Post(delegate
            {
                propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }, null);
        }

        /// <summary>
        /// Detaches from the shared Settings and sync monitor instances, whose events would
        /// otherwise keep this object reachable, then disposes each profile.
        /// </summary>
        internal void Release()
        {
            Settings.Default.TokenChanged -= GraphToken_Changed;
            AadSyncMonitor.Default.StatusChanged -= SyncMonitor_StatusChanged;
            foreach (RecipientProfile recipient in recipients)
            {
                recipient.Dispose();
            }
        }

        private void OnDataChanged(object _)
        {
            dataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Receives changes from the first profile only. DataChanged is posted with the profile as
        /// sender when it reports changes. The original event args are re-raised with this
        /// collection as sender, and a new profile also triggers an IsDirSyncEnabled notice.
        /// </summary>
        private void Recipients_PropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RecipientProfile firstRecipient = recipients.First();
            if (firstRecipient.HasChanged)
            {
                synchronizationContext.Post(delegate
                {
                    dataChanged?.Invoke(sender, EventArgs.Empty);
                }, null);
            }
            synchronizationContext.Post(delegate
            {
                propertyChanged?.Invoke(this, propertyChangedEventArgs);
            }, null);
            if (firstRecipient.IsNew)
            {
                synchronizationContext.Post(delegate
                {
                    propertyChanged?.Invoke(this, new PropertyChangedEventArgs(Resources.IsDirSyncEnabledProperty));
                }, null);
            }
        }

        private void OnIsDirSyncEnabled(object _)
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(Resources.IsDirSyncEnabledProperty));
        }

        private void OnStartSyncOnCommit(object _)
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(Resources.StartSyncOnCommitProperty));
        }

        private void OnDirSyncText(object _)
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(Resources.DirSyncTextProperty));
        }

        /// <summary>
        /// Posted from the StartSyncOnCommit setter; raises DataChanged with a fresh object as
        /// sender rather than this collection.
        /// </summary>
        private void OnAADMainSyncCommit(object _)
        {
            dataChanged?.Invoke(new object(), EventArgs.Empty);
        }
    }
}
