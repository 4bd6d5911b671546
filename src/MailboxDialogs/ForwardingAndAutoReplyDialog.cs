/*
 * A modal dialog for editing mail forwarding and automatic replies for the mailbox of a user
 * collection. The constructor fills the controls from that mailbox and binds the auto-reply
 * checkboxes and panels to a settings object built from the mailbox's own settings. OK runs a
 * chain of checks and closes only when every check passes. The caller must then call
 * UpdateDataSource to write the control values back to the mailbox. Help requests on input
 * controls at any depth go to one handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Runtime.Serialization;
using System.Management.Automation;
using 틳;
namespace MailboxDialogs
{
	public class ForwardingAndAutoReplyDialog: Form, 틳.ICustomFormActions
	{
		private ExchangeMailbox mailbox;
		/// <summary>
		/// Bound controls write into this object while the dialog is open. UpdateDataSource gives
		/// the mailbox a new AutoReplySettings built from it.
		/// </summary>
		private 틳.AutoReplySettings autoReplySettings;
		private bool isMultiple;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox forwardingAddressTextBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label forwardingAddressLabel;
		private System.Windows.Forms.Panel forwardingPanel;
		private System.Windows.Forms.CheckBox keepCopyCheckBox;
		private System.Windows.Forms.CheckBox forwardingCheckBox;
		private System.Windows.Forms.GroupBox forwardingGroupBox;
		private System.Windows.Forms.GroupBox autoReplyGroupBox;
		private System.Windows.Forms.ComboBox externalAudienceComboBox;
		private System.Windows.Forms.Label externalAudienceLabel;
		private System.Windows.Forms.Label internalMessageLabel;
		private System.Windows.Forms.Panel schedulePanel;
		private System.Windows.Forms.Label endLabel;
		private System.Windows.Forms.DateTimePicker endDatePicker;
		private System.Windows.Forms.Label startLabel;
		private System.Windows.Forms.DateTimePicker startDatePicker;
		private System.Windows.Forms.Panel autoReplyPanel;
		private System.Windows.Forms.CheckBox scheduledCheckBox;
		private System.Windows.Forms.CheckBox autoReplyEnabledCheckBox;
		private System.Windows.Forms.TextBox externalMessageTextBox;
		private System.Windows.Forms.TextBox internalMessageTextBox;
		private System.Windows.Forms.DateTimePicker endTimePicker;
		private System.Windows.Forms.DateTimePicker startTimePicker;
		/// <summary>
		/// Splits one moment across two pickers. The getter takes the day from the date picker and
		/// the clock time from the time picker. The setter gives both pickers the same value, and
		/// each custom format shows only its own part.
		/// </summary>
		private DateTime StartTime
		{
			get
			{
				return this.CombineDateAndTime(startDatePicker.Value, startTimePicker.Value);
			}
			set
			{
				startDatePicker.Value = (value);
				startTimePicker.Value = (value);
			}
		}
		private DateTime EndTime
		{
			get
			{
				return this.CombineDateAndTime(endDatePicker.Value, endTimePicker.Value);
			}
			set
			{
				endDatePicker.Value = (value);
				endTimePicker.Value = (value);
			}
		}
		/// <summary>
		/// The constructor sets which member of each pair the combo box displays and which it
		/// binds. OnOkClick compares the selected value with the third entry's value.
		/// </summary>
		private static readonly List<KeyValuePair<string, string>> externalAudienceOptions =
			new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>(a.hz.틷틦(), a.hz.튊틘()),
				new KeyValuePair<string, string>(a.hz.틷틓(), a.hz.틷튗()),
				new KeyValuePair<string, string>(a.hz.틚(), a.hz.튊티())
			};
		/// <summary>
		/// The mailbox is fetched once from users. The window title names the single user only when
		/// the count is exactly 1.
		/// </summary>
		public ForwardingAndAutoReplyDialog(틳.UserCollection users)
		{
			this.InitializeComponent();
			global::틳.UiHelper.SetDefaultBackColor(this);
			mailbox = users.GetMailbox();
			autoReplySettings = new 틳.AutoReplySettings(users.GetMailbox().AutoReplySettings);
			Text = (users.GetCount() == 1 ? a.hz.틃틖() + users[0].FullName : a.hz.틃틲());
			isMultiple = !(users.GetCount() == 1);
			forwardingAddressTextBox.Text = (mailbox.GetForwardingAddress());
			// Checking the box raises OnForwardingCheckedChanged, which enables forwardingPanel.
			// InitializeComponent leaves that panel disabled.
			forwardingCheckBox.Checked = (mailbox.GetForwardingAddress() != null);
			keepCopyCheckBox.Checked = (mailbox.GetDeliverToMailboxAndForward());
			// With OnPropertyChanged, the settings object updates as soon as a box is toggled. The
			// same settings property drives both a checkbox and a property of its panel.
			this.autoReplyEnabledCheckBox.DataBindings.Add(a.hz.틯튖(), autoReplySettings, a.hz.틃튖(), false, DataSourceUpdateMode.OnPropertyChanged);
			this.autoReplyPanel.DataBindings.Add(a.hz.틷(), autoReplySettings, a.hz.틃튖(), false, DataSourceUpdateMode.OnPropertyChanged);
			this.scheduledCheckBox.DataBindings.Add(a.hz.틯튖(), autoReplySettings, a.hz.틃튴(), false, DataSourceUpdateMode.OnPropertyChanged);
			this.schedulePanel.DataBindings.Add(a.hz.틷(), autoReplySettings, a.hz.틃튴(), false, DataSourceUpdateMode.OnPropertyChanged);
			startDatePicker.CustomFormat = (a.hz.틷틳() + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
			startTimePicker.CustomFormat = (CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
			endDatePicker.CustomFormat = (a.hz.틷틳() + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
			endTimePicker.CustomFormat = (CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
			// SpecifyKind marks the stored value as local without shifting its clock time.
			this.StartTime = DateTime.SpecifyKind(autoReplySettings.GetStartTime(), DateTimeKind.Local);
			this.EndTime = DateTime.SpecifyKind(autoReplySettings.GetEndTime(), DateTimeKind.Local);
			internalMessageTextBox.Text = (autoReplySettings.GetInternalMessage());
			externalMessageTextBox.Text = (autoReplySettings.GetExternalMessage());
			externalAudienceComboBox.DisplayMember = (a.hz.틎());
			externalAudienceComboBox.ValueMember = (a.hz.튟());
			externalAudienceComboBox.DataSource = externalAudienceOptions;
			externalAudienceComboBox.DataBindings.Add(a.hz.틎틑(), autoReplySettings, a.hz.튊튥(), false, DataSourceUpdateMode.OnPropertyChanged);
			externalMessageTextBox.DataBindings.Add(a.hz.틷(), autoReplySettings, a.hz.틷틝());
			this.AttachHelpHandlers(this);
		}
		/// <summary>
		/// Each check shows a message and returns at its first failure, which leaves the dialog
		/// open. Nothing is written to the mailbox here.
		/// </summary>
		private void OnOkClick(object sender, EventArgs e)
		{
			// The address is lowercased and one substring is replaced before validation. The
			// message shows this changed text, but UpdateDataSource stores the raw text.
			if (forwardingCheckBox.Checked && !global::틳.MailboxValidation.IsEmailAddress(forwardingAddressTextBox.Text.ToLower().Replace(a.hz.틝틺(), a.hz.틝튼()))) {
				MessageBox.Show(a.hz.틝틧() + forwardingAddressTextBox.Text.ToLower().Replace(
				a.hz.틝틺(), a.hz.틝튼()) + a.hz.틝튈(), a.hz.틝틔(), 
				MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// An internal message is required unless the reply mode equals the value returned by
			// a.hz.틚().
			if (autoReplySettings.GetReplyMode() != a.hz.틚() && string.IsNullOrEmpty(internalMessageTextBox.Text)) {
				MessageBox.Show(a.hz.틷팁(), a.hz.틷팄(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// An external message is required only when the selected audience is not the third
			// option's value.
			if (autoReplySettings.GetReplyMode() != a.hz.틚() && externalAudienceComboBox.SelectedValue.ToString() != a.hz.튊티() && string.IsNullOrEmpty(externalMessageTextBox.Text)) {
				MessageBox.Show(a.hz.틷틹(), a.hz.틷팄(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// For this mode the start must be strictly earlier than the end. Start and end both at
			// 09:00 on the same day give Compare 0, so the check rejects them.
			if (autoReplySettings.GetReplyMode() == a.hz.튊튚() && DateTime.Compare(this.StartTime, this.EndTime) >= 0) {
				MessageBox.Show(a.hz.틷틆(), a.hz.틷튧(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// The end must also be later than the current local time.
			if (autoReplySettings.GetReplyMode() == a.hz.튊튚() && DateTime.Compare(DateTime.Now, this.EndTime) >= 0) {
				MessageBox.Show(a.hz.틷튤(), a.hz.틷튧(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			DialogResult = (DialogResult.OK);
			Close();
		}
		/// <summary>
		/// Called after a successful OK. Clearing the forwarding checkbox drops the address and the
		/// keep-copy flag, whatever the text box holds. The message texts and times are copied from
		/// the controls explicitly before the new settings object goes to the mailbox.
		/// </summary>
		public void UpdateDataSource()
		{
			if (forwardingCheckBox.Checked) {
				mailbox.SetForwardingAddress(forwardingAddressTextBox.Text);
				mailbox.SetDeliverToMailboxAndForward(keepCopyCheckBox.Checked);
			}
			else {
				mailbox.SetForwardingAddress(null);
				mailbox.SetDeliverToMailboxAndForward(false);
			}
			autoReplySettings.SetInternalMessage(internalMessageTextBox.Text);
			autoReplySettings.SetExternalMessage(externalMessageTextBox.Text);
			autoReplySettings.SetStartTime(this.StartTime);
			autoReplySettings.SetEndTime(this.EndTime);
			mailbox.AutoReplySettings = new 틳.AutoReplySettings(autoReplySettings);
		}
		private void OnForwardingCheckedChanged(object sender, EventArgs e)
		{
			forwardingPanel.Enabled = (forwardingCheckBox.Checked);
		}
		/// <summary>
		/// The kind comes from date. A date of D at 00:00 and a time reading 14:30 on some other
		/// day give D at 14:30.
		/// </summary>
		private DateTime CombineDateAndTime(DateTime date, DateTime time)
		{
			return date.Date.Add(time.TimeOfDay);

		}
		/// <summary>
		/// Depth-first walk, so controls nested in panels and group boxes also get the handler.
		/// </summary>
		private void AttachHelpHandlers(Control parent)
		{
			foreach (Control child in parent.Controls) {
				if (this.SupportsHelp(child)) {
					child.HelpRequested += new HelpEventHandler(this.OnHelpRequested);
				}
				if (child.HasChildren) {
					this.AttachHelpHandlers(child);
				}
			}
		}
		/// <summary>
		/// Only input controls take help, so labels, buttons, panels and group boxes are skipped.
		/// </summary>
		private bool SupportsHelp(Control control)
		{
			return control is TextBox || control is CheckBox || control is ComboBox || control is ComboBox || control is DateTimePicker;
		}
		/// <summary>
		/// Maps the sender's control name to a target passed to Process.Start. A name that matches
		/// nothing starts nothing.
		/// </summary>
		private void OnHelpRequested(object sender, HelpEventArgs e)
		{
			string name = ((Control) sender).Name;
			if (name == a.hz.틷튊() || name == a.hz.틷트() || name == a.hz.틷틯()) {
				Process.Start(a.hz.틷튩());
			}
			else if (name == a.hz.틷틎() || name == a.hz.틷튒()) {
				Process.Start(a.hz.틷틋());
			}
			else if (name == a.hz.틷틃() || name == a.hz.틷틷() || name == a.hz.틷틚() || name == a.hz.틷튟()) {
				Process.Start(a.hz.틷틺());
			}
			else if (name == a.hz.틷튉()) {
				Process.Start(a.hz.틷튼());
			}
			else if (name == a.hz.틷틪()) {
				Process.Start(a.hz.틷틠());
			}
			else if (name == a.hz.틷튰()) {
				Process.Start(a.hz.틷틒());
			}
			
			// Marking the event handled in every case stops the request from going on to the
			// parent control.
			e.Handled = true;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The cancel button carries DialogResult.Cancel and closes the form directly. The OK
		/// button has none, so OK closes only through OnOkClick.
		/// </summary>
		private void InitializeComponent()
		{
			this.forwardingAddressTextBox = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.forwardingAddressLabel = new System.Windows.Forms.Label();
			this.forwardingPanel = new System.Windows.Forms.Panel();
			this.keepCopyCheckBox = new System.Windows.Forms.CheckBox();
			this.forwardingCheckBox = new System.Windows.Forms.CheckBox();
			this.forwardingGroupBox = new System.Windows.Forms.GroupBox();
			this.autoReplyGroupBox = new System.Windows.Forms.GroupBox();
			this.autoReplyPanel = new System.Windows.Forms.Panel();
			this.externalMessageTextBox = new System.Windows.Forms.TextBox();
			this.internalMessageTextBox = new System.Windows.Forms.TextBox();
			this.externalAudienceComboBox = new System.Windows.Forms.ComboBox();
			this.externalAudienceLabel = new System.Windows.Forms.Label();
			this.internalMessageLabel = new System.Windows.Forms.Label();
			this.schedulePanel = new System.Windows.Forms.Panel();
			this.endTimePicker = new System.Windows.Forms.DateTimePicker();
			this.startTimePicker = new System.Windows.Forms.DateTimePicker();
			this.endLabel = new System.Windows.Forms.Label();
			this.endDatePicker = new System.Windows.Forms.DateTimePicker();
			this.startLabel = new System.Windows.Forms.Label();
			this.startDatePicker = new System.Windows.Forms.DateTimePicker();
			this.scheduledCheckBox = new System.Windows.Forms.CheckBox();
			this.autoReplyEnabledCheckBox = new System.Windows.Forms.CheckBox();
			this.forwardingPanel.SuspendLayout();
			this.forwardingGroupBox.SuspendLayout();
			this.autoReplyGroupBox.SuspendLayout();
			this.autoReplyPanel.SuspendLayout();
			this.schedulePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// forwardingAddressTextBox
			// 
			this.forwardingAddressTextBox.Location = new System.Drawing.Point(117, 4);
			this.forwardingAddressTextBox.Name = a.hz.틷트();
			this.forwardingAddressTextBox.Size = new System.Drawing.Size(208, 20);
			this.forwardingAddressTextBox.TabIndex = 0;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(285, 539);
			this.cancelButton.Name = a.hz.틠();
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = a.hz.틒();
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(204, 539);
			this.okButton.Name = a.hz.틪();
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = a.hz.튩();
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OnOkClick);
			// 
			// forwardingAddressLabel
			// 
			this.forwardingAddressLabel.AutoSize = true;
			this.forwardingAddressLabel.Location = new System.Drawing.Point(9, 7);
			this.forwardingAddressLabel.Name = a.hz.튠();
			this.forwardingAddressLabel.Size = new System.Drawing.Size(102, 13);
			this.forwardingAddressLabel.TabIndex = 0;
			this.forwardingAddressLabel.Text = a.hz.틷튲();
			// 
			// forwardingPanel
			// 
			this.forwardingPanel.Controls.Add(this.keepCopyCheckBox);
			this.forwardingPanel.Controls.Add(this.forwardingAddressTextBox);
			this.forwardingPanel.Controls.Add(this.forwardingAddressLabel);
			this.forwardingPanel.Enabled = false;
			this.forwardingPanel.Location = new System.Drawing.Point(6, 42);
			this.forwardingPanel.Name = a.hz.틷튌();
			this.forwardingPanel.Size = new System.Drawing.Size(338, 50);
			this.forwardingPanel.TabIndex = 1;
			// 
			// keepCopyCheckBox
			// 
			this.keepCopyCheckBox.AutoSize = true;
			this.keepCopyCheckBox.Location = new System.Drawing.Point(12, 30);
			this.keepCopyCheckBox.Name = a.hz.틷틯();
			this.keepCopyCheckBox.Size = new System.Drawing.Size(243, 17);
			this.keepCopyCheckBox.TabIndex = 1;
			this.keepCopyCheckBox.Text = a.hz.틷튐();
			this.keepCopyCheckBox.UseVisualStyleBackColor = true;
			// 
			// forwardingCheckBox
			// 
			this.forwardingCheckBox.AutoSize = true;
			this.forwardingCheckBox.Location = new System.Drawing.Point(6, 19);
			this.forwardingCheckBox.Name = a.hz.틷튊();
			this.forwardingCheckBox.Size = new System.Drawing.Size(111, 17);
			this.forwardingCheckBox.TabIndex = 0;
			this.forwardingCheckBox.Text = a.hz.틷특();
			this.forwardingCheckBox.UseVisualStyleBackColor = true;
			this.forwardingCheckBox.CheckedChanged += new System.EventHandler(this.OnForwardingCheckedChanged);
			// 
			// forwardingGroupBox
			// 
			this.forwardingGroupBox.Controls.Add(this.forwardingCheckBox);
			this.forwardingGroupBox.Controls.Add(this.forwardingPanel);
			this.forwardingGroupBox.Location = new System.Drawing.Point(12, 15);
			this.forwardingGroupBox.Name = a.hz.튲();
			this.forwardingGroupBox.Size = new System.Drawing.Size(348, 98);
			this.forwardingGroupBox.TabIndex = 0;
			this.forwardingGroupBox.TabStop = false;
			this.forwardingGroupBox.Text = a.hz.틷튡();
			// 
			// autoReplyGroupBox
			// 
			this.autoReplyGroupBox.Controls.Add(this.autoReplyPanel);
			this.autoReplyGroupBox.Controls.Add(this.autoReplyEnabledCheckBox);
			this.autoReplyGroupBox.Location = new System.Drawing.Point(12, 128);
			this.autoReplyGroupBox.Name = a.hz.틷튮();
			this.autoReplyGroupBox.Size = new System.Drawing.Size(348, 381);
			this.autoReplyGroupBox.TabIndex = 1;
			this.autoReplyGroupBox.TabStop = false;
			this.autoReplyGroupBox.Text = a.hz.틷틧();
			// 
			// autoReplyPanel
			// 
			this.autoReplyPanel.Controls.Add(this.externalMessageTextBox);
			this.autoReplyPanel.Controls.Add(this.internalMessageTextBox);
			this.autoReplyPanel.Controls.Add(this.externalAudienceComboBox);
			this.autoReplyPanel.Controls.Add(this.externalAudienceLabel);
			this.autoReplyPanel.Controls.Add(this.internalMessageLabel);
			this.autoReplyPanel.Controls.Add(this.schedulePanel);
			this.autoReplyPanel.Controls.Add(this.scheduledCheckBox);
			this.autoReplyPanel.Location = new System.Drawing.Point(6, 43);
			this.autoReplyPanel.Name = a.hz.틷튈();
			this.autoReplyPanel.Size = new System.Drawing.Size(338, 332);
			this.autoReplyPanel.TabIndex = 1;
			// 
			// externalMessageTextBox
			// 
			this.externalMessageTextBox.AcceptsReturn = true;
			this.externalMessageTextBox.AcceptsTab = true;
			this.externalMessageTextBox.Location = new System.Drawing.Point(10, 250);
			this.externalMessageTextBox.MaxLength = 128000;
			this.externalMessageTextBox.Multiline = true;
			this.externalMessageTextBox.Name = a.hz.틷튰();
			this.externalMessageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.externalMessageTextBox.Size = new System.Drawing.Size(315, 74);
			this.externalMessageTextBox.TabIndex = 5;
			// 
			// internalMessageTextBox
			// 
			this.internalMessageTextBox.AcceptsReturn = true;
			this.internalMessageTextBox.AcceptsTab = true;
			this.internalMessageTextBox.Location = new System.Drawing.Point(10, 136);
			this.internalMessageTextBox.MaxLength = 128000;
			this.internalMessageTextBox.Multiline = true;
			this.internalMessageTextBox.Name = a.hz.틷튉();
			this.internalMessageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.internalMessageTextBox.Size = new System.Drawing.Size(315, 74);
			this.internalMessageTextBox.TabIndex = 3;
			// 
			// externalAudienceComboBox
			// 
			this.externalAudienceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.externalAudienceComboBox.FormattingEnabled = true;
			this.externalAudienceComboBox.Location = new System.Drawing.Point(189, 221);
			this.externalAudienceComboBox.Name = a.hz.틷틪();
			this.externalAudienceComboBox.Size = new System.Drawing.Size(136, 21);
			this.externalAudienceComboBox.TabIndex = 4;
			// 
			// externalAudienceLabel
			// 
			this.externalAudienceLabel.AutoSize = true;
			this.externalAudienceLabel.Location = new System.Drawing.Point(7, 224);
			this.externalAudienceLabel.Name = a.hz.틝튛();
			this.externalAudienceLabel.Size = new System.Drawing.Size(182, 13);
			this.externalAudienceLabel.TabIndex = 4;
			this.externalAudienceLabel.Text = a.hz.틷틔();
			// 
			// internalMessageLabel
			// 
			this.internalMessageLabel.AutoSize = true;
			this.internalMessageLabel.Location = new System.Drawing.Point(7, 117);
			this.internalMessageLabel.Name = a.hz.틷틞();
			this.internalMessageLabel.Size = new System.Drawing.Size(179, 13);
			this.internalMessageLabel.TabIndex = 2;
			this.internalMessageLabel.Text = a.hz.틷튱();
			// 
			// schedulePanel
			// 
			this.schedulePanel.Controls.Add(this.endTimePicker);
			this.schedulePanel.Controls.Add(this.startTimePicker);
			this.schedulePanel.Controls.Add(this.endLabel);
			this.schedulePanel.Controls.Add(this.endDatePicker);
			this.schedulePanel.Controls.Add(this.startLabel);
			this.schedulePanel.Controls.Add(this.startDatePicker);
			this.schedulePanel.Location = new System.Drawing.Point(10, 36);
			this.schedulePanel.Name = a.hz.틷틿();
			this.schedulePanel.Size = new System.Drawing.Size(320, 68);
			this.schedulePanel.TabIndex = 1;
			// 
			// endTimePicker
			// 
			this.endTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.endTimePicker.Location = new System.Drawing.Point(232, 37);
			this.endTimePicker.Name = a.hz.틷튟();
			this.endTimePicker.ShowUpDown = true;
			this.endTimePicker.Size = new System.Drawing.Size(83, 20);
			this.endTimePicker.TabIndex = 3;
			// 
			// startTimePicker
			// 
			this.startTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.startTimePicker.Location = new System.Drawing.Point(232, 10);
			this.startTimePicker.Name = a.hz.틷틷();
			this.startTimePicker.ShowUpDown = true;
			this.startTimePicker.Size = new System.Drawing.Size(83, 20);
			this.startTimePicker.TabIndex = 1;
			// 
			// endLabel
			// 
			this.endLabel.AutoSize = true;
			this.endLabel.Location = new System.Drawing.Point(4, 40);
			this.endLabel.Name = a.hz.틷튣();
			this.endLabel.Size = new System.Drawing.Size(51, 13);
			this.endLabel.TabIndex = 3;
			this.endLabel.Text = a.hz.틷틱();
			// 
			// endDatePicker
			// 
			this.endDatePicker.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.endDatePicker.Location = new System.Drawing.Point(61, 37);
			this.endDatePicker.Name = a.hz.틷틚();
			this.endDatePicker.Size = new System.Drawing.Size(161, 20);
			this.endDatePicker.TabIndex = 2;
			// 
			// startLabel
			// 
			this.startLabel.AutoSize = true;
			this.startLabel.Location = new System.Drawing.Point(4, 13);
			this.startLabel.Name = a.hz.틷튛();
			this.startLabel.Size = new System.Drawing.Size(54, 13);
			this.startLabel.TabIndex = 1;
			this.startLabel.Text = a.hz.틷틕();
			// 
			// startDatePicker
			// 
			this.startDatePicker.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.startDatePicker.Location = new System.Drawing.Point(61, 10);
			this.startDatePicker.Name = a.hz.틷틃();
			this.startDatePicker.Size = new System.Drawing.Size(161, 20);
			this.startDatePicker.TabIndex = 0;
			// 
			// scheduledCheckBox
			// 
			this.scheduledCheckBox.AutoSize = true;
			this.scheduledCheckBox.Location = new System.Drawing.Point(10, 13);
			this.scheduledCheckBox.Name = a.hz.틷튒();
			this.scheduledCheckBox.Size = new System.Drawing.Size(153, 17);
			this.scheduledCheckBox.TabIndex = 0;
			this.scheduledCheckBox.Text = a.hz.틷틍();
			this.scheduledCheckBox.UseVisualStyleBackColor = true;
			// 
			// autoReplyEnabledCheckBox
			// 
			this.autoReplyEnabledCheckBox.AutoSize = true;
			this.autoReplyEnabledCheckBox.Location = new System.Drawing.Point(6, 19);
			this.autoReplyEnabledCheckBox.Name = a.hz.틷틎();
			this.autoReplyEnabledCheckBox.Size = new System.Drawing.Size(141, 17);
			this.autoReplyEnabledCheckBox.TabIndex = 0;
			this.autoReplyEnabledCheckBox.Text = a.hz.틷틵();
			this.autoReplyEnabledCheckBox.UseVisualStyleBackColor = true;
			// 
			// ForwardingAndAutoReplyDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(372, 574);
			this.Controls.Add(this.autoReplyGroupBox);
			this.Controls.Add(this.forwardingGroupBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = a.hz.틷튳();
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = a.hz.틷틏();
			this.forwardingPanel.ResumeLayout(false);
			this.forwardingPanel.PerformLayout();
			this.forwardingGroupBox.ResumeLayout(false);
			this.forwardingGroupBox.PerformLayout();
			this.autoReplyGroupBox.ResumeLayout(false);
			this.autoReplyGroupBox.PerformLayout();
			this.autoReplyPanel.ResumeLayout(false);
			this.autoReplyPanel.PerformLayout();
			this.schedulePanel.ResumeLayout(false);
			this.schedulePanel.PerformLayout();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Explicit interface member that shows the form modally and returns the result that
		/// OnOkClick or the cancel button set.
		/// </summary>
		DialogResult 틳.ICustomFormActions.ShowCustomDialog()
		{
			return ShowDialog();
		}
	}
}
