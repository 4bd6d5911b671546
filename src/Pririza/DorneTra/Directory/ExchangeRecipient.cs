/*
 * Extends a directory recipient with its cloud state: the Graph user, the Exchange mailbox, the
 * licences and an optional photo. Construction wires the events of these sub-objects and calls
 * RefreshData. RefreshData looks up the cloud user synchronously and then starts two background
 * tasks: one loads the photo and licences through getMailbox, the other reads the recipient type
 * and loads the mailbox. Once licences include Exchange but no mailbox is enabled, a polling task
 * waits for the mailbox to appear. Mailbox creation registers itself in a static dictionary, so
 * any instance with the same userPrincipalName waits for it before reading data. Property
 * notifications are posted to the captured SynchronizationContext, and Dispose sets a flag that
 * every polling loop checks.
 */
using Pririza.DorneTra.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Linq;
using System.Management.Automation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorneTraSnapIn;
using DorneTra.Mailbox;
using DorneTra.MicrosoftGraph;
using Licensing;
using License = Pririza.DorneTra.Licensing.License;
using 틳;

namespace Pririza.DorneTra.Directory
{
    /// <summary>
    /// Each instance subscribes to Settings.Default.TokenChanged and starts background tasks, so
    /// Dispose must be called to unsubscribe and to wait for those tasks.
    /// </summary>
    public class ExchangeRecipient : MailEnabledRecipient, IDisposable
    {
        #region class properties

        /// <summary>
        /// Captured at construction; OnPropertyChanged posts through it, so handlers run on that
        /// context's thread even when a change comes from a Task.Run task.
        /// </summary>
        private SynchronizationContext synchronizationContext;

        internal bool mailboxExists
        {
            get { return _mailboxExists; }
            private set { _mailboxExists = value; }
        }
        /// <summary>
        /// Set by getMailbox to whether a Graph cloud user was found (cloudUser != null), not to
        /// whether Exchange reports an enabled mailbox.
        /// </summary>
        private bool _mailboxExists;

        internal string usageLocation
        {
            get { return _usageLocation; }
            private set { _usageLocation = value; }
        }
        /// <summary>
        /// Read from the cloud user's usage location member, and null when there is no cloud user;
        /// CommitChanges then falls back to the directory's "c" attribute when saving licences.
        /// </summary>
        private string _usageLocation;

        internal bool hasExtensionAttribute
        {
            // Needs a cloud user plus either value; for example, mailboxExists true, usageLocation
            // null and extensionAttribute15 set gives true, while mailboxExists false always gives
            // false.
            get { return mailboxExists && (usageLocation != null || extensionAttribute15 != null); }
        }

        /// <summary>
        /// Indicates whether a mailbox exists in Exchange but its mail attributes are missing in the directory
        /// </summary>
        internal bool mailAttributesMissing
        {
            get { return _mailAttributesMissing; }
            private set { _mailAttributesMissing = value; }
        }
        /// <summary>
        /// Set to true by CreateMailbox, getMailbox and loadRecipient when targetAddress is empty
        /// or Alias is null; cleared by SetMailAttributes, by resource or shared creation, by
        /// CommitChanges when licences include Exchange, and by loadMailboxWhenProvisioned.
        /// </summary>
        private bool _mailAttributesMissing;

        internal string userWorkingHours
        {
            get { return _userWorkingHours; }
            private set { _userWorkingHours = value; }
        }
        private string _userWorkingHours;

        internal bool isRoomMailbox
        {
            get { return _isRoomMailbox; }
            private set { _isRoomMailbox = value; }
        }
        /// <summary>
        /// Only loadRecipient assigns this, and only to true, when recipient type details equal the
        /// room mailbox value.
        /// </summary>
        private bool _isRoomMailbox;

        /// <summary>
        /// Indicates whether mailbox exists for user or contact
        /// </summary>
        public bool ExchangeEnabled
        {
            get { return _exchangeEnabled; }
            private set { _exchangeEnabled = value; }
        }
        /// <summary>
        /// Set to true by loadRecipient for any recipient that is not a plain user, by resource or
        /// shared creation, by SetMailAttributes and by loadMailboxWhenProvisioned; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _exchangeEnabled = false;

        public string Type
        {
            get { return _type; }
            private set { _type = value; }
        }
        /// <summary>
        /// Stays null unless SetMailAttributes runs or loadRecipient finds a mail user; both set it
        /// to MailObject.mailUserType.
        /// </summary>
        private string _type;

        /// <summary>
        /// Provides access to thumbnail photo properties and methods
        /// </summary>
        public RecipientPhoto Photo
        {
            get { return _photo; }
            private set { _photo = value; }
        }
        private RecipientPhoto _photo;

        public string ObjectId
        {
            get { return _objectId; }
            private set { _objectId = value; }
        }
        /// <summary>
        /// Assigned only by getMailbox, which leaves it null when called without exchangeData or
        /// when cloudUser is null; the mailbox lookups in CommitChanges and
        /// loadMailboxWhenProvisioned use it.
        /// </summary>
        private string _objectId;

        /// <summary>
        /// Provides access to the user's licences and their service plans
        /// </summary>
        internal LicenseCollection licenses
        {
            get { return _licenses; }
            private set { _licenses = value; }
        }
        private LicenseCollection _licenses;

        /// <summary>
        /// Provides access to the user's Exchange Online mailbox
        /// </summary>
        internal ExchangeMailbox exchangeMailbox
        {
            get { return _exchangeMailbox; }
            private set { _exchangeMailbox = value; }
        }
        private ExchangeMailbox _exchangeMailbox;

        /// <summary>
        /// Stores the user's Microsoft Graph object
        /// </summary>
        internal PSObject cloudUser
        {
            get { return _cloudUser; }
            private set { _cloudUser = value; }
        }
        /// <summary>
        /// Replaced on every RefreshData, cleared at the start of CreateMailbox and reassigned once
        /// creation has produced a cloud object.
        /// </summary>
        private PSObject _cloudUser;

        /// <summary>
        /// Indicates whether the mailbox is being created
        /// </summary>
        public bool Creating
        {
            // The dictionary is static, so this is true for every instance sharing the
            // userPrincipalName from registration in CreateMailbox until the entry is removed.
            get { return UserPrincipalName != null && creationRequests.Keys.Contains(UserPrincipalName); }
        }

        /// <summary>
        /// Indicates whether the archive needs to be created
        /// </summary>
        public bool? ConfigureArchive
        {
            get { return _configureArchive; }
            set { _configureArchive = value; }
        }
        /// <summary>
        /// Null means no choice was made; CommitChanges(source, ...) copies it from the source
        /// instance even when the source value is null.
        /// </summary>
        private bool? _configureArchive;

        /// <summary>
        /// Indicates whether the user's userPrincipalName contains a verified domain
        /// </summary>
        public bool userPrincipalNameAligned
        {
            get { return _userPrincipalNameAligned; }
            set { _userPrincipalNameAligned = value; }
        }
        /// <summary>
        /// Recomputed by getMailbox from the verified domain list on each load.
        /// </summary>
        private bool _userPrincipalNameAligned;

        // Dictionary of users for which mailbox creation is currently in progress
        private static Dictionary<string, Task> creationRequests = new Dictionary<string, Task>();

        private Dictionary<string, object> cachedRecipientTypeDetails = new Dictionary<string, object>();

        /// <summary>
        /// Each task field holds only the most recently started task of its kind; starting another
        /// overwrites it, and Dispose waits on these four.
        /// </summary>
        private Task createMailboxTask;
        private Task getExchangeData;
        private Task loadRecipientTask;
        private Task waitForMailboxTask;
        /// <summary>
        /// Set by Dispose before it waits; the creation wait loops and pauseWhileExchangePending
        /// read it to stop early.
        /// </summary>
        private bool disposed;

        #endregion

        #region constructors

        /// <summary>
        /// UserPrincipalName comes from the base entry and is passed to each sub-object, and the
        /// handlers are attached before RefreshData so that loads started there raise events that
        /// are handled.
        /// </summary>
        internal ExchangeRecipient(DirectoryEntry entry, SynchronizationContext synchronizationContext, bool hasPhotoModule, bool pro) : base(entry)
        {
            this.synchronizationContext = synchronizationContext;

            if (hasPhotoModule)
                Photo = new RecipientPhoto(UserPrincipalName, synchronizationContext);

            licenses = new LicenseCollection(UserPrincipalName, synchronizationContext);

            exchangeMailbox = new ExchangeMailbox(UserPrincipalName, synchronizationContext, pro);
            // Both sources share one handler, whose check needs both loaded, so whichever finishes
            // second can trigger waitForMailbox.
            exchangeMailbox.DataLoaded += OnMailboxOrLicensesLoaded;
            licenses.DataLoaded += OnMailboxOrLicensesLoaded;

            if (Photo != null)
                Photo.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);

            exchangeMailbox.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
            licenses.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);

            // RefreshData blocks on the Graph lookup, so the constructor does not return until
            // that lookup completes.
            RefreshData();

            // Detects whether token has been refreshed
            Settings.Default.TokenChanged += GraphToken_Changed;
        }

        private void OnMailboxOrLicensesLoaded(object sender, EventArgs e)
        {
            // For example, licences loaded with an Exchange plan and a loaded mailbox that is not
            // enabled starts polling; if either part is still loading, nothing happens yet.
            if (licenses.IsLoaded && exchangeMailbox.IsLoaded && licenses.HasExchange && !exchangeMailbox.Enabled)
                waitForMailbox();
        }

        #endregion

        internal void RefreshData()
        {
            // Assigned synchronously before the tasks start because both of them read cloudUser as
            // soon as they run.
            cloudUser = Online.FindCloudUser(UserPrincipalName, objectGUID).Result;

            // Both loads run concurrently; loadRecipient repeats the missing-attributes check that
            // getMailbox makes, so the flag can be set by whichever finishes with the data it
            // needs.
            getExchangeData = Task.Run(() => loadExchangeData());
            loadRecipientTask = Task.Run(() => loadRecipient());
        }

        private void GraphToken_Changed(object sender, PropertyChangedEventArgs e)
        {
            // Reloads everything with the new token; the new tasks replace the fields, so Dispose
            // waits only on the latest pair.
            RefreshData();
        }

        /// <summary>
        /// Creates a mailbox of the given type for the user
        /// </summary>
        internal void CreateMailbox(string mailboxType, bool updateProxyAddresses)
        {
            // Cleared so the polling loop in the resource branch waits for the new cloud object;
            // that loop runs only while cloudUser is null.
            cloudUser = null;

            createMailboxTask = Task.Run(async () =>
            {
                try
                {
                    try
                    {
                        // No creation when a cloud user is already known or Graph now returns one;
                        // the finally block still runs on these returns.
                        if (mailboxExists)
                            return;

                        if (Online.FindCloudUser(UserPrincipalName, objectGUID).Result != null)
                            return;

                        lock (creationRequests)
                        {
                            // Registering the task lets getMailbox on any instance with this
                            // userPrincipalName await creation before reading data.
                            creationRequests.Add(UserPrincipalName, createMailboxTask);
                        }

                        // The immutable ID is the Base64 form of the objectGUID bytes; a 16-byte
                        // GUID gives a 24-character string.
                        string immutableId = Convert.ToBase64String(objectGUID);

                        if (mailboxType == MailObject.user)
                        {
                            // User branch: the mailbox is created through Online, and the
                            // directory mail attributes are flagged as missing when targetAddress
                            // or Alias is absent.
                            PSObject result = await Online.NewMailbox(UserPrincipalName, FullName, immutableId, extensionAttribute15);

                            if (string.IsNullOrEmpty(targetAddress) || Alias == null)
                            {
                                mailAttributesMissing = true;
                                OnPropertyChanged(Property.mailAttributesMissing);
                            }

                            lock (creationRequests)
                            {
                                // Removed before getMailbox is called, because getMailbox awaits
                                // any registered creation task and would otherwise wait on the
                                // task it is running inside.
                                creationRequests.Remove(UserPrincipalName);
                            }

                            // The identity member of the creation result drives the Graph lookup;
                            // a null result or member yields a null identity.
                            cloudUser = Online.GetCloudUser(result?.Members[Organization._identity]?.Value.ToString()).Result;
                            getMailbox(cloudUser);
                        }
                        else if (mailboxType == MailObject.room || mailboxType == MailObject.equipment || mailboxType == MailObject.shared)
                        {
                            // Resource and shared mailboxes are not flagged, because
                            // SetMailEnabled and CommitChanges below write their directory
                            // attributes.
                            mailAttributesMissing = false;
                            OnPropertyChanged(Property.mailAttributesMissing);

                            // Order matters: create the mailbox, refresh local mailbox state from
                            // the result, set the directory attributes using that state, then
                            // commit everything.
                            PSObject result = await Recipients.NewMailbox(FullName, immutableId, UserPrincipalName, mailboxType);
                            await exchangeMailbox.Refresh(result);
                            await SetMailEnabled(true, updateProxyAddresses);
                            await CommitChanges(updateProxyAddresses);

                            lock (creationRequests)
                            {
                                creationRequests.Remove(UserPrincipalName);
                            }

                            ExchangeEnabled = true;
                            OnPropertyChanged(Property.Exchange);

                            // Wait until the new mailbox is visible in Exchange Online
                            while (result != null && cloudUser == null && !disposed)
                            {
                                // Polls every 500 ms by external directory object ID until the
                                // object appears or the instance is disposed; a null result skips
                                // the loop.
                                cloudUser = Online.GetCloudUser(result.Members[Organization._externalDirectoryObjectId].Value.ToString()).Result;
                                await Task.Delay(500);
                            }

                            getMailbox(cloudUser);

                            // Twenty 500 ms delays, about 10 seconds, before the photo is
                            // initialised and the mailbox is reloaded, checking disposed at each
                            // step.
                            for (int i = 0; i < 20; i++)
                            {
                                if (disposed)
                                    return;

                                await Task.Delay(500);
                            }

                            if (Photo != null)
                                Photo.InitializePhoto(ObjectId);

                            // Reset before Load so the state is rebuilt from the creation result
                            // rather than merged into the old state.
                            exchangeMailbox.Reset();
                            await ((ExchangeObject)exchangeMailbox).Load(result);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the message is logged and nothing is rethrown, so the task
                        // completes normally after a failure.
                        global::틳.ErrorReporter.LogMessage(ex.Message);
                    }
                }
                finally
                {
                    // Removes the registration on early returns and after exceptions, so Creating
                    // does not stay true.
                    if (UserPrincipalName != null && creationRequests.Keys.Contains(UserPrincipalName))
                    {
                        lock (creationRequests)
                        {
                            creationRequests.Remove(UserPrincipalName);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Fills Exchange-specific properties if the user or contact has a mailbox
        /// </summary>
        private async Task<bool> getMailbox(PSObject exchangeData = null)
        {
            try
            {
                // If this verification or the tenant lookup throws, the catch below reports it and
                // the method returns false before any state is set.
                License.Verify(Organization.GetTenant().Result, true);

                // Wait for creation requests to be completed before returning any data
                if (UserPrincipalName != null && creationRequests.TryGetValue(UserPrincipalName, out Task creation))
                    await creation;

                // From here on, state reflects a finished creation, because any registered
                // creation task has been awaited above.
                mailboxExists = cloudUser != null;

                userPrincipalNameAligned = UserPrincipalName != null && UserPrincipalName.Split('@').Length == 2 ? Organization.GetVerifiedDomainNames().Result.Any(isUserPrincipalNameDomain) : false;

                usageLocation = (string)cloudUser?.Members[Organization._usageLocation]?.Value;
                // A null exchangeData argument leaves ObjectId null even when cloudUser is set.
                ObjectId = exchangeData == null ? null : cloudUser?.Members[Organization._objectId].Value.ToString();

                // With no cloud user both lists are null, and licences are loaded with nulls.
                IList<object> assignedLicenses = (IList<object>)cloudUser?.Members["assignedLicenses"].Value;
                IList<object> licenseAssignmentStates = (IList<object>)cloudUser?.Members["licenseAssignmentStates"].Value;
                await licenses.LoadAsync(assignedLicenses, licenseAssignmentStates, ObjectId);

                // Only sets the flag, never clears it: a cloud user exists and the mailbox is
                // loaded but not enabled, yet targetAddress or Alias is missing in the directory.
                if (mailboxExists && exchangeMailbox.IsLoaded && !exchangeMailbox.Enabled)
                {
                    if (String.IsNullOrEmpty(targetAddress) || Alias == null)
                    {
                        mailAttributesMissing = true;
                        OnPropertyChanged(Property.mailAttributesMissing);
                    }
                }

                return mailboxExists;
            }
            catch (Exception ex)
            {
                global::틳.ErrorReporter.Report(ex, false);
            }

            return false;
        }

        /// <summary>
        /// Writes the mail attributes of an existing mailbox to the directory
        /// </summary>
        internal void SetMailAttributes()
        {
            // Does nothing unless the missing flag is set.
            if (mailAttributesMissing)
            {
                Alias = Alias ?? GetAlias();

                // Uses mail when present; for example, mail null falls back to the
                // userPrincipalName.
                if (string.IsNullOrEmpty(targetAddress))
                    targetAddress = mail != null ? mail : UserPrincipalName;

                ProxyAddressCollection addresses = proxyAddresses;

                if (mail == null)
                {
                    // Adds the userPrincipalName as an SMTP address only when no address matches
                    // it, and makes it primary only when the collection is empty.
                    if (addresses.FirstOrDefault(isUserPrincipalNameAddress) == null)
                        addresses.Add(new MailObjectAddress() { Email = UserPrincipalName, Type = MailObjectAddress.addressTypeSMTP, IsPrimary = addresses.Count == 0 });
                }
                else if (mail != null && addresses.FirstOrDefault(isMailAddress) == null)
                {
                    addresses.Add(new MailObjectAddress() { Email = mail, Type = MailObjectAddress.addressTypeSMTP, IsPrimary = addresses.Count == 0 });
                }

                // The edited collection is assigned back through the property setter.
                proxyAddresses = addresses;

                ExchangeEnabled = true;
                OnPropertyChanged(Property.Exchange);
                Type = MailObject.mailUserType;
                OnPropertyChanged(Property.Type);
                mailAttributesMissing = false;
                OnPropertyChanged(Property.mailAttributesMissing);
            }
        }

        /// <summary>
        /// Indicates whether any ADSI attributes are pending for being committed, including the thumbnail photo
        /// </summary>
        internal override bool HasChanged
        {
            // True if the directory entry, the photo, any licence feature or the mailbox has
            // pending changes.
            get { return base.HasChanged || Photo != null && Photo.HasChanged || licenses.Any(g => g.Any(f => f.IsChanged)) || exchangeMailbox.HasChanged; }
        }

        internal bool ADAttributesHaveChanged
        {
            // Only the directory attributes, ignoring photo, licences and mailbox.
            get { return base.HasChanged; }
        }

        public async Task CommitChanges(bool updateProxyAddresses)
        {
            try
            {
                // True when any Exchange licence feature is enabled locally but not yet on the
                // server; this turns on archive attributes and address calculation in
                // SetMailEnabled.
                bool provisionFeatures = licenses.Any(g => g.Any(f => f.Enabled && !f.EnabledOnServer && f.IsExchange));
                await SetMailEnabled(provisionFeatures, updateProxyAddresses);

                // Committed after SetMailEnabled so that the attributes it set are written.
                base.CommitDirectoryChanges();
                if (Photo != null)
                    await Photo.CommitChanges();

                // Read before the mailbox commit; when a new type is pending, the mailbox is
                // reread after the commit and the directory type attributes are rewritten and
                // committed a second time.
                bool typeChanged = exchangeMailbox.Property<string>(ExchangeMailbox.TypeKey) != null;
                await exchangeMailbox.CommitChanges();
                if (typeChanged)
                {
                    await exchangeMailbox.Refresh(await Recipients.GetMailboxByObjectId(ObjectId));
                    SetMailboxTypeInAD(false);
                    base.CommitDirectoryChanges();
                }
                await licenses.SaveAsync(usageLocation == null ? GetValue<string>("c") : null); // without a usage location in the cloud, the directory's country

                // Once Exchange licences are saved the mailbox may not exist yet, so polling
                // starts when it is not enabled.
                if (licenses.HasExchange)
                {
                    mailAttributesMissing = false;
                    OnPropertyChanged(Property.mailAttributesMissing);

                    if (!exchangeMailbox.Enabled)
                        waitForMailbox();
                }
            }
            catch (Exception ex)
            {
                // Errors are reported and shown in a message box but not rethrown, so awaiting
                // callers see normal completion.
                global::틳.ErrorReporter.Report(ex, true);
                MessageBox.Show(Language.error_committing_changes + ex.Message, Language.error_committing_changes_caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public async Task CommitChanges(ExchangeRecipient source, bool updateProxyAddresses)
        {
            // Copies only the parts that changed in the source before committing through the
            // single-argument overload.
            if (source.exchangeMailbox.HasChanged)
                exchangeMailbox.SetState(source.exchangeMailbox);

            if (source.licenses.HasChanges)
                licenses.CopyFrom(source.licenses);

            ConfigureArchive = source.ConfigureArchive;

            await CommitChanges(updateProxyAddresses);
        }

        private void setArchiveAttributes()
        {
            // Copies archive GUID and name only when the mailbox has an archive and no archive
            // provisioning or deprovisioning is pending, and clears the disabled archive GUID.
            if (exchangeMailbox.ArchiveEnabled && !provisionArchive && !deprovisionArchive)
            {
                msExchArchiveGUID = exchangeMailbox.ArchiveGuid.ToByteArray();
                msExchDisabledArchiveGUID = null;
                msExchArchiveName = exchangeMailbox.ArchiveName;
            }
        }

        internal void waitForMailbox()
        {
            // Replaces any earlier polling task reference; Dispose waits only on the latest one.
            waitForMailboxTask = Task.Run(() => loadMailboxWhenProvisioned());
        }

        /// <summary>
        /// Waits about half a second, aborting if the form has been closed or no Exchange data is pending
        /// </summary>
        private async Task<bool> pauseWhileExchangePending()
        {
            // Ten 50 ms steps make about 500 ms; the abort check runs after each step, so an abort
            // is noticed within one step.
            for (int i = 1; i <= 10; i++)
            {
                // You'll receive a NetworkStream error if using values lower than 50 ms.
                await Task.Delay(50);

                // Abort if the form has been closed
                if (disposed || !licenses.HasExchange && !licenses.HasChanges)
                    return false;
            }

            return true;
        }

        private async Task loadMailboxWhenProvisioned()
        {
            // Each round pauses about 0.5 s and looks the mailbox up by ObjectId; a null result
            // repeats the round, and a found mailbox waits six more pauses, about 3 s, before
            // loading.
            while (pauseWhileExchangePending().Result)
            {
                try
                {
                    PSObject mailbox = await Recipients.GetMailboxByObjectId(ObjectId);
                    if (mailbox == null)
                        continue;

                    for (int i = 1; i <= 6; i++)
                    {
                        if (!pauseWhileExchangePending().Result)
                            return;
                    }

                    // The flag is cleared before the load, and both notifications are raised after
                    // it.
                    mailAttributesMissing = false;
                    await ((ExchangeObject)exchangeMailbox).Load(mailbox);

                    ExchangeEnabled = true;
                    OnPropertyChanged(Property.Exchange);
                    OnPropertyChanged(Property.mailAttributesMissing);
                    return;
                }
                catch (Exception ex)
                {
                    // Any exception ends the polling after it is reported.
                    global::틳.ErrorReporter.Report(ex, false);
                    return;
                }
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ensure to strictly call OnPropertyChanged on UI thread
            synchronizationContext.Post(
                new SendOrPostCallback(o =>
                {
                    base.OnPropertyChanged(sender, e);
                }),
                null);
        }

        private async Task loadExchangeData()
        {
            // With no cloud user the photo is initialised with a null object ID.
            if (Photo != null)
                Photo.InitializePhoto(cloudUser?.Members[Organization._objectId]?.Value.ToString());

            // Passes cloudUser as exchangeData, so ObjectId is set exactly when a cloud user
            // exists.
            await getMailbox(cloudUser);
        }

        private async Task loadRecipient()
        {
            PSObject recipient = await Recipients.GetRecipient(cloudUser?.Members[Organization._objectId].Value.ToString());
            PSObject mailbox = null;

            // Any recipient type other than plain user counts as Exchange-enabled; user mailboxes
            // are then fetched by Exchange GUID and mail users only get Type set.
            if (recipient != null && (string)recipient.Members[Organization._recipientType].Value != MailObject.user)
            {
                ExchangeEnabled = true;
                OnPropertyChanged(Property.Exchange);

                if ((string)recipient.Members[Organization._recipientType].Value == MailObject.userMailbox)
                {
                    if ((string)recipient.Members[Organization._recipientTypeDetails].Value == MailObject.roomMailbox)
                    {
                        isRoomMailbox = true;
                        OnPropertyChanged(Property.isRoomMailbox);
                    }

                    Guid exchangeGuid = (Guid)recipient.Members[Organization._exchangeGuid].Value;
                    mailbox = await Recipients.GetMailbox(exchangeGuid.ToString());
                }
                else if ((string)recipient.Members[Organization._recipientType].Value == MailObject.mailUser)
                {
                    Type = MailObject.mailUserType;
                    OnPropertyChanged(Property.Type);
                }
            }

            // Loaded even when no mailbox was found, in which case null is passed.
            await ((ExchangeObject)exchangeMailbox).Load(mailbox);

            // Same missing-attributes rule as getMailbox, applied here only when licences have
            // already loaded.
            if (licenses.IsLoaded && mailboxExists && !exchangeMailbox.Enabled)
            {
                if (string.IsNullOrEmpty(targetAddress) || Alias == null)
                {
                    mailAttributesMissing = true;
                    OnPropertyChanged(Property.mailAttributesMissing);
                }
            }
        }

        #region SMTP address checking

        private bool isUserPrincipalNameDomain(string domainName)
        {
            return domainName.ToLower() == UserPrincipalName?.Split('@')[1].ToLower();
        }

        private bool isUserPrincipalNameAddress(MailObjectAddress address)
        {
            // Matches only SMTP addresses equal to the userPrincipalName, ignoring case.
            return address.Type == MailObjectAddress.addressTypeSMTP && address.Email.ToLower() == UserPrincipalName.ToLower();
        }

        private bool isMailAddress(MailObjectAddress address)
        {
            // Matches only SMTP addresses equal to mail, ignoring case.
            return address.Type == MailObjectAddress.addressTypeSMTP && address.Email.ToLower() == mail.ToLower();
        }

        #endregion

        public void SetMailboxTypeInAD(bool mailboxCreated)
        {
            // mailboxCreated forces the user mailbox values; otherwise the current type picks one
            // of four fixed sets, and an unmatched type leaves the attributes unchanged.
            if (mailboxCreated || exchangeMailbox.RecipientTypeDetails == MailObject.userMailbox)
            {
                msExchRecipientDisplayType = -2147483642;
                msExchRecipientTypeDetails = 2147483648;
                // provisionArchive wins over deprovisionArchive; for example, a room mailbox with
                // provisionArchive set gets 38, and one with neither flag gets 36.
                msExchRemoteRecipientType = (provisionArchive ? 6 : deprovisionArchive ? 20 : 4);
            }
            else if (exchangeMailbox.RecipientTypeDetails == MailObject.roomMailbox)
            {
                msExchRecipientDisplayType = -2147481850;
                msExchRecipientTypeDetails = 8589934592;
                msExchRemoteRecipientType = (provisionArchive ? 38 : deprovisionArchive ? 52 : 36);
            }
            else if (exchangeMailbox.RecipientTypeDetails == MailObject.equipmentMailbox)
            {
                msExchRecipientDisplayType = -2147481594;
                msExchRecipientTypeDetails = 17179869184;
                msExchRemoteRecipientType = (provisionArchive ? 70 : deprovisionArchive ? 84 : 68);
            }
            else if (exchangeMailbox.RecipientTypeDetails == MailObject.sharedMailbox)
            {
                msExchRecipientDisplayType = -2147483642;
                msExchRecipientTypeDetails = 34359738368;
                msExchRemoteRecipientType = (provisionArchive ? 102 : deprovisionArchive ? 116 : 100);
            }
        }

        #region Threaded operations

        /// <summary>
        /// Calculates e-mail addresses for the user's alias in the verified domains
        /// </summary>
        internal static async Task<Tuple<ProxyAddressCollection, string>> GetEmailAddresses(ProxyAddressCollection addresses, bool allDomains, ExchangeRecipient user)
        {
            List<string> domainNames = Organization.GetVerifiedDomainNames().Result;

            // result refers to the collection passed in, so additions change the caller's
            // collection as well.
            ProxyAddressCollection result = addresses;
            string primary = null;

            string alias = string.IsNullOrEmpty(user.Alias) ? user.GetAlias() : user.Alias;

            if (domainNames?.Count > 0)
            {
                // Joins alias, MailObject._SMTP and each verified domain, lowercased.
                var aliasAddresses = domainNames.Select(t => (alias + MailObject._SMTP + t).ToLower()).ToArray();
                for (int i = 0; i < aliasAddresses.Length; i++)
                {
                    string aliasAddress = aliasAddresses[i];

                    // Unless allDomains is set, keeps only addresses ending in
                    // MailObject._onMicrosoft or equal to the userPrincipalName.
                    if (!(allDomains || aliasAddress.EndsWith(MailObject._onMicrosoft) || aliasAddress == user.UserPrincipalName.ToLower()))
                        continue;

                    // Adds only missing SMTP addresses, and marks the userPrincipalName address
                    // primary only when no primary SMTP address exists yet.
                    if (result.FirstOrDefault(t => t.Email.ToLower() == aliasAddress && t.Type == MailObjectAddress.addressTypeSMTP) == null)
                        result.Add(new MailObjectAddress() { Email = aliasAddress, Type = MailObjectAddress.addressTypeSMTP, IsPrimary = (aliasAddress == user.UserPrincipalName.ToLower() && result.FirstOrDefault(t => t.Type == MailObjectAddress.addressTypeSMTP && t.IsPrimary) == null) });
                }

                // The first address ending in MailObject._onMicrosoft becomes the returned string;
                // with no verified domains the collection is unchanged and the string is null.
                primary = result.FirstOrDefault(t => t.Email.ToLower().EndsWith(MailObject._onMicrosoft))?.ToString();
            }

            return Tuple.Create(result, primary);
        }

        /// <summary>
        /// Sets the directory attributes of a mailbox or clears them when no mailbox is needed
        /// </summary>
        private async Task SetMailEnabled(bool enabled = false, bool updateProxyAddresses = false)
        {
            if (enabled)
                setArchiveAttributes();

            // Clears the four attributes when no Exchange licence exists and the mailbox is either
            // not enabled or a user mailbox; for example, an enabled shared mailbox without a
            // licence continues below.
            if ((!exchangeMailbox.Enabled || exchangeMailbox.RecipientTypeDetails == MailObject.userMailbox) && !licenses.HasExchange)
            {
                msExchVersion = null;
                msExchRecipientDisplayType = null;
                msExchRecipientTypeDetails = null;
                msExchRemoteRecipientType = null;
                return;
            }

            Alias = Alias ?? UserPrincipalName.Split('@')[0].ToLower();
            mail = mail ?? UserPrincipalName;
            msExchVersion = 44220983382016;

            if (enabled)
            {
                // Addresses are calculated only when enabled, and targetAddress is filled only
                // when empty.
                var addresses = await GetEmailAddresses(proxyAddresses, updateProxyAddresses, this);

                proxyAddresses = addresses.Item1;
                if (string.IsNullOrEmpty(targetAddress))
                    targetAddress = addresses.Item2;
            }

            SetMailboxTypeInAD(enabled);
        }

        #endregion

        public void Dispose()
        {
            try
            {
                // Unsubscribed first so a token change cannot start new tasks, and disposed is set
                // before the waits so polling loops can exit.
                Settings.Default.TokenChanged -= GraphToken_Changed;
                exchangeMailbox.Dispose();
                disposed = true;

                // Wait blocks the caller until each task ends; an exception thrown from a wait is
                // reported and skips the remaining waits.
                if (createMailboxTask != null) createMailboxTask.Wait();
                if (getExchangeData != null) getExchangeData.Wait();
                if (loadRecipientTask != null) loadRecipientTask.Wait();
                if (waitForMailboxTask != null) waitForMailboxTask.Wait();
            }
            catch (Exception ex)
            {
                global::틳.ErrorReporter.Report(ex, false);
            }
        }
    }
}
