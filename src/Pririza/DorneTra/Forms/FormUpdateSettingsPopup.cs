using Pririza.DorneTra;
using Pririza.DorneTra.Office365;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using 틳;

namespace Pririza.DorneTra.Forms
{
	public class FormUpdateSettingsPopup : Form
	{
		private bool newVersionAvailable;

		private bool showSettings;

		private global::System.ComponentModel.IContainer components;

		private Button buttonOk;

		private Label labelUpdateSetting;

		private ComboBox comboBoxUpdateSetting;

		private Label labelStatus;

		private GroupBox groupBoxVersion;

		private Label labelLatestVersionValue;

		private Label labelCurrentVersionValue;

		private Label labelLatestVersion;

		private Label labelCurrentVersion;

		private LinkLabel linkLabelDownload;

		private Label labelDownloadInfo;

		private Button buttonCancel;

		internal UpdateSetting? SelectedUpdateSetting { get; set; }

		public FormUpdateSettingsPopup(bool showUpdateSettings)
		{
			InitializeComponent();
			UiHelper.SetDefaultBackColor(this);
			showSettings = showUpdateSettings;
			try
			{
				if (!string.IsNullOrEmpty(Pririza.DorneTra.Properties.Settings.Default.VersionLatest) && Utility.ParseVersion(Pririza.DorneTra.Properties.Settings.Default.VersionLatest) > Utility.ParseVersion(Pririza.DorneTra.Properties.Settings.Default.Version))
				{
					newVersionAvailable = true;
				}
				base.Text = ((!showSettings) ? a.hz.튣() : a.hz.틱());
				labelUpdateSetting.Text = ((!showSettings) ? a.hz.튊() : a.hz.트());
				labelStatus.Text = ((!newVersionAvailable) ? a.hz.튛() : a.hz.틕());
				labelCurrentVersionValue.Text = Pririza.DorneTra.Properties.Settings.Default.Version;
				labelLatestVersionValue.Text = Pririza.DorneTra.Properties.Settings.Default.VersionLatest;
				labelDownloadInfo.Text = ((!newVersionAvailable) ? a.hz.틍() : a.hz.틵());
				linkLabelDownload.Links.Add(0, 21, a.hz.튳() + Pririza.DorneTra.Properties.Settings.Default.Tenant);
                comboBoxUpdateSetting.Items.Clear();
				comboBoxUpdateSetting.DataSource = new BindingSource(GetComboboxList(), null);
				comboBoxUpdateSetting.DisplayMember = a.hz.틎();
				comboBoxUpdateSetting.ValueMember = a.hz.튟();
				if (showSettings)
				{
					if (Pririza.DorneTra.Properties.Settings.Default.VersionSkip == a.hz.틏())
					{
						comboBoxUpdateSetting.SelectedIndex = 2;
					}
					else if (!string.IsNullOrEmpty(Pririza.DorneTra.Properties.Settings.Default.VersionSkip) && Pririza.DorneTra.Properties.Settings.Default.VersionSkip == Pririza.DorneTra.Properties.Settings.Default.VersionLatest)
					{
						comboBoxUpdateSetting.SelectedIndex = 1;
					}
					else
					{
						comboBoxUpdateSetting.SelectedIndex = 0;
					}
					ComboBoxUpdateSetting_DropDownClosed(this, null);
				}
				else
				{
					comboBoxUpdateSetting.SelectedIndex = 0;
					ComboBoxUpdateSetting_DropDownClosed(this, null);
				}
			}
			catch (Exception e)
			{
				ErrorReporter.Report(a.hz.틦() + e.Message, true);
			}
		}

		private void ComboBoxUpdateSetting_DropDownClosed(object sender, EventArgs e)
		{
			try
			{
				SelectedUpdateSetting = ((System.Collections.Generic.KeyValuePair<string, UpdateSetting>)comboBoxUpdateSetting.SelectedItem).Value;
			}
			catch (Exception)
			{
			}
		}

		public Dictionary<string, UpdateSetting> GetComboboxList()
		{
			Dictionary<string, UpdateSetting> dictionary = new Dictionary<string, UpdateSetting>();
			if (showSettings)
			{
				dictionary.Add(a.hz.틷(), UpdateSetting.Enabled);
				dictionary.Add(a.hz.틓(), UpdateSetting.DisabledThisUpdate);
				dictionary.Add(a.hz.튗(), UpdateSetting.DisabledAnyUpdate);
			}
			else
			{
				dictionary.Add(a.hz.튉(), UpdateSetting.Tomorrow);
				dictionary.Add(a.hz.튰(), UpdateSetting.OneWeek);
				dictionary.Add(a.hz.틮(), UpdateSetting.OneMonth);
				dictionary.Add(a.hz.틓(), UpdateSetting.DisabledThisUpdate);
				dictionary.Add(a.hz.튗(), UpdateSetting.DisabledAnyUpdate);
			}
			return dictionary;
		}

		private void LinkLabelDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start((string)e.Link.LinkData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			buttonOk = new Button();
			labelUpdateSetting = new Label();
			comboBoxUpdateSetting = new ComboBox();
			labelStatus = new Label();
			groupBoxVersion = new GroupBox();
			linkLabelDownload = new LinkLabel();
			labelDownloadInfo = new Label();
			this.labelLatestVersionValue = new Label();
			this.labelCurrentVersionValue = new Label();
			this.labelLatestVersion = new Label();
			labelCurrentVersion = new Label();
			buttonCancel = new Button();
			groupBoxVersion.SuspendLayout();
			base.SuspendLayout();
			buttonOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.Location = new System.Drawing.Point(113, 219);
			buttonOk.Name = a.hz.틪();
			buttonOk.Size = new System.Drawing.Size(75, 23);
			buttonOk.TabIndex = 16;
			buttonOk.Text = a.hz.튩();
			buttonOk.UseVisualStyleBackColor = true;
			labelUpdateSetting.AutoSize = true;
			labelUpdateSetting.Location = new System.Drawing.Point(9, 185);
			labelUpdateSetting.Name = a.hz.틋();
			labelUpdateSetting.Size = new System.Drawing.Size(102, 13);
			labelUpdateSetting.TabIndex = 20;
			labelUpdateSetting.Text = a.hz.트();
			comboBoxUpdateSetting.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			comboBoxUpdateSetting.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxUpdateSetting.FormattingEnabled = true;
			comboBoxUpdateSetting.Location = new System.Drawing.Point(113, 182);
			comboBoxUpdateSetting.Name = a.hz.틺();
			comboBoxUpdateSetting.Size = new System.Drawing.Size(156, 21);
			comboBoxUpdateSetting.TabIndex = 21;
			comboBoxUpdateSetting.SelectedIndexChanged += new EventHandler(this.ComboBoxUpdateSetting_DropDownClosed);
			labelStatus.AutoSize = true;
			labelStatus.Location = new System.Drawing.Point(12, 14);
			labelStatus.Name = a.hz.튼();
			labelStatus.Size = new System.Drawing.Size(253, 13);
			labelStatus.TabIndex = 23;
			labelStatus.Text = a.hz.팆();
			groupBoxVersion.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			groupBoxVersion.Controls.Add(linkLabelDownload);
			groupBoxVersion.Controls.Add(labelDownloadInfo);
			groupBoxVersion.Controls.Add(this.labelLatestVersionValue);
			groupBoxVersion.Controls.Add(this.labelCurrentVersionValue);
			groupBoxVersion.Controls.Add(this.labelLatestVersion);
			groupBoxVersion.Controls.Add(labelCurrentVersion);
			groupBoxVersion.Location = new System.Drawing.Point(13, 42);
			groupBoxVersion.Name = a.hz.튲();
			groupBoxVersion.Size = new System.Drawing.Size(256, 123);
			groupBoxVersion.TabIndex = 25;
			groupBoxVersion.TabStop = false;
			groupBoxVersion.Text = a.hz.틙();
			linkLabelDownload.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			linkLabelDownload.AutoSize = true;
			linkLabelDownload.Location = new System.Drawing.Point(58, 96);
			linkLabelDownload.Name = a.hz.틐();
			linkLabelDownload.Size = new System.Drawing.Size(128, 13);
			linkLabelDownload.TabIndex = 5;
			linkLabelDownload.TabStop = true;
			linkLabelDownload.Text = a.hz.튽();
			linkLabelDownload.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelDownload_LinkClicked);
			labelDownloadInfo.AutoSize = true;
			labelDownloadInfo.Location = new System.Drawing.Point(7, 72);
			labelDownloadInfo.Name = a.hz.틛();
			labelDownloadInfo.Size = new System.Drawing.Size(243, 13);
			labelDownloadInfo.TabIndex = 4;
			labelDownloadInfo.Text = a.hz.틵();
			this.labelLatestVersionValue.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.labelLatestVersionValue.Location = new System.Drawing.Point(145, 42);
			this.labelLatestVersionValue.Name = a.hz.튏();
			this.labelLatestVersionValue.Size = new System.Drawing.Size(103, 13);
			this.labelLatestVersionValue.TabIndex = 3;
			this.labelLatestVersionValue.Text = a.hz.튺();
			this.labelLatestVersionValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelCurrentVersionValue.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.labelCurrentVersionValue.Location = new System.Drawing.Point(145, 20);
			this.labelCurrentVersionValue.Name = a.hz.틗();
			this.labelCurrentVersionValue.Size = new System.Drawing.Size(103, 13);
			this.labelCurrentVersionValue.TabIndex = 2;
			this.labelCurrentVersionValue.Text = a.hz.튺();
			this.labelCurrentVersionValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelLatestVersion.AutoSize = true;
			this.labelLatestVersion.Location = new System.Drawing.Point(7, 42);
			this.labelLatestVersion.Name = a.hz.틅();
			this.labelLatestVersion.Size = new System.Drawing.Size(69, 13);
			this.labelLatestVersion.TabIndex = 1;
			this.labelLatestVersion.Text = a.hz.팃();
			labelCurrentVersion.AutoSize = true;
			labelCurrentVersion.Location = new System.Drawing.Point(7, 20);
			labelCurrentVersion.Name = a.hz.틻();
			labelCurrentVersion.Size = new System.Drawing.Size(129, 13);
			labelCurrentVersion.TabIndex = 0;
			labelCurrentVersion.Text = a.hz.튑();
			buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(194, 219);
			buttonCancel.Name = a.hz.틠();
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 26;
			buttonCancel.Text = a.hz.틒();
			buttonCancel.UseVisualStyleBackColor = true;
			base.AcceptButton = buttonOk;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.BackColor = System.Drawing.SystemColors.Window;
			base.CancelButton = buttonCancel;
			base.ClientSize = new System.Drawing.Size(281, 254);
			base.Controls.Add(buttonCancel);
			base.Controls.Add(groupBoxVersion);
			base.Controls.Add(labelStatus);
			base.Controls.Add(comboBoxUpdateSetting);
			base.Controls.Add(labelUpdateSetting);
			base.Controls.Add(buttonOk);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = a.hz.틜();
			base.StartPosition = FormStartPosition.CenterParent;
			base.Text = a.hz.틱();
			groupBoxVersion.ResumeLayout(false);
			groupBoxVersion.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
