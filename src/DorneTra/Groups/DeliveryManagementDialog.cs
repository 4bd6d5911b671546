/*
 * Edits sender restrictions and moderation settings for the groups in a GroupSelection. The
 * constructor loads every control from the selection, the OK handler rejects any member who is
 * both accepted-only and rejected, and UpdateDataSource writes the control state back. Nothing
 * here calls UpdateDataSource, so the caller must call it after an OK result. Radio buttons decide
 * whether each sender editor's list is saved or replaced by an empty array. The moderation check
 * box enables or disables the moderation controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorneTra.Localization;
using 틳;

namespace DorneTra.Groups
{
    public class DeliveryManagementDialog : Form, IGroupDialog
    {
        /// <summary>
        /// Set once in the constructor; read there and written by UpdateDataSource.
        /// </summary>
        private GroupSelection groupSelection;
        private System.ComponentModel.IContainer components;
        private Button cancelButton;
        private Button okButton;
        private RadioButton allSendersRadioButton;
        private RadioButton onlySendersRadioButton;
        private CheckBox requireAuthenticationCheckBox;
        private RadioButton rejectListedRadioButton;
        private RadioButton rejectNoSendersRadioButton;
        private MemberListEditor rejectSendersEditor;
        private MemberListEditor acceptSendersEditor;
        private GroupBox acceptGroupBox;
        private GroupBox rejectGroupBox;
        private GroupBox approvalGroupBox;
        private MemberListEditor moderatorsEditor;
        private RadioButton notifyAllRadioButton;
        private Label bypassLabel;
        private MemberListEditor bypassModerationEditor;
        private RadioButton notifyNoneRadioButton;
        private RadioButton notifyInternalRadioButton;
        private CheckBox moderationCheckBox;

        public DeliveryManagementDialog(GroupSelection groupList)
        {
            this.InitializeComponent();
            UiHelper.SetDefaultBackColor(this);
            // The title includes a group's name only when exactly one group is selected.
            this.Text = ((groupList.Count() == 1) ? (UiText.DeliveryTitlePrefix() + groupList.GetGroup(0).DisplayName) : UiText.DeliveryTitleMultiple());
            this.groupSelection = groupList;
            // The handler reads the first group's AcceptOnlySenders, not the value returned by
            // GetAcceptOnlySenders, so with several groups the radio choice follows group 0 alone.
            this.acceptSendersEditor.DataSourceChanged += new EventHandler((sender, e) => this.UpdateSenderOption(this.allSendersRadioButton, this.onlySendersRadioButton, groupList.GetGroup(0).AcceptOnlySenders));
            this.acceptSendersEditor.Members = this.groupSelection.GetAcceptOnlySenders();
            this.rejectSendersEditor.DataSourceChanged += new EventHandler((sender, e) => this.UpdateSenderOption(this.rejectNoSendersRadioButton, this.rejectListedRadioButton, groupList.GetGroup(0).RejectSenders));
            this.rejectSendersEditor.Members = this.groupSelection.GetRejectSenders();
            this.requireAuthenticationCheckBox.Checked = this.groupSelection.GetRequireSenderAuthentication();
            this.moderationCheckBox.Checked = this.groupSelection.GetModerationEnabled();
            // Called explicitly because assigning false to an already unchecked box raises no
            // CheckedChanged, and the designer leaves the notify radio buttons enabled.
            this.SetModerationControlsEnabled(this.groupSelection.GetModerationEnabled());
            this.moderatorsEditor.Members = this.groupSelection.GetModerators();
            this.bypassModerationEditor.Members = this.groupSelection.GetBypassModerationSenders();
            // Maps the stored code to a radio button: 2 selects internal, 0 selects none, and any
            // other value keeps "all".
            this.notifyAllRadioButton.Checked = true;
            if (this.groupSelection.GetModerationNotifications() == 2)
            {
                this.notifyAllRadioButton.Checked = false;
                this.notifyInternalRadioButton.Checked = true;
                return;
            }
            if (this.groupSelection.GetModerationNotifications() == 0)
            {
                this.notifyAllRadioButton.Checked = false;
                this.notifyNoneRadioButton.Checked = true;
            }
        }

        public void UpdateDataSource()
        {
            // When the list option is not selected, an empty array is written, so members left in
            // the editor are discarded rather than saved.
            this.groupSelection.SetAcceptOnlySenders((this.onlySendersRadioButton.Checked ? this.acceptSendersEditor.Members : new DirectoryMember[0]));
            this.groupSelection.SetRejectSenders((this.rejectListedRadioButton.Checked ? this.rejectSendersEditor.Members : new DirectoryMember[0]));
            this.groupSelection.SetRequireSenderAuthentication(this.requireAuthenticationCheckBox.Checked);
            this.groupSelection.SetModerationEnabled(this.moderationCheckBox.Checked);
            this.groupSelection.SetModerators(this.moderatorsEditor.Members);
            this.groupSelection.SetBypassModerationSenders(this.bypassModerationEditor.Members);
            // Writes the codes the constructor reads: all is 6, internal is 2, none is 0.
            if (this.notifyAllRadioButton.Checked)
            {
                groupSelection.SetModerationNotifications(6);
                return;
            }
            if (this.notifyInternalRadioButton.Checked)
            {
                this.groupSelection.SetModerationNotifications(2);
                return;
            }
            if (this.notifyNoneRadioButton.Checked)
            {
                this.groupSelection.SetModerationNotifications(0);
            }
        }

        /// <summary>
        /// Acts only while the "none" option is checked. For example, senders ["a"] unchecks
        /// noneOption and checks listOption, while null or an empty array leaves "none" checked.
        /// Once the list option is selected, later data changes never move the choice back to
        /// "none".
        /// </summary>
        private void UpdateSenderOption(RadioButton noneOption, RadioButton listOption, String[] senders)
        {
            if (noneOption.Checked)
            {
                noneOption.Checked = (senders == null || senders.Length == 0);
                listOption.Checked = !noneOption.Checked;
            }
        }

        /// <summary>
        /// Both accept radio buttons share this handler, so either change recomputes whether the
        /// editor is editable.
        /// </summary>
        private void AcceptOption_CheckedChanged(object sender, EventArgs e)
        {
            this.acceptSendersEditor.Enabled = !this.allSendersRadioButton.Checked;
        }

        private void RejectOption_CheckedChanged(object sender, EventArgs e)
        {
            this.rejectSendersEditor.Enabled = !this.rejectNoSendersRadioButton.Checked;
        }

        private void ModerationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.moderationCheckBox.Checked)
            {
                this.SetModerationControlsEnabled(true);
                return;
            }
            this.SetModerationControlsEnabled(false);
        }

        private void SetModerationControlsEnabled(Boolean enabled)
        {
            this.moderatorsEditor.Enabled = enabled;
            this.bypassModerationEditor.Enabled = enabled;
            this.notifyAllRadioButton.Enabled = enabled;
            this.notifyInternalRadioButton.Enabled = enabled;
            this.notifyNoneRadioButton.Enabled = enabled;
        }

        /// <summary>
        /// Compares every active accepted member with every active rejected member by
        /// DistinguishedName. A member listed twice in the accept list and once in the reject list
        /// is reported twice. okButton has no DialogResult of its own, so the dialog closes with OK
        /// only from this handler when no conflicts are found; otherwise it stays open.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            List<DirectoryMember> conflicts = new List<DirectoryMember>();
            foreach (DirectoryMember accepted in (this.onlySendersRadioButton.Checked ? this.acceptSendersEditor.Members : new DirectoryMember[0]))
            {
                foreach (DirectoryMember rejected in (this.rejectListedRadioButton.Checked ? this.rejectSendersEditor.Members : new DirectoryMember[0]))
                {
                    if (accepted.DistinguishedName == rejected.DistinguishedName)
                    {
                        conflicts.Add(accepted);
                    }
                }
            }
            if (conflicts.Count == 0)
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
                return;
            }
            // The message is the conflict prefix followed by each conflicting display name in
            // quotes, joined by the list separator.
            ErrorReporter.Report(UiText.SenderConflictMessage() + String.Join(UiText.ListSeparator(), conflicts.Select(member => UiText.Quote() + member.DisplayName + UiText.Quote()).ToArray<String>()), false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.allSendersRadioButton = new RadioButton();
            this.onlySendersRadioButton = new RadioButton();
            this.requireAuthenticationCheckBox = new CheckBox();
            this.rejectListedRadioButton = new RadioButton();
            this.rejectNoSendersRadioButton = new RadioButton();
            this.acceptGroupBox = new GroupBox();
            this.rejectGroupBox = new GroupBox();
            this.approvalGroupBox = new GroupBox();
            this.bypassLabel = new Label();
            this.notifyAllRadioButton = new RadioButton();
            this.notifyInternalRadioButton = new RadioButton();
            this.notifyNoneRadioButton = new RadioButton();
            this.moderationCheckBox = new CheckBox();
            this.bypassModerationEditor = new MemberListEditor();
            this.moderatorsEditor = new MemberListEditor();
            this.rejectSendersEditor = new MemberListEditor();
            this.acceptSendersEditor = new MemberListEditor();
            this.acceptGroupBox.SuspendLayout();
            this.rejectGroupBox.SuspendLayout();
            this.approvalGroupBox.SuspendLayout();
            base.SuspendLayout();
            this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(254, 699);
            this.cancelButton.Name = UiText.CancelButtonName();
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = UiText.CancelText();
            this.cancelButton.UseVisualStyleBackColor = true;
            this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.okButton.Location = new System.Drawing.Point(173, 699);
            this.okButton.Name = UiText.AcceptButtonName();
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = UiText.OkText();
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.allSendersRadioButton.AutoSize = true;
            this.allSendersRadioButton.Checked = true;
            this.allSendersRadioButton.Location = new System.Drawing.Point(6, 19);
            this.allSendersRadioButton.Name = UiText.AllSendersRadioName();
            this.allSendersRadioButton.Size = new System.Drawing.Size(76, 17);
            this.allSendersRadioButton.TabIndex = 0;
            this.allSendersRadioButton.TabStop = true;
            this.allSendersRadioButton.Text = UiText.AllSendersRadioText();
            this.allSendersRadioButton.UseVisualStyleBackColor = true;
            this.allSendersRadioButton.CheckedChanged += new EventHandler(this.AcceptOption_CheckedChanged);
            this.onlySendersRadioButton.AutoSize = true;
            this.onlySendersRadioButton.Location = new System.Drawing.Point(6, 39);
            this.onlySendersRadioButton.Name = UiText.OnlySendersRadioName();
            this.onlySendersRadioButton.Size = new System.Drawing.Size(174, 17);
            this.onlySendersRadioButton.TabIndex = 1;
            this.onlySendersRadioButton.Text = UiText.OnlySendersRadioText();
            this.onlySendersRadioButton.UseVisualStyleBackColor = true;
            this.onlySendersRadioButton.CheckedChanged += new EventHandler(this.AcceptOption_CheckedChanged);
            this.requireAuthenticationCheckBox.AutoSize = true;
            this.requireAuthenticationCheckBox.Location = new System.Drawing.Point(6, 152);
            this.requireAuthenticationCheckBox.Name = UiText.RequireAuthenticationName();
            this.requireAuthenticationCheckBox.Size = new System.Drawing.Size(223, 17);
            this.requireAuthenticationCheckBox.TabIndex = 3;
            this.requireAuthenticationCheckBox.Text = UiText.RequireAuthenticationText();
            this.requireAuthenticationCheckBox.UseVisualStyleBackColor = true;
            this.rejectListedRadioButton.AutoSize = true;
            this.rejectListedRadioButton.Location = new System.Drawing.Point(6, 39);
            this.rejectListedRadioButton.Name = UiText.RejectListedRadioName();
            this.rejectListedRadioButton.Size = new System.Drawing.Size(152, 17);
            this.rejectListedRadioButton.TabIndex = 1;
            this.rejectListedRadioButton.Text = UiText.RejectListedRadioText();
            this.rejectListedRadioButton.UseVisualStyleBackColor = true;
            this.rejectListedRadioButton.CheckedChanged += new EventHandler(this.RejectOption_CheckedChanged);
            this.rejectNoSendersRadioButton.AutoSize = true;
            this.rejectNoSendersRadioButton.Checked = true;
            this.rejectNoSendersRadioButton.Location = new System.Drawing.Point(6, 19);
            this.rejectNoSendersRadioButton.Name = UiText.RejectNoSendersRadioName();
            this.rejectNoSendersRadioButton.Size = new System.Drawing.Size(79, 17);
            this.rejectNoSendersRadioButton.TabIndex = 0;
            this.rejectNoSendersRadioButton.TabStop = true;
            this.rejectNoSendersRadioButton.Text = UiText.RejectNoSendersRadioText();
            this.rejectNoSendersRadioButton.UseVisualStyleBackColor = true;
            this.rejectNoSendersRadioButton.CheckedChanged += new EventHandler(this.RejectOption_CheckedChanged);
            this.acceptGroupBox.Controls.Add(this.acceptSendersEditor);
            this.acceptGroupBox.Controls.Add(this.allSendersRadioButton);
            this.acceptGroupBox.Controls.Add(this.requireAuthenticationCheckBox);
            this.acceptGroupBox.Controls.Add(this.onlySendersRadioButton);
            this.acceptGroupBox.Location = new System.Drawing.Point(12, 12);
            this.acceptGroupBox.Name = UiText.AcceptGroupBoxName();
            this.acceptGroupBox.Size = new System.Drawing.Size(316, 176);
            this.acceptGroupBox.TabIndex = 0;
            this.acceptGroupBox.TabStop = false;
            this.acceptGroupBox.Text = UiText.AcceptGroupBoxText();
            this.rejectGroupBox.Controls.Add(this.rejectSendersEditor);
            this.rejectGroupBox.Controls.Add(this.rejectNoSendersRadioButton);
            this.rejectGroupBox.Controls.Add(this.rejectListedRadioButton);
            this.rejectGroupBox.Location = new System.Drawing.Point(12, 200);
            this.rejectGroupBox.Name = UiText.RejectGroupBoxName();
            this.rejectGroupBox.Size = new System.Drawing.Size(316, 151);
            this.rejectGroupBox.TabIndex = 1;
            this.rejectGroupBox.TabStop = false;
            this.rejectGroupBox.Text = UiText.RejectGroupBoxText();
            this.approvalGroupBox.Controls.Add(this.moderationCheckBox);
            this.approvalGroupBox.Controls.Add(this.notifyNoneRadioButton);
            this.approvalGroupBox.Controls.Add(this.notifyInternalRadioButton);
            this.approvalGroupBox.Controls.Add(this.notifyAllRadioButton);
            this.approvalGroupBox.Controls.Add(this.bypassLabel);
            this.approvalGroupBox.Controls.Add(this.bypassModerationEditor);
            this.approvalGroupBox.Controls.Add(this.moderatorsEditor);
            this.approvalGroupBox.Location = new System.Drawing.Point(12, 367);
            this.approvalGroupBox.Name = UiText.ApprovalGroupBoxName();
            this.approvalGroupBox.Size = new System.Drawing.Size(316, 320);
            this.approvalGroupBox.TabIndex = 2;
            this.approvalGroupBox.TabStop = false;
            this.approvalGroupBox.Text = UiText.ApprovalGroupBoxText();
            this.bypassLabel.AutoSize = true;
            this.bypassLabel.Location = new System.Drawing.Point(6, 134);
            this.bypassLabel.Name = UiText.BypassLabelName();
            this.bypassLabel.Size = new System.Drawing.Size(174, 13);
            this.bypassLabel.TabIndex = 11;
            this.bypassLabel.Text = UiText.BypassLabelText();
            this.notifyAllRadioButton.AutoSize = true;
            this.notifyAllRadioButton.Checked = true;
            this.notifyAllRadioButton.Location = new System.Drawing.Point(6, 249);
            this.notifyAllRadioButton.Name = UiText.NotifyAllRadioName();
            this.notifyAllRadioButton.Size = new System.Drawing.Size(232, 17);
            this.notifyAllRadioButton.TabIndex = 3;
            this.notifyAllRadioButton.Text = UiText.NotifyAllRadioText();
            this.notifyAllRadioButton.UseVisualStyleBackColor = true;
            this.notifyInternalRadioButton.AutoSize = true;
            this.notifyInternalRadioButton.Location = new System.Drawing.Point(6, 272);
            this.notifyInternalRadioButton.Name = UiText.NotifyInternalRadioName();
            this.notifyInternalRadioButton.Size = new System.Drawing.Size(278, 17);
            this.notifyInternalRadioButton.TabIndex = 4;
            this.notifyInternalRadioButton.Text = UiText.NotifyInternalRadioText();
            this.notifyInternalRadioButton.UseVisualStyleBackColor = true;
            this.notifyNoneRadioButton.AutoSize = true;
            this.notifyNoneRadioButton.Location = new System.Drawing.Point(6, 295);
            this.notifyNoneRadioButton.Name = UiText.NotifyNoneRadioName();
            this.notifyNoneRadioButton.Size = new System.Drawing.Size(245, 17);
            this.notifyNoneRadioButton.TabIndex = 5;
            this.notifyNoneRadioButton.Text = UiText.NotifyNoneRadioText();
            this.notifyNoneRadioButton.UseVisualStyleBackColor = true;
            this.moderationCheckBox.AutoSize = true;
            this.moderationCheckBox.Location = new System.Drawing.Point(6, 19);
            this.moderationCheckBox.Name = UiText.ModerationCheckBoxName();
            this.moderationCheckBox.Size = new System.Drawing.Size(285, 17);
            this.moderationCheckBox.TabIndex = 0;
            this.moderationCheckBox.Text = UiText.ModerationCheckBoxText();
            this.moderationCheckBox.UseVisualStyleBackColor = true;
            this.moderationCheckBox.CheckedChanged += new EventHandler(this.ModerationCheckBox_CheckedChanged);
            this.bypassModerationEditor.Enabled = false;
            this.bypassModerationEditor.Location = new System.Drawing.Point(6, 158);
            this.bypassModerationEditor.Members = null;
            this.bypassModerationEditor.Name = UiText.BypassModerationEditorName();
            this.bypassModerationEditor.Size = new System.Drawing.Size(304, 85);
            this.bypassModerationEditor.TabIndex = 2;
            this.moderatorsEditor.Enabled = false;
            this.moderatorsEditor.Location = new System.Drawing.Point(6, 42);
            this.moderatorsEditor.Members = null;
            this.moderatorsEditor.Name = UiText.ModeratorsEditorName();
            this.moderatorsEditor.Size = new System.Drawing.Size(304, 85);
            this.moderatorsEditor.TabIndex = 1;
            this.rejectSendersEditor.Enabled = false;
            this.rejectSendersEditor.Location = new System.Drawing.Point(6, 62);
            this.rejectSendersEditor.Members = null;
            this.rejectSendersEditor.Name = UiText.RejectSendersEditorName();
            this.rejectSendersEditor.Size = new System.Drawing.Size(304, 85);
            this.rejectSendersEditor.TabIndex = 2;
            this.acceptSendersEditor.Enabled = false;
            this.acceptSendersEditor.Location = new System.Drawing.Point(6, 62);
            this.acceptSendersEditor.Members = null;
            this.acceptSendersEditor.Name = UiText.AcceptSendersEditorName();
            this.acceptSendersEditor.Size = new System.Drawing.Size(304, 84);
            this.acceptSendersEditor.TabIndex = 2;
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = System.Drawing.SystemColors.Window;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new System.Drawing.Size(340, 734);
            base.Controls.Add(this.approvalGroupBox);
            base.Controls.Add(this.rejectGroupBox);
            base.Controls.Add(this.acceptGroupBox);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.cancelButton);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = UiText.DeliveryManagementDialogName();
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = UiText.DeliveryManagementDialogTitle();
            this.acceptGroupBox.ResumeLayout(false);
            this.acceptGroupBox.PerformLayout();
            this.rejectGroupBox.ResumeLayout(false);
            this.rejectGroupBox.PerformLayout();
            this.approvalGroupBox.ResumeLayout(false);
            this.approvalGroupBox.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Explicit interface implementation, so callers that hold an IGroupDialog can show any of
        /// these dialogs modally.
        /// </summary>
        DialogResult IGroupDialog.ShowModal()
        {
            return this.ShowDialog();
        }
    }
}
