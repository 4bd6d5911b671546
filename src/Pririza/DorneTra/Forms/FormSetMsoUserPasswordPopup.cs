using Pririza.DorneTra.ActiveDirectory;
using System;
using System.Windows.Forms;
using 틳;

namespace Pririza.DorneTra.Forms
{
	public class FormSetMsoUserPasswordPopup : Form, ICustomFormActions
	{
		private UserCollection users;

		private ExchangeMailbox mailbox;

		private global::Pririza.DorneTra.Directory.RecipientProfile firstUser;

		private global::System.ComponentModel.IContainer components;

		private Button buttonCancel;

		private Button buttonOk;

		private ProgressBar progressBarSync;

		private Label labelProgress;

		private Label labelStatusText;

		private CheckBox checkBoxPasswordSync;

		private LinkLabel linkLabelInfo;

		public FormSetMsoUserPasswordPopup(UserCollection users)
		{
			InitializeComponent();
			UiHelper.SetDefaultBackColor(this);
			base.Text = ((users.GetCount() != 1) ? a.hz.틎튳() : (a.hz.틎틏() + users[0].FullName));
			this.users = users;
			mailbox = users.GetMailbox();
			firstUser = users[0];
			bool singleUser = users.GetCount() == 1;
			for (int i = 0; i < users.GetCount(); i++)
			{
				if (!((ArchiveAttributes)users[i]).GetProvisionArchive() && !((ArchiveAttributes)users[i]).GetDeprovisionArchive())
				{
					if (users[i].GetMailbox().GetArchiveEnabled())
					{
						((ArchiveAttributes)users[i]).SetArchiveGuid(users[i].GetMailbox().GetArchiveGuid().ToByteArray());
						((ArchiveAttributes)users[i]).SetDisabledArchiveGuid(null);
						users[i].SetArchiveName(users[i].GetMailbox().GetArchiveName());
					}
					else if (users[i].GetMailbox().IsArchiveDisabled())
					{
						((ArchiveAttributes)users[i]).SetArchiveGuid(null);
						((ArchiveAttributes)users[i]).SetDisabledArchiveGuid(users[i].GetMailbox().GetDisabledArchiveGuid().ToByteArray());
						users[i].SetArchiveName(null);
					}
				}
			}
			if (users.AllArchivesEnabled())
			{
				checkBoxPasswordSync.Checked = true;
			}
			else if (users.AnyArchiveEnabled())
			{
				checkBoxPasswordSync.CheckState = CheckState.Indeterminate;
				checkBoxPasswordSync.Checked = true;
			}
			else
			{
				checkBoxPasswordSync.Checked = false;
			}
			if (singleUser && mailbox.GetArchiveEnabled())
			{
				progressBarSync.Value = (int)mailbox.GetQuotaUsedPercent().Value;
				labelStatusText.Text = mailbox.GetQuotaUsageText();
			}
			else
			{
				labelProgress.Enabled = false;
				progressBarSync.Enabled = false;
				progressBarSync.Value = 0;
				labelStatusText.Text = string.Empty;
			}
			linkLabelInfo.Links.Clear();
			if (!singleUser)
			{
				linkLabelInfo.Text = a.hz.틎틦();
			}
			else if (((ArchiveAttributes)firstUser).GetProvisionArchive())
			{
				if (mailbox.GetArchiveEnabled())
				{
					linkLabelInfo.Text = a.hz.틎틓() + mailbox.GetArchiveName();
				}
				else
				{
					linkLabelInfo.Text = a.hz.틎튗();
					linkLabelInfo.Links.Add(linkLabelInfo.Text.Length - 3, 3, a.hz.틎틮());
				}
			}
			else if (((ArchiveAttributes)firstUser).GetDeprovisionArchive())
			{
				if (mailbox.GetArchiveEnabled())
				{
					linkLabelInfo.Text = a.hz.틎팆();
					linkLabelInfo.Links.Add(linkLabelInfo.Text.Length - 3, 3, a.hz.틎틙());
				}
				else
				{
					linkLabelInfo.Text = a.hz.틎틐();
				}
			}
			else
			{
				linkLabelInfo.Text = a.hz.틎튽();
			}
			linkLabelInfo.Update();
		}

		public void UpdateDataSource()
		{
			if (checkBoxPasswordSync.CheckState == CheckState.Indeterminate)
			{
				return;
			}
			if (checkBoxPasswordSync.Checked)
			{
				for (int i = 0; i < users.GetCount(); i++)
				{
					if (users[i].GetMailbox().HasArchiveGuid())
					{
						((ArchiveAttributes)users[i]).SetArchiveGuid(users[i].GetMailbox().GetArchiveGuid().ToByteArray());
					}
					else if (users[i].GetMailbox().HasDisabledArchiveGuid())
					{
						((ArchiveAttributes)users[i]).SetArchiveGuid(users[i].GetMailbox().GetDisabledArchiveGuid().ToByteArray());
					}
					else if (MailboxValidation.IsNonEmptyGuid(users[i].GetArchiveGuid()))
					{
						((ArchiveAttributes)users[i]).SetArchiveGuid(users[i].GetArchiveGuid());
					}
					else
					{
						((ArchiveAttributes)users[i]).SetArchiveGuid(Guid.NewGuid().ToByteArray());
					}
					if (string.IsNullOrEmpty(users[i].GetArchiveName()))
					{
						users[i].SetArchiveName(a.hz.틎틛() + users[i].FullName);
					}
					((ArchiveAttributes)users[i]).SetDisabledArchiveGuid(null);
				}
			}
			else if (users.AnyArchiveEnabled() && MessageBox.Show(a.hz.틎튏(), a.hz.틎튺(), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				for (int j = 0; j < users.GetCount(); j++)
				{
					if (users[j].GetMailbox().HasArchiveGuid())
					{
						((ArchiveAttributes)users[j]).SetDisabledArchiveGuid(users[j].GetMailbox().GetArchiveGuid().ToByteArray());
					}
					else if (users[j].GetMailbox().HasDisabledArchiveGuid())
					{
						((ArchiveAttributes)users[j]).SetDisabledArchiveGuid(users[j].GetMailbox().GetDisabledArchiveGuid().ToByteArray());
					}
					else if (MailboxValidation.IsNonEmptyGuid(((ArchiveAttributes)users[j]).GetDisabledArchiveGuid()))
					{
						((ArchiveAttributes)users[j]).SetDisabledArchiveGuid(((ArchiveAttributes)users[j]).GetDisabledArchiveGuid());
					}
					((ArchiveAttributes)users[j]).SetArchiveGuid(null);
					users[j].SetArchiveName(null);
				}
			}
		}

		private void LinkLabelInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start((string)e.Link.LinkData);
		}

		private void CheckBoxPasswordSync_Click(object sender, EventArgs e)
		{
			if (!checkBoxPasswordSync.Enabled)
			{
				checkBoxPasswordSync.Enabled = true;
				checkBoxPasswordSync.Checked = false;
			}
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
			buttonCancel = new Button();
			buttonOk = new Button();
			progressBarSync = new ProgressBar();
			labelProgress = new Label();
			labelStatusText = new Label();
			checkBoxPasswordSync = new CheckBox();
			linkLabelInfo = new LinkLabel();
			SuspendLayout();
			buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(266, 147);
			buttonCancel.Name = a.hz.틠();
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 17;
			buttonCancel.Text = a.hz.틒();
			buttonCancel.UseVisualStyleBackColor = true;
			buttonOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.Location = new System.Drawing.Point(185, 147);
			buttonOk.Name = a.hz.틪();
			buttonOk.Size = new System.Drawing.Size(75, 23);
			buttonOk.TabIndex = 16;
			buttonOk.Text = a.hz.튩();
			buttonOk.UseVisualStyleBackColor = true;
			progressBarSync.Location = new System.Drawing.Point(12, 104);
			progressBarSync.Name = a.hz.틎틗();
			progressBarSync.Size = new System.Drawing.Size(329, 10);
			progressBarSync.TabIndex = 19;
			labelProgress.AutoSize = true;
			labelProgress.Location = new System.Drawing.Point(12, 85);
			labelProgress.Name = a.hz.틎틅();
			labelProgress.Size = new System.Drawing.Size(78, 13);
			labelProgress.TabIndex = 18;
			labelProgress.Text = a.hz.틎팃();
			labelStatusText.AutoSize = true;
			labelStatusText.ForeColor = System.Drawing.SystemColors.AppWorkspace;
			labelStatusText.Location = new System.Drawing.Point(12, 119);
			labelStatusText.Name = a.hz.틎틻();
			labelStatusText.Size = new System.Drawing.Size(50, 13);
			labelStatusText.TabIndex = 21;
			labelStatusText.Text = a.hz.틎튑();
			checkBoxPasswordSync.AutoSize = true;
			checkBoxPasswordSync.Location = new System.Drawing.Point(15, 15);
			checkBoxPasswordSync.Name = a.hz.틎틜();
			checkBoxPasswordSync.Size = new System.Drawing.Size(97, 17);
			checkBoxPasswordSync.TabIndex = 22;
			checkBoxPasswordSync.Text = a.hz.틎튵();
			checkBoxPasswordSync.UseVisualStyleBackColor = true;
			checkBoxPasswordSync.Click += new EventHandler(this.CheckBoxPasswordSync_Click);
			linkLabelInfo.AutoSize = true;
			linkLabelInfo.LinkArea = new LinkArea(0, 0);
			linkLabelInfo.Location = new System.Drawing.Point(12, 50);
			linkLabelInfo.Name = a.hz.틎틂();
			linkLabelInfo.Size = new System.Drawing.Size(75, 13);
			linkLabelInfo.TabIndex = 23;
			linkLabelInfo.Text = a.hz.틎튭();
			linkLabelInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelInfo_LinkClicked);
			base.AcceptButton = buttonOk;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.BackColor = System.Drawing.SystemColors.Window;
			base.CancelButton = buttonCancel;
			base.ClientSize = new System.Drawing.Size(353, 182);
			base.Controls.Add(linkLabelInfo);
			base.Controls.Add(checkBoxPasswordSync);
			base.Controls.Add(labelStatusText);
			base.Controls.Add(progressBarSync);
			base.Controls.Add(labelProgress);
			base.Controls.Add(buttonOk);
			base.Controls.Add(buttonCancel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = a.hz.틎틁();
			base.StartPosition = FormStartPosition.CenterParent;
			base.Text = a.hz.틎튋();
			ResumeLayout(false);
			PerformLayout();
		}

		DialogResult ICustomFormActions.ShowCustomDialog()
		{
			return ShowDialog();
		}
	}
}
