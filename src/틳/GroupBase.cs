using System.DirectoryServices;
using DorneTraSnapIn;

namespace 틳
{
    // The directory side of a group: the Exchange attributes of its directory entry.
    public abstract class GroupBase : ExchangeObjectBase
    {
        protected GroupBase(DirectoryEntry entry) : base(entry)
        {
        }

        // Senders accepted: authOrig and dLMemSubmitPerms
        internal string[] GetAcceptedSenders()
        {
            return GetStringArrayValue(ExchangeAttributes.authOrig);
        }

        internal string[] GetAcceptedSenderGroups()
        {
            return GetStringArrayValue(ExchangeAttributes.dLMemSubmitPerms);
        }

        // Senders rejected: unauthOrig and dLMemRejectPerms
        internal string[] GetRejectedSenders()
        {
            return GetStringArrayValue(ExchangeAttributes.unauthOrig);
        }

        internal string[] GetRejectedSenderGroups()
        {
            return GetStringArrayValue(ExchangeAttributes.dLMemRejectPerms);
        }

        // proxyAddresses
        internal ProxyAddressCollection GetEmailAddresses()
        {
            return EmailAddresses;
        }

        internal void SetEmailAddresses(ProxyAddressCollection addresses)
        {
            EmailAddresses = addresses;
        }

        // msExchRecipientDisplayType and msExchVersion
        internal int? GetRecipientDisplayType()
        {
            return msExchRecipientDisplayType;
        }

        internal void SetRecipientDisplayType(int? displayType)
        {
            msExchRecipientDisplayType = displayType;
        }

        internal void SetExchangeVersion(long? version)
        {
            msExchVersion = version;
        }

        // Whether Azure AD Connect synchronizes the group (it skips objects whose adminDescription starts with User_ or Group_)
        internal bool IsSyncedByAadConnect()
        {
            return AdminDescription == null || !(AdminDescription.StartsWith("User_") || AdminDescription.StartsWith("Group_"));
        }

        // The group's identity in Exchange Online: its primary SMTP address
        internal string GetPrimarySmtpAddress()
        {
            return PrimarySmtpAddress;
        }

        // The group's security identifier, which Microsoft Graph keeps as onPremisesSecurityIdentifier
        internal string GetSecurityIdentifier()
        {
            return GetStringSid(ExchangeAttributes.objectSid);
        }

        // The names an alias and a display name are made from
        internal string GetSamAccountName()
        {
            return GetValue<string>(ExchangeAttributes.sAMAccountName);
        }

        internal string GetCommonName()
        {
            return CN;
        }

        // managedBy and msExchCoManagedByLink
        internal string GetManagedBy()
        {
            return GetValue<string>(ExchangeAttributes.managedBy);
        }

        internal void SetManagedBy(string manager)
        {
            SetValue(manager, ExchangeAttributes.managedBy);
        }

        internal string[] GetCoManagedBy()
        {
            return GetStringArrayValue(ExchangeAttributes.msExchCoManagedByLink);
        }

        // 1 for a distribution group, 0 for a security group (groupType has its highest bit set)
        internal int GetDistributionGroupFlag()
        {
            return GetValue<int>(ExchangeAttributes.groupType) < 0 ? 0 : 1;
        }

        internal void SetRequireSenderAuthentication(bool requireAuthentication)
        {
            SetValue(requireAuthentication, ExchangeAttributes.msExchRequireAuthToSendTo);
        }

        internal void SetReportToOriginator(bool reportToOriginator)
        {
            SetValue(reportToOriginator, ExchangeAttributes.reportToOriginator);
        }

        // mail
        internal string GetMail()
        {
            return GetValue<string>(ExchangeAttributes.mail);
        }

        internal void SetMail(string mail)
        {
            SetValue(mail, ExchangeAttributes.mail);
        }
    }
}
