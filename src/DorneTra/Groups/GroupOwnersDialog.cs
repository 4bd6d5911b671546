/*
 * Edits the owner list of a GroupSelection. The constructor loads the current owners, the OK
 * handler refuses to close while the list is empty, and UpdateDataSource writes the owners back.
 */
using System;
using System.Windows.Forms;
using DorneTra.Localization;
using 틳;

namespace DorneTra.Groups
{
    public class GroupOwnersDialog : Form, IGroupDialog
    {
        private GroupSelection groupSelection;
        private System.ComponentModel.IContainer components;
        private Button cancelButton;
        private Button okButton;
        private GroupBox ownersGroupBox;
        private MemberListEditor ownersEditor;

        public GroupOwnersDialog(GroupSelection groupList)
        {
            this.InitializeComponent();
            UiHelper.SetDefaultBackColor(this);
            this.Text = ((groupList.Count() == 1) ? UiText.OwnersTitlePrefix() + groupList.GetGroup(0).DisplayName : UiText.OwnersTitleMultiple());
            this.groupSelection = groupList;
            this.ownersEditor.Members = this.groupSelection.GetOwners();
        }
        
        public void UpdateDataSource()
        {
            this.groupSelection.SetOwners(this.ownersEditor.Members);
        }

        /// <summary>
        /// An empty list shows an error and keeps the dialog open. okButton has no DialogResult of
        /// its own, so only this handler closes the dialog with OK.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (this.ownersEditor.Members.Length == 0)
            {
                ErrorReporter.Report(UiText.OwnerRequiredMessage(), false);
                return;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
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
            this.ownersGroupBox = new GroupBox();
            this.ownersEditor = new MemberListEditor();
            this.ownersGroupBox.SuspendLayout();
            base.SuspendLayout();
            this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(253, 149);
            this.cancelButton.Name = UiText.CancelButtonName();
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = UiText.CancelText();
            this.cancelButton.UseVisualStyleBackColor = true;
            this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.okButton.Location = new System.Drawing.Point(172, 149);
            this.okButton.Name = UiText.AcceptButtonName();
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = UiText.OkText();
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.ownersGroupBox.Controls.Add(this.ownersEditor);
            this.ownersGroupBox.Location = new System.Drawing.Point(12, 12);
            this.ownersGroupBox.Name = UiText.OwnersGroupBoxName();
            this.ownersGroupBox.Size = new System.Drawing.Size(316, 123);
            this.ownersGroupBox.TabIndex = 0;
            this.ownersGroupBox.TabStop = false;
            this.ownersGroupBox.Text = UiText.OwnersGroupBoxText();
            this.ownersEditor.Location = new System.Drawing.Point(6, 19);
            this.ownersEditor.Members = null;
            this.ownersEditor.Name = UiText.OwnersEditorName();
            this.ownersEditor.Size = new System.Drawing.Size(304, 96);
            this.ownersEditor.TabIndex = 3;
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = System.Drawing.SystemColors.Window;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new System.Drawing.Size(340, 184);
            base.Controls.Add(this.ownersGroupBox);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.cancelButton);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = UiText.GroupOwnersDialogName();
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = UiText.GroupOwnersDialogTitle();
            this.ownersGroupBox.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        DialogResult IGroupDialog.ShowModal()
        {
            return ShowDialog();
        }
    }
}
