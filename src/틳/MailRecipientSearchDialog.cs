using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Management.Automation;

namespace 틳
{
    // Finds the mail recipients of the directory by name or e-mail address; for delegates only users.
    public class MailRecipientSearchDialog : RecipientSearchDialog
    {
        internal bool isDelegateSearch;

        public MailRecipientSearchDialog(bool multiSelect) : base(multiSelect)
        {
            resultListBox.DisplayMember = "NameWithMail";
            this.Name = "SelectMailRecipients";
        }

        internal new DelegateRecipient[] GetSelectedRecipients()
        {
            return resultListBox.SelectedItems.Cast<DelegateRecipient>().ToArray();
        }

        protected override string Classes()
        {
            return (isDelegateSearch ? "(objectClass=user)" : base.Classes()) + "(mail=*)";
        }

        protected override object[] Results(IEnumerable<DirectoryEntry> entries)
        {
            return entries.Select(entry => Recipient(entry)).OrderBy(recipient => recipient.DisplayName).ToArray();
        }

        private static DelegateRecipient Recipient(DirectoryEntry entry)
        {
            string mail = (string)entry.Properties["mail"].Value;
            PSObject recipient = new PSObject();
            recipient.Members.Add(new PSNoteProperty("DisplayName", (string)entry.Properties["displayName"].Value ?? (string)entry.Properties["cn"].Value ?? mail));
            recipient.Members.Add(new PSNoteProperty("PrimarySmtpAddress", mail));
            recipient.Members.Add(new PSNoteProperty("Identity", mail));
            return new DelegateRecipient(recipient);
        }
    }
}
