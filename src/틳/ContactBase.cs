using System.DirectoryServices;
using DorneTraSnapIn;

namespace 틳
{
    // The directory side of a contact: the Exchange attributes of its directory entry.
    public abstract class ContactBase : ExchangeObjectBase
    {
        protected ContactBase(DirectoryEntry entry) : base(entry)
        {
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

        // The contact's identity in Exchange Online: its primary SMTP address
        internal string GetPrimarySmtpAddress()
        {
            return PrimarySmtpAddress;
        }

        // Whether Azure AD Connect synchronizes the contact (it skips objects whose adminDescription starts with User_ or Group_)
        internal bool IsSyncedByAadConnect()
        {
            return AdminDescription == null || !(AdminDescription.StartsWith("User_") || AdminDescription.StartsWith("Group_"));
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
