using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Model;
using Pririza.DorneTra.Directory;

namespace Pririza.DorneTra
{
    /// <summary>
    /// Chooses a licence that the user does not have yet, with units left, to assign with its plans.
    /// </summary>
    internal class SetLicenseDialog : Form
    {
        private ListBox listBoxLicenses = new ListBox();
        private List<License> licenses;

        internal SetLicenseDialog(RecipientProfile user)
        {
            licenses = user.Licenses.Where(l => !l.Enabled && l.AvailableUnits > 0).ToList();
            listBoxLicenses.Items.AddRange(licenses.Select(l => (object)string.Format("{0} ({1} available)", l.DisplayName, l.AvailableUnits)).ToArray());
            if (licenses.Count > 0)
                listBoxLicenses.SelectedIndex = 0;
            DialogLayout.Build(this, "New license for " + user.FullName, listBoxLicenses);
        }

        internal string AssignLicense => listBoxLicenses.SelectedIndex < 0 ? null : licenses[listBoxLicenses.SelectedIndex].PartNumber;

        internal int FeatureCount => listBoxLicenses.SelectedIndex < 0 ? 0 : licenses[listBoxLicenses.SelectedIndex].Count(p => p.Active);
    }

    /// <summary>
    /// Sets which licences of the tenant the selected users have.
    /// </summary>
    internal class LicenseDialog : Form
    {
        private CheckedListBox checkedListBoxLicenses = new CheckedListBox();
        private List<License> licenses = new List<License>();

        internal LicenseDialog(string fullName, bool single)
        {
            checkedListBoxLicenses.CheckOnClick = true;
            DialogLayout.Build(this, single ? "Licenses of " + fullName : "Licenses of the selected users", checkedListBoxLicenses);
        }

        internal void SetLicenses(IEnumerable<License> available)
        {
            licenses = available.ToList();
            checkedListBoxLicenses.Items.Clear();
            foreach (License license in licenses)
                checkedListBoxLicenses.Items.Add(string.Format("{0} ({1} available)", license.DisplayName, license.AvailableUnits), license.Enabled);
        }

        internal string[] SelectedLicenses => checkedListBoxLicenses.CheckedIndices.Cast<int>().Select(i => licenses[i].PartNumber).ToArray();
    }

    /// <summary>
    /// Chooses the kind of mailbox that is created for the selected users.
    /// </summary>
    internal class SelectUserTypeDialog : Form
    {
        private static readonly string[] types = { MailObject.user, MailObject.shared, MailObject.room, MailObject.equipment };
        private ComboBox comboBoxType = new ComboBox();

        internal SelectUserTypeDialog()
        {
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.Items.AddRange(new object[] { "User mailbox", "Shared mailbox", "Room mailbox", "Equipment mailbox" });
            comboBoxType.SelectedIndex = 0;
            DialogLayout.Build(this, "Select user type", comboBoxType);
        }

        internal string SelectedType => types[comboBoxType.SelectedIndex];
    }

    internal static class DialogLayout
    {
        /// <summary>
        /// Lays out a small dialog: its one input above OK and Cancel.
        /// </summary>
        internal static void Build(Form form, string title, Control input)
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(136, 172), Size = new Size(75, 23) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(217, 172), Size = new Size(75, 23) };
            input.Location = new Point(12, 12);
            input.Size = new Size(280, 150);
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.ClientSize = new Size(304, 207);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.Controls.AddRange(new Control[] { input, ok, cancel });
        }
    }
}
