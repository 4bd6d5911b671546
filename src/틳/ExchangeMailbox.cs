using System;
using System.Management.Automation;
using System.Threading;
using System.Threading.Tasks;
using Pririza.DorneTra.Directory;
using DorneTra.Core;

namespace 틳
{
    /// <summary>
    /// The Exchange Online mailbox of a selected user.
    /// </summary>
    public partial class ExchangeMailbox : global::DorneTra.Mailbox.Recipient, ExchangeObject, IDisposable
    {
        private PSObject mailbox;
        private bool disposed;

        internal ExchangeMailbox(string userPrincipalName, SynchronizationContext context, bool pro) : base(userPrincipalName, context)
        {
            UserPrincipalName = userPrincipalName;
            Pro = pro;
        }

        internal string UserPrincipalName { get; private set; }

        internal bool Pro { get; private set; }

        /// <summary>
        /// Whether the user has a mailbox in Exchange Online.
        /// </summary>
        internal bool Enabled => mailbox != null;

        internal bool IsPublicFolder => RecipientTypeDetails == "PublicFolderMailbox";

        internal bool ArchiveEnabled => mailbox != null && (string)mailbox.Members["ArchiveStatus"]?.Value == "Active";

        internal Guid ArchiveGuid => Guid.TryParse(mailbox?.Members["ArchiveGuid"]?.Value?.ToString(), out Guid guid) ? guid : Guid.Empty;

        internal string ArchiveName => System.Linq.Enumerable.FirstOrDefault(Values(mailbox?.Members["ArchiveName"]?.Value));

        internal CalendarAce[] FullAccessPermissions { get; set; }

        internal CalendarAce[] SendAsPermissions { get; set; }

        internal CalendarAce[] SendOnBehalfPermissions { get; set; }

        internal DorneTra.Core.CalendarAceCollection CalendarPermissions { get; set; } = new DorneTra.Core.CalendarAceCollection();

        internal CalendarAce[] ContactsPermissions { get; set; }

        async Task ExchangeObject.Load(PSObject data)
        {
            mailbox = data;
            changes.Clear();
            if (data != null)
                await UpdateProperties(data);
            else
                this.data.Clear();
            OnPropertyChanged(nameof(Enabled));
            OnDataLoaded();
        }

        internal async Task Refresh(PSObject data)
        {
            await ((ExchangeObject)this).Load(data);
        }

        internal void Reset()
        {
            mailbox = null;
            OnDataLoading();
        }

        /// <summary>
        /// Takes over the changes made to the mailbox of the first selected user.
        /// </summary>
        internal void SetState(ExchangeMailbox source)
        {
            foreach (string key in source.changes)
            {
                data[key] = source.data[key];
                if (!changes.Contains(key))
                    changes.Add(key);
            }
        }

        internal async Task CommitChanges()
        {
            await CommitSettings();
            if (!HasChanged || mailbox == null || disposed)
                return;
            string identity = mailbox.Members["ExternalDirectoryObjectId"]?.Value?.ToString();
            await ExchangeOnline.SetMailboxAsync(identity, parameters =>
            {
                foreach (string key in changes)
                    parameters.Add(key, data[key]);
            });
            changes.Clear();
        }

        internal string Dump()
        {
            return mailbox == null ? string.Empty : string.Join(Environment.NewLine, System.Linq.Enumerable.Select(mailbox.Members, m => m.Name + ": " + m.Value));
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
