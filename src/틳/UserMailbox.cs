using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management.Automation;
using System.Threading.Tasks;
using DorneTra.Shared.PowershellObjects;
using Pririza.DorneTra.Directory;
using DorneTra.Core;

namespace DorneTra.Exchange365
{
    /// <summary>
    /// The selected users as the mailbox dialogs see them.
    /// </summary>
    public interface IFormMailbox
    {
        int Count();

        RecipientProfile this[int index] { get; }

        global::틳.ExchangeMailbox GetMailboxDetails();
    }
}

namespace 틳
{
    public partial class UserCollection : global::DorneTra.Exchange365.IFormMailbox
    {
        internal int GetCount() => Count;

        internal ExchangeMailbox GetMailbox() => Mailbox;

        /// <summary>
        /// Whether some selected users have no mailbox yet.
        /// </summary>
        internal bool GetCanMailEnable() => CanMailEnable;

        /// <summary>
        /// Whether all selected users have a licence with Exchange Online.
        /// </summary>
        internal bool GetHasExchange() => HasExchange;

        public bool HasMailbox => !CanMailEnable;

        /// <summary>
        /// Creates a mailbox of the chosen type for the selected users that have none.
        /// </summary>
        internal void CreateMailboxes()
        {
            string type = Mailbox.RecipientTypeDetails ?? MailObject.userMailbox;
            CreateMailboxes(type.Substring(0, type.Length - "Mailbox".Length));
        }

        internal DelegateRecipient[] GetFullAccess() => Mailbox.FullAccess;

        internal DelegateRecipient[] GetSendOnBehalf() => Mailbox.SendOnBehalf;

        internal DelegateRecipient[] GetSendAs() => Mailbox.SendAs;

        internal void SetFullAccess(DelegateRecipient[] members) => SetDelegates(ExchangeMailbox.FullAccessKey, members);

        internal void SetSendOnBehalf(DelegateRecipient[] members) => SetDelegates(ExchangeMailbox.SendOnBehalfKey, members);

        internal void SetSendAs(DelegateRecipient[] members) => SetDelegates(ExchangeMailbox.SendAsKey, members);

        private void SetDelegates(string key, DelegateRecipient[] members)
        {
            Mailbox.SetDelegates(key, members);
            NotifyDataChanged();
        }

        /// <summary>
        /// Whether all selected users have an online archive.
        /// </summary>
        internal bool AllArchivesEnabled() => recipients.All(r => r.Mailbox.ArchiveEnabled);

        /// <summary>
        /// Whether some selected users have an online archive.
        /// </summary>
        internal bool AnyArchiveEnabled() => recipients.Any(r => r.Mailbox.ArchiveEnabled);

        int global::DorneTra.Exchange365.IFormMailbox.Count() => Count;

        ExchangeMailbox global::DorneTra.Exchange365.IFormMailbox.GetMailboxDetails() => Mailbox;
    }

    public partial class ExchangeMailbox
    {
        internal const string FullAccessKey = "FullAccess";
        internal const string SendOnBehalfKey = "GrantSendOnBehalfTo";
        internal const string SendAsKey = "SendAs";
        internal const string AutoReplyKey = "AutoReplyConfiguration";
        internal const string CalendarProcessingKey = "CalendarProcessing";
        internal const string PlaceKey = "Place";
        internal const string TypeKey = "Type";

        private static readonly string[] quotaKeys = { "IssueWarningQuota", "ProhibitSendQuota", "ProhibitSendReceiveQuota" };

        private readonly Dictionary<string, DelegateRecipient[]> delegates = new Dictionary<string, DelegateRecipient[]>();
        private CalendarAce[] calendarPermissions;
        private string calendarFolder;
        private long totalItemSize;

        /// <summary>
        /// The state of a delegate list to be committed: the list as loaded and as chosen, kept on each selected mailbox.
        /// </summary>
        private class DelegateChange
        {
            internal DelegateRecipient[] Original;
            internal DelegateRecipient[] Members;
            internal bool Individual;
        }

        internal override async Task UpdateProperties(PSObject recipient)
        {
            await base.UpdateProperties(recipient);
            string identity = Identity;
            foreach (string key in new[] { "PrimarySmtpAddress", "ForwardingSmtpAddress", "DeliverToMailboxAndForward", "HiddenFromAddressListsEnabled", "UseDatabaseQuotaDefaults" }.Concat(quotaKeys))
                data[key] = recipient.Members[key]?.Value;
            data["UseDatabaseQuotaDefaults"] = data["UseDatabaseQuotaDefaults"] as bool? ?? true;

            PSObject autoReply = await ExchangeOnline.GetAutoReplyConfigurationAsync(identity);
            data[AutoReplyKey] = autoReply == null ? Empty() : new AutoReplySettings(new AutoReplyConfig(autoReply));

            delegates[FullAccessKey] = (await ExchangeOnline.GetMailboxPermissionsAsync(identity) ?? new System.Collections.ObjectModel.Collection<PSObject>())
                .Where(p => !IsSelf(p.Members["User"]?.Value) && Values(p.Members["AccessRights"]?.Value).Contains("FullAccess"))
                .Select(p => Item(p.Members["User"].Value.ToString())).ToArray();
            delegates[SendAsKey] = (await ExchangeOnline.GetRecipientPermissionsAsync(identity) ?? new System.Collections.ObjectModel.Collection<PSObject>())
                .Where(p => !IsSelf(p.Members["Trustee"]?.Value))
                .Select(p => Item(p.Members["Trustee"].Value.ToString())).ToArray();
            delegates[SendOnBehalfKey] = Values(recipient.Members[SendOnBehalfKey]?.Value).Select(Item).ToArray();
            foreach (string key in delegates.Keys.ToArray())
                data[key] = null;

            calendarFolder = null;
            PSObject folder = (await ExchangeOnline.GetCalendarFolderStatisticsAsync(identity))?.FirstOrDefault();
            if (folder != null)
            {
                calendarFolder = Identity + ":\\" + (folder.Members["Name"]?.Value ?? "Calendar");
                calendarPermissions = (await ExchangeOnline.GetMailboxFolderPermissionsAsync(calendarFolder)).Select(Ace).ToArray();
                CalendarPermissions = calendarPermissions.Select(a => new CalendarAce(a)).ToArray();
            }

            PSObject statistics = await ExchangeOnline.GetMailboxStatisticsAsync(identity);
            totalItemSize = Bytes(statistics?.Members["TotalItemSize"]?.Value);

            if (IsResource)
            {
                data[CalendarProcessingKey] = new CalendarProcessing(await ExchangeOnline.GetCalendarProcessingAsync(identity));
                data[PlaceKey] = new PlaceSettings(await ExchangeOnline.GetPlaceAsync(identity));
            }
            data[TypeKey] = null;

            foreach (string key in new[] { nameof(RecipientTypeDetails), nameof(PrimarySmtpAddress), nameof(IsResource), nameof(HasMailbox) })
                OnPropertyChanged(key);
        }

        protected override void OnDataLoaded()
        {
            if (!data.ContainsKey(nameof(RecipientTypeDetails)))
                data[nameof(RecipientTypeDetails)] = MailObject.userMailbox;
            OnPropertyChanged(nameof(RecipientTypeDetails));
            OnPropertyChanged(nameof(HasMailbox));
            base.OnDataLoaded();
        }

        private string Identity => mailbox?.Members["ExternalDirectoryObjectId"]?.Value?.ToString();

        public bool HasMailbox => mailbox != null;

        public string PrimarySmtpAddress => mailbox == null ? null : Property<string>();

        public bool IsResource => mailbox != null && (RecipientTypeDetails == MailObject.roomMailbox || RecipientTypeDetails == MailObject.equipmentMailbox);

        internal AutoReplySettings AutoReplySettings
        {
            get { return Property<AutoReplySettings>(AutoReplyKey) ?? Empty(); }
            set { Property(value, true, AutoReplyKey); }
        }

        /// <summary>
        /// The forwarding address.
        /// </summary>
        internal string GetForwardingAddress() => Property<string>("ForwardingSmtpAddress")?.Replace("smtp:", string.Empty).Replace("SMTP:", string.Empty);

        /// <summary>
        /// Whether forwarded messages are also kept in the mailbox.
        /// </summary>
        internal bool GetDeliverToMailboxAndForward() => Property<bool?>("DeliverToMailboxAndForward") ?? false;

        internal void SetForwardingAddress(string forwardingAddress) => Property(string.IsNullOrEmpty(forwardingAddress) ? null : "smtp:" + forwardingAddress.Trim(), true, "ForwardingSmtpAddress");

        internal void SetDeliverToMailboxAndForward(bool keepCopy) => Property(keepCopy, true, "DeliverToMailboxAndForward");

        internal bool HiddenFromAddressLists
        {
            get { return Property<bool?>("HiddenFromAddressListsEnabled") ?? false; }
            set { Property(value, true, "HiddenFromAddressListsEnabled"); }
        }

        internal DelegateRecipient[] FullAccess => Delegates(FullAccessKey);

        internal DelegateRecipient[] SendOnBehalf => Delegates(SendOnBehalfKey);

        internal DelegateRecipient[] SendAs => Delegates(SendAsKey);

        private DelegateRecipient[] Delegates(string key)
        {
            return (Property<DelegateChange>(key))?.Members ?? (delegates.TryGetValue(key, out DelegateRecipient[] members) ? members : new DelegateRecipient[0]);
        }

        internal void SetDelegates(string key, DelegateRecipient[] members)
        {
            DelegateChange change = Property<DelegateChange>(key) ?? new DelegateChange { Original = Delegates(key) };
            Property(new DelegateChange { Original = change.Original, Members = members, Individual = change.Individual }, true, key);
        }

        private void SetIndividual(string key, bool individual)
        {
            DelegateChange change = Property<DelegateChange>(key);
            if (change == null)
                data[key] = change = new DelegateChange { Original = Delegates(key) };
            change.Individual = individual;
        }

        /// <summary>
        /// Whether full access is managed in each mailbox on its own.
        /// </summary>
        internal bool GetIndividualFullAccess() => Property<DelegateChange>(FullAccessKey)?.Individual ?? false;

        /// <summary>
        /// Whether send on behalf is managed in each mailbox on its own.
        /// </summary>
        internal bool GetIndividualSendOnBehalf() => Property<DelegateChange>(SendOnBehalfKey)?.Individual ?? false;

        internal void SetIndividualFullAccess(bool individual) => SetIndividual(FullAccessKey, individual);

        internal void SetIndividualSendOnBehalf(bool individual) => SetIndividual(SendOnBehalfKey, individual);

        internal void SetIndividualSendAs(bool individual) => SetIndividual(SendAsKey, individual);

        /// <summary>
        /// Whether the online archive is enabled.
        /// </summary>
        internal bool GetArchiveEnabled() => ArchiveEnabled;

        internal Guid GetArchiveGuid() => ArchiveGuid;

        /// <summary>
        /// Whether the mailbox has an archive GUID.
        /// </summary>
        internal bool HasArchiveGuid() => ArchiveGuid != Guid.Empty;

        /// <summary>
        /// The GUID of the disabled online archive.
        /// </summary>
        internal Guid GetDisabledArchiveGuid() => Guid.TryParse(mailbox?.Members["DisabledArchiveGuid"]?.Value?.ToString(), out Guid guid) ? guid : Guid.Empty;

        /// <summary>
        /// Whether the online archive was disabled and can be reconnected.
        /// </summary>
        internal bool IsArchiveDisabled() => !ArchiveEnabled && GetDisabledArchiveGuid() != Guid.Empty;

        internal bool HasDisabledArchiveGuid() => GetDisabledArchiveGuid() != Guid.Empty;

        /// <summary>
        /// The mailbox's use of its quota in percent.
        /// </summary>
        internal float? GetQuotaUsedPercent() => GetTotalItemSize();

        internal string GetQuotaUsageText() => GetStatusText();

        /// <summary>
        /// The name of the online archive.
        /// </summary>
        internal string GetArchiveName() => ArchiveName ?? "In-Place Archive - " + mailbox?.Members["DisplayName"]?.Value;

        #region Quotas

        internal float? GetTotalItemSize()
        {
            float limit = GetProhibitSendReceiveQuota();
            return mailbox == null ? (float?)null : limit <= 0 ? 0 : Math.Min(100, (float)(totalItemSize / 1073741824.0 / limit * 100));
        }

        internal string GetStatusText()
        {
            return (totalItemSize / 1073741824.0).ToString("0.##", CultureInfo.CurrentCulture) + " GB of " + GetProhibitSendReceiveQuota().ToString(CultureInfo.CurrentCulture) + " GB used";
        }

        internal bool GetUseQuotaDefaults() => Property<bool?>("UseDatabaseQuotaDefaults") ?? true;

        internal void SetUseQuotaDefaults(bool useDefaults) => Property(useDefaults, true, "UseDatabaseQuotaDefaults");

        internal float GetIssueWarningQuota() => Quota(quotaKeys[0]);

        internal float GetProhibitSendQuota() => Quota(quotaKeys[1]);

        internal float GetProhibitSendReceiveQuota() => Quota(quotaKeys[2]);

        internal float GetDefaultIssueWarningQuota() => 98;

        internal float GetDefaultProhibitSendQuota() => 99;

        internal float GetDefaultProhibitSendReceiveQuota() => 100;

        internal void SetIssueWarningQuota(float gigabytes) => SetQuota(quotaKeys[0], gigabytes);

        internal void SetProhibitSendQuota(float gigabytes) => SetQuota(quotaKeys[1], gigabytes);

        internal void SetProhibitSendReceiveQuota(float gigabytes) => SetQuota(quotaKeys[2], gigabytes);

        private float Quota(string key)
        {
            long bytes = Bytes(Property<object>(key));
            return bytes < 0 ? 0 : (float)Math.Round(bytes / 1073741824.0, 2);
        }

        private void SetQuota(string key, float gigabytes)
        {
            if (Math.Abs(Quota(key) - gigabytes) > 0.001)
                Property(((long)Math.Round(gigabytes * 1073741824.0)).ToString(CultureInfo.InvariantCulture), true, key);
        }

        // Exchange Online writes sizes as "1.5 GB (1,610,612,736 bytes)"; "Unlimited" is none.
        private static long Bytes(object value)
        {
            string text = value?.ToString();
            if (string.IsNullOrEmpty(text))
                return -1;
            int open = text.LastIndexOf('(');
            string digits = new string((open < 0 ? text : text.Substring(open)).Where(char.IsDigit).ToArray());
            return digits.Length == 0 ? -1 : long.Parse(digits, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Room settings and type

        internal CalendarProcessing BookingSettings => Property<CalendarProcessing>(CalendarProcessingKey);

        internal PlaceSettings Place => Property<PlaceSettings>(PlaceKey);

        internal void SetBookingSettings(CalendarProcessing settings) => Property(settings, true, CalendarProcessingKey);

        internal void SetPlace(PlaceSettings settings) => Property(settings, true, PlaceKey);

        internal void SetType(string type) => Property(type == RecipientTypeDetails ? null : type.Replace("UserMailbox", "Regular").Replace("Mailbox", string.Empty), true, TypeKey);

        #endregion

        /// <summary>
        /// Sends the changes that are not plain Set-Mailbox parameters, and leaves those to the caller.
        /// </summary>
        private async Task CommitSettings()
        {
            string identity = Identity;
            if (mailbox == null || disposed || identity == null)
                return;

            foreach (string key in changes.Distinct().ToArray())
            {
                object value = data[key];
                switch (key)
                {
                    case AutoReplyKey:
                        AutoReplySettings reply = (AutoReplySettings)value;
                        await ExchangeOnline.SetAutoReplyConfigurationAsync(identity, reply.ReplyMode, reply.StartTime, reply.EndTime, reply.InternalMessageToSend, reply.ExternalMessageToSend, reply.ExternalAudience);
                        break;
                    case FullAccessKey:
                        foreach (var change in DelegateChanges((DelegateChange)value, delegates[key]))
                            await (change.Value ? ExchangeOnline.AddFullAccessPermissionAsync(identity, change.Key, true) : ExchangeOnline.RemoveFullAccessPermissionAsync(identity, change.Key));
                        break;
                    case SendAsKey:
                        foreach (var change in DelegateChanges((DelegateChange)value, delegates[key]))
                            await (change.Value ? ExchangeOnline.AddSendAsPermissionAsync(identity, change.Key) : ExchangeOnline.RemoveSendAsPermissionAsync(identity, change.Key));
                        break;
                    case SendOnBehalfKey:
                        string[] members = Target((DelegateChange)value, delegates[key]).ToArray();
                        await ExchangeOnline.SetMailboxAsync(identity, parameters => parameters.Add(SendOnBehalfKey, members));
                        break;
                    case CalendarProcessingKey:
                        CalendarProcessing booking = (CalendarProcessing)value;
                        await ExchangeOnline.SetCalendarProcessingAsync(identity, parameters => Copy(booking._CalendarProcessingModifiedProperties, booking._CalendarProcessingObject, parameters));
                        break;
                    case PlaceKey:
                        PlaceSettings place = (PlaceSettings)value;
                        await ExchangeOnline.SetPlaceAsync(identity, parameters => Copy(place.changedKeys, place.values, parameters));
                        break;
                    case TypeKey:
                        if (value != null)
                            await ExchangeOnline.SetMailboxAsync(identity, parameters => parameters.Add(TypeKey, value));
                        break;
                    default:
                        continue;
                }
                changes.RemoveAll(k => k == key);
            }

            if (calendarFolder != null && Signature(CalendarPermissions) != Signature(calendarPermissions))
                await CommitCalendarPermissions();
        }

        private async Task CommitCalendarPermissions()
        {
            foreach (CalendarAce ace in calendarPermissions.Where(o => !CalendarPermissions.Any(a => SameUser(a, o))))
                await ExchangeOnline.InvokeFolderPermissionCommandAsync("Remove-MailboxFolderPermission", calendarFolder, AceUser(ace));
            foreach (CalendarAce ace in CalendarPermissions)
            {
                CalendarAce original = calendarPermissions.FirstOrDefault(o => SameUser(ace, o));
                if (original == null)
                    await ExchangeOnline.InvokeFolderPermissionCommandAsync("Add-MailboxFolderPermission", calendarFolder, AceUser(ace), ace.AccessRights, ace.SharingPermissionFlags);
                else if (original.AccessRights != ace.AccessRights || original.SharingPermissionFlags != ace.SharingPermissionFlags)
                    await ExchangeOnline.InvokeFolderPermissionCommandAsync("Set-MailboxFolderPermission", calendarFolder, AceUser(ace), ace.AccessRights, ace.SharingPermissionFlags);
            }
            calendarPermissions = CalendarPermissions.Select(a => new CalendarAce(a)).ToArray();
        }

        private static string Signature(IEnumerable<CalendarAce> aces) => string.Join("|", aces.Select(a => AceUser(a) + ";" + a.AccessRights + ";" + a.SharingPermissionFlags));

        private static bool SameUser(CalendarAce a, CalendarAce b) => string.Equals(AceUser(a), AceUser(b), StringComparison.OrdinalIgnoreCase);

        private static string AceUser(CalendarAce ace) => string.IsNullOrEmpty(ace.RecipientPrincipal) ? ace.DisplayName : ace.RecipientPrincipal;

        private static CalendarAce Ace(PSObject permission)
        {
            PSObject user = permission.Members["User"]?.Value as PSObject;
            string name = user?.Members["DisplayName"]?.Value?.ToString() ?? permission.Members["User"]?.Value?.ToString();
            string address = user?.Members["RecipientPrincipal"]?.Value?.ToString();
            return new CalendarAce(name, address, Values(permission.Members["AccessRights"]?.Value).FirstOrDefault(), permission.Members["SharingPermissionFlags"]?.Value?.ToString());
        }

        // The members a mailbox ends with: the chosen list, or in each mailbox on its own the chosen additions and removals.
        private static IEnumerable<string> Target(DelegateChange change, DelegateRecipient[] current)
        {
            IEnumerable<string> original = change.Original.Select(m => m.PrimarySmtpAddress);
            IEnumerable<string> chosen = change.Members.Select(m => m.PrimarySmtpAddress);
            if (!change.Individual)
                return chosen;
            return current.Select(m => m.PrimarySmtpAddress).Except(original.Except(chosen), StringComparer.OrdinalIgnoreCase).Union(chosen.Except(original), StringComparer.OrdinalIgnoreCase);
        }

        private static IEnumerable<KeyValuePair<string, bool>> DelegateChanges(DelegateChange change, DelegateRecipient[] current)
        {
            string[] target = Target(change, current).ToArray();
            string[] now = current.Select(m => m.PrimarySmtpAddress).ToArray();
            return now.Except(target, StringComparer.OrdinalIgnoreCase).Select(m => new KeyValuePair<string, bool>(m, false))
                .Concat(target.Except(now, StringComparer.OrdinalIgnoreCase).Select(m => new KeyValuePair<string, bool>(m, true))).ToList();
        }

        private static void Copy(IEnumerable<string> changed, IDictionary<string, object> values, System.Management.Automation.Runspaces.CommandParameterCollection parameters)
        {
            foreach (string key in changed.Distinct())
                parameters.Add(key, values[key]);
        }

        private static bool IsSelf(object user) => string.Equals(user?.ToString(), "NT AUTHORITY\\SELF", StringComparison.OrdinalIgnoreCase);

        private static DelegateRecipient Item(string address) => new DelegateRecipient(address);

        private static IEnumerable<string> Values(object value)
        {
            object list = value is PSObject ps ? ps.BaseObject : value;
            if (list is string text)
                return new[] { text };
            return list is IEnumerable items ? items.Cast<object>().Select(i => i.ToString()).ToArray() : new string[0];
        }

        private static AutoReplySettings Empty() => new AutoReplySettings { InternalMessage = string.Empty, ExternalMessage = string.Empty, ExternalAudience = "All", StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(1) };
    }

    /// <summary>
    /// A mailbox's automatic replies as the forwarding dialog edits them.
    /// </summary>
    public class AutoReplySettings : AutoReplyConfig
    {
        public AutoReplySettings() { }

        public AutoReplySettings(AutoReplyConfig settings) : base(settings) { }

        internal string GetReplyMode() => ReplyMode;

        internal string GetInternalMessage() => InternalMessage;

        internal string GetExternalMessage() => ExternalMessage;

        internal void SetInternalMessage(string message) => InternalMessage = message;

        internal void SetExternalMessage(string message) => ExternalMessage = message;

        internal DateTime GetStartTime() => StartTime;

        internal DateTime GetEndTime() => EndTime;

        internal void SetStartTime(DateTime start) => StartTime = start;

        internal void SetEndTime(DateTime end) => EndTime = end;
    }

    /// <summary>
    /// A recipient in a delegate list.
    /// </summary>
    public class DelegateRecipient : global::DorneTra.Mailbox.RecipientItem
    {
        public DelegateRecipient(PSObject recipient) : base(recipient) { }

        public DelegateRecipient(string recipient) : base(recipient) { }
    }

    /// <summary>
    /// Checks of the values the mailbox dialogs take.
    /// </summary>
    internal static class MailboxValidation
    {
        /// <summary>
        /// Whether the text is one e-mail address.
        /// </summary>
        internal static bool IsEmailAddress(string address)
        {
            return !string.IsNullOrEmpty(address) && System.Text.RegularExpressions.Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Whether the value is a GUID other than the empty one.
        /// </summary>
        internal static bool IsNonEmptyGuid(byte[] guid)
        {
            return guid != null && guid.Length == 16 && new Guid(guid) != Guid.Empty;
        }
    }
}
