using System.DirectoryServices;
using DorneTraSnapIn;

namespace 틳
{
    // The directory side of a contact: the Exchange attributes of its directory entry.
    public abstract class 튫 : ExchangeObjectBase
    {
        protected 튫(DirectoryEntry entry) : base(entry)
        {
        }

        // proxyAddresses
        internal ProxyAddressCollection 팁()
        {
            return EmailAddresses;
        }

        internal void 틳(ProxyAddressCollection addresses)
        {
            EmailAddresses = addresses;
        }

        // The contact's identity in Exchange Online: its primary SMTP address
        internal string 팄()
        {
            return PrimarySmtpAddress;
        }

        // Whether Azure AD Connect synchronizes the contact (it skips objects whose adminDescription starts with User_ or Group_)
        internal bool 틳()
        {
            return AdminDescription == null || !(AdminDescription.StartsWith("User_") || AdminDescription.StartsWith("Group_"));
        }

        // mail
        internal string 틝()
        {
            return GetValue<string>(ExchangeAttributes.mail);
        }

        internal void 틳(string mail)
        {
            SetValue(mail, ExchangeAttributes.mail);
        }
    }
}
