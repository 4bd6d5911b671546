using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using 틳;

namespace MailboxDialogs
{
    // Converts the selected mailboxes to another type (Set-Mailbox -Type).
    public class MailboxTypeDialog : Form, ICustomFormActions
    {
        private static readonly KeyValuePair<string, string>[] types =
        {
            new KeyValuePair<string, string>("User mailbox", "UserMailbox"),
            new KeyValuePair<string, string>("Shared mailbox", "SharedMailbox"),
            new KeyValuePair<string, string>("Room mailbox", "RoomMailbox"),
            new KeyValuePair<string, string>("Equipment mailbox", "EquipmentMailbox")
        };

        private readonly ExchangeMailbox mailbox;

        private Label typeLabel;
        private ComboBox typeComboBox;

        public MailboxTypeDialog(UserCollection users)
        {
            InitializeComponent();
            UiHelper.SetDefaultBackColor(this);
            Text = users.GetCount() == 1 ? "Mailbox type - " + users[0].FullName : "Mailbox type - multiple users";
            mailbox = users.GetMailbox();
            typeComboBox.DisplayMember = "Key";
            typeComboBox.ValueMember = "Value";
            typeComboBox.DataSource = types.ToList();
            typeComboBox.SelectedValue = mailbox.RecipientTypeDetails ?? types[0].Value;
        }

        public void UpdateDataSource()
        {
            mailbox.SetType((string)typeComboBox.SelectedValue);
        }

        DialogResult ICustomFormActions.ShowCustomDialog()
        {
            return ShowDialog();
        }

        private void InitializeComponent()
        {
            this.typeLabel = new Label { Name = "typeLabel", Text = "Type:", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(50, 13) };
            this.typeComboBox = new ComboBox { Name = "typeComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(68, 12), Size = new System.Drawing.Size(180, 21) };
            this.SuspendLayout();
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.typeComboBox);
            RoomSettingsDialog.Frame(this, "MailboxType", 260, 83);
            this.ResumeLayout(false);
        }
    }
}
