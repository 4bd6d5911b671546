namespace DorneTra
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Exchange365;
    using Helpers;
    using ICustomFormActions = global::틳.ICustomFormActions;

    /// <summary>
    /// This form allows the user to configure the size limits or quotas
    /// for one or more mailboxes, using human-readable values.
    /// </summary>
    public partial class MailboxPermissionProperties : Form, ICustomFormActions
    {
        /// <summary>
        /// Initializes a new instance of the MailboxPermissionProperties class.
        /// </summary>
        /// <param name="mailboxes">The mailboxes to configure (or just one).</param>
        public MailboxPermissionProperties(IFormMailbox mailboxes)
        {
            this.InitializeComponent();

            global::틳.UiHelper.SetDefaultBackColor(this);

            // collect all textboxes into an array
            this.textboxes = (from control in this.Controls.OfType<TextBox>() orderby control.TabIndex select control).ToArray();

            // Set Window caption
            this.Text = mailboxes.Count() == 1 ? (Globalization.mbxProperties + mailboxes[0].FullName) : Globalization.mbxPropertiesMultiple;

            this.mailbox = mailboxes.GetMailboxDetails();
            // Kept so UpdateQuotaFields can decide on every radio change whether to show the
            // status text.
            this.singleMailbox = mailboxes.Count() == 1;

            // The progress bar keeps its default range of 0 to 100. The cast truncates, so 42.9
            // shows as 42, and a value outside that range makes the Value setter throw.
            if (this.singleMailbox)
            {
                // current usage of the mailbox
                this.prgOperation.Value = (int)this.mailbox.GetTotalItemSize().Value;
                this.lblStatus.Text = this.mailbox.GetStatusText();
            }
            else
            {
                // Usage and status describe a single mailbox, so they are blanked when several are
                // selected.
                this.lblDetails.Enabled = false;
                this.prgOperation.Enabled = false;
                this.prgOperation.Value = 0;
                this.lblStatus.Text = string.Empty;
            }

            // default or custom quotas
            this.radioDay.Checked = this.mailbox.GetUseQuotaDefaults();
            // radioDay checked means the default quotas are used, and radioWeek means custom ones.
            this.radioWeek.Checked = !this.mailbox.GetUseQuotaDefaults();
            // Setting Checked raises CheckedChanged, which already refreshes the fields. This call
            // covers the case where no event fires.
            this.UpdateQuotaFields();
        }

        #region TextChanged events

        /// <summary>
        /// Handle CheckedChanged events of the radio buttons (called by controls)
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="args">associated arguments</param>
        private void radio_CheckedChanged(object sender, EventArgs args)
        {
            this.UpdateQuotaFields();
        }

        /// <summary>
        /// Show the default or the custom quotas in the size fields.
        /// </summary>
        private void UpdateQuotaFields()
        {
            // The size fields are editable only for custom quotas.
            this.messageGoalX.Enabled = !this.radioDay.Checked;
            this.messageWarnX.Enabled = !this.radioDay.Checked;
            this.messageMaxX.Enabled = !this.radioDay.Checked;

            // messageMaxX holds the issue warning quota, messageWarnX the prohibit send quota and
            // messageGoalX the prohibit send and receive quota. UpdateDataSource reads them back
            // in the same mapping. Switching the radio buttons overwrites any typed value.
            this.messageMaxX.Text = this.radioDay.Checked ? this.mailbox.GetDefaultIssueWarningQuota().ToString() : this.mailbox.GetIssueWarningQuota().ToString();
            this.messageWarnX.Text = this.radioDay.Checked ? this.mailbox.GetDefaultProhibitSendQuota().ToString() : this.mailbox.GetProhibitSendQuota().ToString();
            this.messageGoalX.Text = this.radioDay.Checked ? this.mailbox.GetDefaultProhibitSendReceiveQuota().ToString() : this.mailbox.GetProhibitSendReceiveQuota().ToString();

            this.lblStatus.Text = this.singleMailbox ? this.mailbox.GetStatusText() : string.Empty;
        }

        // Only allow digits and a single decimal separator
        private void quotaTextBox_KeyPress(object sender, KeyPressEventArgs args)
        {
            // char.Parse throws FormatException if the culture's separator is longer than one
            // character.
            char decimalSeparator = char.Parse(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            // Control characters such as Backspace pass through.
            if ((!char.IsControl(args.KeyChar)) && (!char.IsDigit(args.KeyChar)) && (args.KeyChar != decimalSeparator))
            {
                args.Handled = true;
            }

            // only one decimal separator is allowed
            if ((args.KeyChar == decimalSeparator) && ((sender as TextBox).Text.IndexOf(decimalSeparator) > -1))
            {
                args.Handled = true;
            }
        }

        #endregion text changed events
        #region Custom FormClosing operations

        /// <summary>
        /// Update Data source before form closes.
        /// </summary>
        public void UpdateDataSource()
        {
            // write back the settings into the mailboxes
            mailbox.SetUseQuotaDefaults(radioDay.Checked);

            // no need to update the limits when the defaults are used
            if (!mailbox.GetUseQuotaDefaults())
            {
                // float.Parse uses the current culture, which matches the key filter. All three
                // values are parsed before any is set, so one invalid or empty field leaves all
                // three limits unchanged. The use-defaults flag has already been written by then.
                try
                {
                    float issueWarningQuota = float.Parse(messageMaxX.Text);
                    float prohibitSendQuota = float.Parse(messageWarnX.Text);
                    float prohibitSendReceiveQuota = float.Parse(messageGoalX.Text);

                    mailbox.SetIssueWarningQuota(issueWarningQuota);
                    mailbox.SetProhibitSendQuota(prohibitSendQuota);
                    mailbox.SetProhibitSendReceiveQuota(prohibitSendReceiveQuota);
                }
                catch (Exception)
                {
                    // The error is reported and not rethrown.
                    global::틳.ErrorReporter.Report(Globalization.invalidQuotaMessage, false);
                }
            }
        }

        /// <summary>
        /// Shows the form as a modal dialog.
        /// </summary>
        /// <returns>The dialog result.</returns>
        DialogResult ICustomFormActions.ShowCustomDialog()
        {
            return this.ShowDialog();
        }

        #endregion Custom FormClosing operations
    }
}
