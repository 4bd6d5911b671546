using System.DirectoryServices;
using DorneTraSnapIn;

namespace Pririza.DorneTra.Directory
{
    /// <summary>
    /// The directory side of a user: the Exchange attributes of its directory entry.
    /// </summary>
    public abstract class MailEnabledRecipient : ExchangeObjectBase
    {
        protected MailEnabledRecipient(DirectoryEntry entry) : base(entry)
        {
        }

        public string UserPrincipalName => GetValue<string>(ExchangeAttributes.userPrincipalName);

        public string FullName => DisplayName ?? CN;

        internal string extensionAttribute15 => GetValue<string>(ExchangeAttributes.extensionAttribute15);

        internal string targetAddress
        {
            get { return GetValue<string>(ExchangeAttributes.targetAddress); }
            set { SetValue(value, ExchangeAttributes.targetAddress); }
        }

        internal string mail
        {
            get { return GetValue<string>(ExchangeAttributes.mail); }
            set { SetValue(value, ExchangeAttributes.mail); }
        }

        internal ProxyAddressCollection proxyAddresses
        {
            get { return EmailAddresses; }
            set { EmailAddresses = value; }
        }

        internal byte[] msExchArchiveGUID
        {
            get { return GetValue<byte[]>(ExchangeAttributes.msExchArchiveGUID); }
            set { SetValue(value, ExchangeAttributes.msExchArchiveGUID); }
        }

        internal byte[] msExchDisabledArchiveGUID
        {
            get { return GetValue<byte[]>(ExchangeAttributes.msExchDisabledArchiveGUID); }
            set { SetValue(value, ExchangeAttributes.msExchDisabledArchiveGUID); }
        }

        internal string msExchArchiveName
        {
            get { return GetValue<string>(ExchangeAttributes.msExchArchiveName); }
            set { SetValue(value, ExchangeAttributes.msExchArchiveName); }
        }

        internal long? msExchRecipientTypeDetails
        {
            get { return GetLongValue(ExchangeAttributes.msExchRecipientTypeDetails); }
            set { SetLongValue(value, ExchangeAttributes.msExchRecipientTypeDetails); }
        }

        internal long? msExchRemoteRecipientType
        {
            get { return GetLongValue(ExchangeAttributes.msExchRemoteRecipientType); }
            set { SetLongValue(value, ExchangeAttributes.msExchRemoteRecipientType); }
        }

        // msExchRemoteRecipientType flags: 2 the archive is to be provisioned, 16 deprovisioned
        internal bool provisionArchive => ((msExchRemoteRecipientType ?? 0) & 2) != 0;

        internal bool deprovisionArchive => ((msExchRemoteRecipientType ?? 0) & 16) != 0;

        internal string GetAlias()
        {
            return GetValue<string>(ExchangeAttributes.sAMAccountName)?.ToLower();
        }

        internal virtual bool HasChanged => HasChanges;

        internal void CommitDirectoryChanges()
        {
            CommitChanges();
        }
    }
}
