using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DorneTraSnapIn;

namespace 틳
{
    /// <summary>
    /// Edits the e-mail addresses (proxyAddresses) and the target address of a directory object.
    /// </summary>
    internal class EmailAddressesDialog : Form
    {
        private static readonly Regex smtpAddress = new Regex(@"^[^@\s:]+@[^@\s]+\.[^@\s.]+$");

        private readonly ProxyAddressCollection addresses;
        private readonly ListBox listAddresses = new ListBox { Name = "listAddresses", Width = 320, Height = 130, IntegralHeight = false };
        private readonly TextBox textNewAddress = new TextBox { Name = "textNewAddress", Width = 320 };
        private readonly TextBox textTargetAddress = new TextBox { Name = "textTargetAddress", Width = 320 };

        public EmailAddressesDialog(ExchangeObjectBase item)
        {
            addresses = new ProxyAddressCollection(item.EmailAddresses.ToArray());
            Text = "E-mail Addresses - " + item.DisplayName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            Button add = new Button { Text = "Add", Name = "buttonAdd" };
            Button remove = new Button { Text = "Remove", Name = "buttonRemove" };
            Button primary = new Button { Text = "Set as Primary", Name = "buttonSetPrimary", AutoSize = true };
            Button ok = new Button { Text = "OK", Name = "buttonOK" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            add.Click += (s, e) => AddAddress();
            remove.Click += (s, e) => RemoveAddress();
            primary.Click += (s, e) => SetPrimary();
            ok.Click += (s, e) => Accept();

            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            panel.Controls.Add(new Label { Text = "E-mail addresses (the primary address of a type is in capitals):", AutoSize = true });
            panel.Controls.Add(listAddresses);
            panel.Controls.Add(Row(remove, primary));
            panel.Controls.Add(new Label { Text = "New address (address or type:address):", AutoSize = true });
            panel.Controls.Add(textNewAddress);
            panel.Controls.Add(Row(add));
            panel.Controls.Add(new Label { Text = "Target address:", AutoSize = true });
            panel.Controls.Add(textTargetAddress);
            panel.Controls.Add(Row(cancel, ok));
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;

            textTargetAddress.Text = item.TargetAddress;
            ShowAddresses();
            UiHelper.SetDefaultBackColor(this);
        }

        private static FlowLayoutPanel Row(params Control[] controls)
        {
            FlowLayoutPanel row = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Width = 320 };
            row.Controls.AddRange(controls);
            return row;
        }

        private void ShowAddresses()
        {
            listAddresses.Items.Clear();
            listAddresses.Items.AddRange(addresses.Select(a => a.ToString()).ToArray());
        }

        private static bool IsValid(string type, string address)
        {
            return type != MailObjectAddress.addressTypeSMTP ? address.Length > 0 : smtpAddress.IsMatch(address);
        }

        internal bool AddAddress()
        {
            MailObjectAddress address = MailObjectAddress.Parse(textNewAddress.Text.Trim());
            if (!IsValid(address.Type, address.Email))
            {
                ErrorReporter.Report("'" + textNewAddress.Text.Trim() + "' is not a valid e-mail address.", false);
                return false;
            }
            address.IsPrimary = !addresses.Any(a => a.Type == address.Type);
            addresses.Add(address);
            textNewAddress.Clear();
            ShowAddresses();
            return true;
        }

        private void RemoveAddress()
        {
            if (listAddresses.SelectedIndex < 0)
                return;
            MailObjectAddress removed = addresses[listAddresses.SelectedIndex];
            addresses.RemoveAt(listAddresses.SelectedIndex);
            MailObjectAddress next = addresses.FirstOrDefault(a => a.Type == removed.Type);
            if (removed.IsPrimary && next != null)
                next.IsPrimary = true;
            ShowAddresses();
        }

        private void SetPrimary()
        {
            if (listAddresses.SelectedIndex < 0)
                return;
            MailObjectAddress selected = addresses[listAddresses.SelectedIndex];
            foreach (MailObjectAddress address in addresses.Where(a => a.Type == selected.Type))
                address.IsPrimary = address == selected;
            ShowAddresses();
        }

        private void Accept()
        {
            string target = textTargetAddress.Text.Trim();
            MailObjectAddress address = MailObjectAddress.Parse(target);
            if (target.Length > 0 && !IsValid(address.Type, address.Email))
            {
                ErrorReporter.Report("'" + target + "' is not a valid target address.", false);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        internal ProxyAddressCollection GetEmailAddresses()
        {
            return addresses;
        }

        internal string GetTargetAddress()
        {
            return textTargetAddress.Text.Trim();
        }
    }
}
