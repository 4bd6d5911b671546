using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management.Automation;
using System.Threading.Tasks;
using DorneTra.Shared.PowershellObjects;
using Pririza.DorneTra.Directory;
using MailboxPermission = DorneTra.Core.CalendarAce;

namespace DorneTra.Exchange365
{
    /// <summary>
    /// The selected users as the mailbox dialogs see them.
    /// </summary>
    public interface IFormMailbox
    {
        int Count();

        RecipientProfile this[int index] { get; }

        global::틳.팂 GetMailboxDetails();
    }
}

namespace 틳
{
    public partial class 튭 : global::DorneTra.Exchange365.IFormMailbox
    {
        internal int 튟() => Count;

        internal 팂 틆() => Mailbox;

        /// <summary>
        /// Whether some selected users have no mailbox yet.
        /// </summary>
        internal bool 틳() => CanMailEnable;

        /// <summary>
        /// Whether all selected users have a licence with Exchange Online.
        /// </summary>
        internal bool 틹() => HasExchange;

        public bool HasMailbox => !CanMailEnable;

        /// <summary>
        /// Creates a mailbox of the chosen type for the selected users that have none.
        /// </summary>
        internal void 틚()
        {
            string type = Mailbox.RecipientTypeDetails ?? MailObject.userMailbox;
            Execute(type.Substring(0, type.Length - "Mailbox".Length));
        }

        internal 틜[] 튧() => Mailbox.FullAccess;

        internal 틜[] 튤() => Mailbox.SendOnBehalf;

        internal 틜[] 튊() => Mailbox.SendAs;

        internal void 틳(틜[] members) => SetDelegates(팂.FullAccessKey, members);

        internal void 틝(틜[] members) => SetDelegates(팂.SendOnBehalfKey, members);

        internal void 팁(틜[] members) => SetDelegates(팂.SendAsKey, members);

        private void SetDelegates(string key, 틜[] members)
        {
            Mailbox.SetDelegates(key, members);
            NotifyDataChanged();
        }

        /// <summary>
        /// Whether all selected users have an online archive.
        /// </summary>
        internal bool 튒() => recipients.All(r => r.Mailbox.ArchiveEnabled);

        /// <summary>
        /// Whether some selected users have an online archive.
        /// </summary>
        internal bool 틃() => recipients.Any(r => r.Mailbox.ArchiveEnabled);

        int global::DorneTra.Exchange365.IFormMailbox.Count() => Count;

        팂 global::DorneTra.Exchange365.IFormMailbox.GetMailboxDetails() => Mailbox;
    }

    public partial class 팂
    {
        internal const string FullAccessKey = "FullAccess";
        internal const string SendOnBehalfKey = "GrantSendOnBehalfTo";
        internal const string SendAsKey = "SendAs";
        internal const string AutoReplyKey = "AutoReplyConfiguration";
        internal const string CalendarProcessingKey = "CalendarProcessing";
        internal const string PlaceKey = "Place";
        internal const string TypeKey = "Type";

        private static readonly string[] quotaKeys = { "IssueWarningQuota", "ProhibitSendQuota", "ProhibitSendReceiveQuota" };

        private readonly Dictionary<string, 틜[]> delegates = new Dictionary<string, 틜[]>();
        private MailboxPermission[] calendarPermissions;
        private string calendarFolder;
        private long totalItemSize;

        /// <summary>
        /// The state of a delegate list to be committed: the list as loaded and as chosen, kept on each selected mailbox.
        /// </summary>
        private class DelegateChange
        {
            internal 틜[] Original;
            internal 틜[] Members;
            internal bool Individual;
        }

        internal override async Task UpdateProperties(PSObject recipient)
        {
            await base.UpdateProperties(recipient);
            string identity = Identity;
            foreach (string key in new[] { "PrimarySmtpAddress", "ForwardingSmtpAddress", "DeliverToMailboxAndForward", "HiddenFromAddressListsEnabled", "UseDatabaseQuotaDefaults" }.Concat(quotaKeys))
                data[key] = recipient.Members[key]?.Value;
            data["UseDatabaseQuotaDefaults"] = data["UseDatabaseQuotaDefaults"] as bool? ?? true;

            PSObject autoReply = await 튉.틆(identity);
            data[AutoReplyKey] = autoReply == null ? Empty() : new 틓(new AutoReplyConfig(autoReply));

            delegates[FullAccessKey] = (await 튉.튊(identity) ?? new System.Collections.ObjectModel.Collection<PSObject>())
                .Where(p => !IsSelf(p.Members["User"]?.Value) && Values(p.Members["AccessRights"]?.Value).Contains("FullAccess"))
                .Select(p => Item(p.Members["User"].Value.ToString())).ToArray();
            delegates[SendAsKey] = (await 튉.튤(identity) ?? new System.Collections.ObjectModel.Collection<PSObject>())
                .Where(p => !IsSelf(p.Members["Trustee"]?.Value))
                .Select(p => Item(p.Members["Trustee"].Value.ToString())).ToArray();
            delegates[SendOnBehalfKey] = Values(recipient.Members[SendOnBehalfKey]?.Value).Select(Item).ToArray();
            foreach (string key in delegates.Keys.ToArray())
                data[key] = null;

            calendarFolder = null;
            PSObject folder = (await 튉.트(identity))?.FirstOrDefault();
            if (folder != null)
            {
                calendarFolder = Identity + ":\\" + (folder.Members["Name"]?.Value ?? "Calendar");
                calendarPermissions = (await 튉.틯(calendarFolder)).Select(Ace).ToArray();
                CalendarPermissions = calendarPermissions.Select(a => new MailboxPermission(a)).ToArray();
            }

            PSObject statistics = await 튉.틳(identity);
            totalItemSize = Bytes(statistics?.Members["TotalItemSize"]?.Value);

            if (IsResource)
            {
                data[CalendarProcessingKey] = new CalendarProcessing(await 튉.틹(identity));
                data[PlaceKey] = new PlaceSettings(await 튉.튧(identity));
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

        internal 틓 AutoReplySettings
        {
            get { return Property<틓>(AutoReplyKey) ?? Empty(); }
            set { Property(value, true, AutoReplyKey); }
        }

        /// <summary>
        /// The forwarding address.
        /// </summary>
        internal string 튰() => Property<string>("ForwardingSmtpAddress")?.Replace("smtp:", string.Empty).Replace("SMTP:", string.Empty);

        /// <summary>
        /// Whether forwarded messages are also kept in the mailbox.
        /// </summary>
        internal bool 틪() => Property<bool?>("DeliverToMailboxAndForward") ?? false;

        internal void 틝(string forwardingAddress) => Property(string.IsNullOrEmpty(forwardingAddress) ? null : "smtp:" + forwardingAddress.Trim(), true, "ForwardingSmtpAddress");

        internal void 틝(bool keepCopy) => Property(keepCopy, true, "DeliverToMailboxAndForward");

        internal bool HiddenFromAddressLists
        {
            get { return Property<bool?>("HiddenFromAddressListsEnabled") ?? false; }
            set { Property(value, true, "HiddenFromAddressListsEnabled"); }
        }

        internal 틜[] FullAccess => Delegates(FullAccessKey);

        internal 틜[] SendOnBehalf => Delegates(SendOnBehalfKey);

        internal 틜[] SendAs => Delegates(SendAsKey);

        private 틜[] Delegates(string key)
        {
            return (Property<DelegateChange>(key))?.Members ?? (delegates.TryGetValue(key, out 틜[] members) ? members : new 틜[0]);
        }

        internal void SetDelegates(string key, 틜[] members)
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
        internal bool 튲() => Property<DelegateChange>(FullAccessKey)?.Individual ?? false;

        /// <summary>
        /// Whether send on behalf is managed in each mailbox on its own.
        /// </summary>
        internal bool 튌() => Property<DelegateChange>(SendOnBehalfKey)?.Individual ?? false;

        internal void 팁(bool individual) => SetIndividual(FullAccessKey, individual);

        internal void 팄(bool individual) => SetIndividual(SendOnBehalfKey, individual);

        internal void 틹(bool individual) => SetIndividual(SendAsKey, individual);

        /// <summary>
        /// Whether the online archive is enabled.
        /// </summary>
        internal bool 틕() => ArchiveEnabled;

        internal Guid 튱() => ArchiveGuid;

        /// <summary>
        /// Whether the mailbox has an archive GUID.
        /// </summary>
        internal bool 틿() => ArchiveGuid != Guid.Empty;

        /// <summary>
        /// The GUID of the disabled online archive.
        /// </summary>
        internal Guid 튣() => Guid.TryParse(mailbox?.Members["DisabledArchiveGuid"]?.Value?.ToString(), out Guid guid) ? guid : Guid.Empty;

        /// <summary>
        /// Whether the online archive was disabled and can be reconnected.
        /// </summary>
        internal bool 틍() => !ArchiveEnabled && 튣() != Guid.Empty;

        internal bool 틱() => 튣() != Guid.Empty;

        /// <summary>
        /// The mailbox's use of its quota in percent.
        /// </summary>
        internal float? 틃() => GetTotalItemSize();

        internal string 틚() => GetStatusText();

        /// <summary>
        /// The name of the online archive.
        /// </summary>
        internal string 튛() => ArchiveName ?? "In-Place Archive - " + mailbox?.Members["DisplayName"]?.Value;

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
                        틓 reply = (틓)value;
                        await 튉.틳(identity, reply.ReplyMode, reply.StartTime, reply.EndTime, reply.InternalMessageToSend, reply.ExternalMessageToSend, reply.ExternalAudience);
                        break;
                    case FullAccessKey:
                        foreach (var change in DelegateChanges((DelegateChange)value, delegates[key]))
                            await (change.Value ? 튉.틳(identity, change.Key, true) : 튉.팁(identity, change.Key));
                        break;
                    case SendAsKey:
                        foreach (var change in DelegateChanges((DelegateChange)value, delegates[key]))
                            await (change.Value ? 튉.틳(identity, change.Key) : 튉.틝(identity, change.Key));
                        break;
                    case SendOnBehalfKey:
                        string[] members = Target((DelegateChange)value, delegates[key]).ToArray();
                        await 튉.틳(identity, parameters => parameters.Add(SendOnBehalfKey, members));
                        break;
                    case CalendarProcessingKey:
                        CalendarProcessing booking = (CalendarProcessing)value;
                        await 튉.틝(identity, parameters => Copy(booking._CalendarProcessingModifiedProperties, booking._CalendarProcessingObject, parameters));
                        break;
                    case PlaceKey:
                        PlaceSettings place = (PlaceSettings)value;
                        await 튉.팁(identity, parameters => Copy(place.changedKeys, place.values, parameters));
                        break;
                    case TypeKey:
                        if (value != null)
                            await 튉.틳(identity, parameters => parameters.Add(TypeKey, value));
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
            foreach (MailboxPermission ace in calendarPermissions.Where(o => !CalendarPermissions.Any(a => SameUser(a, o))))
                await 튉.틳("Remove-MailboxFolderPermission", calendarFolder, AceUser(ace));
            foreach (MailboxPermission ace in CalendarPermissions)
            {
                MailboxPermission original = calendarPermissions.FirstOrDefault(o => SameUser(ace, o));
                if (original == null)
                    await 튉.틳("Add-MailboxFolderPermission", calendarFolder, AceUser(ace), ace.AccessRights, ace.SharingPermissionFlags);
                else if (original.AccessRights != ace.AccessRights || original.SharingPermissionFlags != ace.SharingPermissionFlags)
                    await 튉.틳("Set-MailboxFolderPermission", calendarFolder, AceUser(ace), ace.AccessRights, ace.SharingPermissionFlags);
            }
            calendarPermissions = CalendarPermissions.Select(a => new MailboxPermission(a)).ToArray();
        }

        private static string Signature(IEnumerable<MailboxPermission> aces) => string.Join("|", aces.Select(a => AceUser(a) + ";" + a.AccessRights + ";" + a.SharingPermissionFlags));

        private static bool SameUser(MailboxPermission a, MailboxPermission b) => string.Equals(AceUser(a), AceUser(b), StringComparison.OrdinalIgnoreCase);

        private static string AceUser(MailboxPermission ace) => string.IsNullOrEmpty(ace.RecipientPrincipal) ? ace.DisplayName : ace.RecipientPrincipal;

        private static MailboxPermission Ace(PSObject permission)
        {
            PSObject user = permission.Members["User"]?.Value as PSObject;
            string name = user?.Members["DisplayName"]?.Value?.ToString() ?? permission.Members["User"]?.Value?.ToString();
            string address = user?.Members["RecipientPrincipal"]?.Value?.ToString();
            return new MailboxPermission(name, address, Values(permission.Members["AccessRights"]?.Value).FirstOrDefault(), permission.Members["SharingPermissionFlags"]?.Value?.ToString());
        }

        // The members a mailbox ends with: the chosen list, or in each mailbox on its own the chosen additions and removals.
        private static IEnumerable<string> Target(DelegateChange change, 틜[] current)
        {
            IEnumerable<string> original = change.Original.Select(m => m.PrimarySmtpAddress);
            IEnumerable<string> chosen = change.Members.Select(m => m.PrimarySmtpAddress);
            if (!change.Individual)
                return chosen;
            return current.Select(m => m.PrimarySmtpAddress).Except(original.Except(chosen), StringComparer.OrdinalIgnoreCase).Union(chosen.Except(original), StringComparer.OrdinalIgnoreCase);
        }

        private static IEnumerable<KeyValuePair<string, bool>> DelegateChanges(DelegateChange change, 틜[] current)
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

        private static 틜 Item(string address) => new 틜(address);

        private static IEnumerable<string> Values(object value)
        {
            object list = value is PSObject ps ? ps.BaseObject : value;
            if (list is string text)
                return new[] { text };
            return list is IEnumerable items ? items.Cast<object>().Select(i => i.ToString()).ToArray() : new string[0];
        }

        private static 틓 Empty() => new 틓 { InternalMessage = string.Empty, ExternalMessage = string.Empty, ExternalAudience = "All", StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(1) };
    }

    /// <summary>
    /// A mailbox's automatic replies as the forwarding dialog edits them.
    /// </summary>
    public class 틓 : AutoReplyConfig
    {
        public 틓() { }

        public 틓(AutoReplyConfig settings) : base(settings) { }

        internal string 틳() => ReplyMode;

        internal string 틝() => InternalMessage;

        internal string 팁() => ExternalMessage;

        internal void 틝(string message) => InternalMessage = message;

        internal void 팁(string message) => ExternalMessage = message;

        internal DateTime 틆() => StartTime;

        internal DateTime 튧() => EndTime;

        internal void 틳(DateTime start) => StartTime = start;

        internal void 틝(DateTime end) => EndTime = end;
    }

    /// <summary>
    /// A recipient in a delegate list.
    /// </summary>
    public class 틜 : global::DorneTra.Mailbox.RecipientItem
    {
        public 틜(PSObject recipient) : base(recipient) { }

        public 틜(string recipient) : base(recipient) { }
    }

    /// <summary>
    /// Checks of the values the mailbox dialogs take.
    /// </summary>
    internal static class 틨
    {
        /// <summary>
        /// Whether the text is one e-mail address.
        /// </summary>
        internal static bool 틝(string address)
        {
            return !string.IsNullOrEmpty(address) && System.Text.RegularExpressions.Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Whether the value is a GUID other than the empty one.
        /// </summary>
        internal static bool 틳(byte[] guid)
        {
            return guid != null && guid.Length == 16 && new Guid(guid) != Guid.Empty;
        }
    }
}
