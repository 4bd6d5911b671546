using System.DirectoryServices;
using DorneTraSnapIn;

namespace 틳
{
    // The directory side of a group: the Exchange attributes of its directory entry.
    public abstract class 틌 : ExchangeObjectBase
    {
        protected 틌(DirectoryEntry entry) : base(entry)
        {
        }

        // Senders accepted: authOrig and dLMemSubmitPerms
        internal string[] 틃()
        {
            return GetStringArrayValue(ExchangeAttributes.authOrig);
        }

        internal string[] 틷()
        {
            return GetStringArrayValue(ExchangeAttributes.dLMemSubmitPerms);
        }

        // Senders rejected: unauthOrig and dLMemRejectPerms
        internal string[] 틚()
        {
            return GetStringArrayValue(ExchangeAttributes.unauthOrig);
        }

        internal string[] 튉()
        {
            return GetStringArrayValue(ExchangeAttributes.dLMemRejectPerms);
        }

        // proxyAddresses
        internal ProxyAddressCollection 틠()
        {
            return EmailAddresses;
        }

        internal void 틳(ProxyAddressCollection addresses)
        {
            EmailAddresses = addresses;
        }

        // msExchRecipientDisplayType and msExchVersion
        internal int? 튩()
        {
            return msExchRecipientDisplayType;
        }

        internal void 틳(int? displayType)
        {
            msExchRecipientDisplayType = displayType;
        }

        internal void 틳(long? version)
        {
            msExchVersion = version;
        }

        // Whether Azure AD Connect synchronizes the group (it skips objects whose adminDescription starts with User_ or Group_)
        internal bool 틳()
        {
            return AdminDescription == null || !(AdminDescription.StartsWith("User_") || AdminDescription.StartsWith("Group_"));
        }

        // The group's identity in Exchange Online: its primary SMTP address
        internal string 틒()
        {
            return PrimarySmtpAddress;
        }

        // The group's security identifier, which Microsoft Graph keeps as onPremisesSecurityIdentifier
        internal string 팁()
        {
            return GetStringSid(ExchangeAttributes.objectSid);
        }

        // The names an alias and a display name are made from
        internal string 튧()
        {
            return GetValue<string>(ExchangeAttributes.sAMAccountName);
        }

        internal string 틹()
        {
            return CN;
        }

        // managedBy and msExchCoManagedByLink
        internal string 틎()
        {
            return GetValue<string>(ExchangeAttributes.managedBy);
        }

        internal void 팁(string manager)
        {
            SetValue(manager, ExchangeAttributes.managedBy);
        }

        internal string[] 튒()
        {
            return GetStringArrayValue(ExchangeAttributes.msExchCoManagedByLink);
        }

        // 1 for a distribution group, 0 for a security group (groupType has its highest bit set)
        internal int 튼()
        {
            return GetValue<int>(ExchangeAttributes.groupType) < 0 ? 0 : 1;
        }

        internal void 틝(bool requireAuthentication)
        {
            SetValue(requireAuthentication, ExchangeAttributes.msExchRequireAuthToSendTo);
        }

        internal void 팁(bool reportToOriginator)
        {
            SetValue(reportToOriginator, ExchangeAttributes.reportToOriginator);
        }

        // mail
        internal string 튤()
        {
            return GetValue<string>(ExchangeAttributes.mail);
        }

        internal void 틳(string mail)
        {
            SetValue(mail, ExchangeAttributes.mail);
        }
    }
}
