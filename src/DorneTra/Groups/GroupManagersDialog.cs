/*
 * Edits the managed-by value and the manager list of a GroupSelection. The constructor loads both
 * controls and makes the picker editable, and UpdateDataSource writes them back. okButton closes
 * with DialogResult.OK without any validation, so the caller decides whether to call
 * UpdateDataSource.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorneTra.Localization;
using 틳;

namespace DorneTra.Groups
{
    public class GroupManagersDialog : Form, IGroupDialog
    {
        private GroupSelection groupSelection;
        private System.ComponentModel.IContainer components;
        private Button cancelButton;
        private Button okButton;
        private MemberListEditor managersEditor;
        private GroupBox managedByGroupBox;
        private GroupBox managersGroupBox;
        private ManagerPicker managedByPicker;

        public GroupManagersDialog(GroupSelection groupList)
        {
            this.InitializeComponent();
            UiHelper.SetDefaultBackColor(this);
            this.Text = ((groupList.Count() == 1) ? UiText.ManagersTitlePrefix() + groupList.GetGroup(0).DisplayName : UiText.ManagersTitleMultiple());
            this.groupSelection = groupList;
            this.managedByPicker.Members = this.groupSelection.GetManagedBy();
            this.managedByPicker.SetEditable(true);
            this.managersEditor.Members = this.groupSelection.GetManagers();
        }

        public void UpdateDataSource()
        {
            // SetManagedBy is skipped when != reports the values equal, while SetManagers always
            // runs.
            if (this.groupSelection.GetManagedBy() != this.managedByPicker.Members)
            {
                this.groupSelection.SetManagedBy(this.managedByPicker.Members);
            }
            this.groupSelection.SetManagers(this.managersEditor.Members);
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.managersEditor = new MemberListEditor();
            this.managedByGroupBox = new System.Windows.Forms.GroupBox();
            this.managersGroupBox = new System.Windows.Forms.GroupBox();
            this.managedByPicker = new ManagerPicker();
            this.managedByGroupBox.SuspendLayout();
            this.managersGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(292, 283);
            this.cancelButton.Name = UiText.CancelButtonName();
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = UiText.CancelText();
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(211, 283);
            this.okButton.Name = UiText.AcceptButtonName();
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = UiText.OkText();
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // managersEditor
            // 
            this.managersEditor.Location = new System.Drawing.Point(6, 19);
            this.managersEditor.Members = null;
            this.managersEditor.Name = UiText.ManagersEditorName();
            this.managersEditor.Size = new System.Drawing.Size(343, 100);
            this.managersEditor.TabIndex = 9;
            // 
            // managedByGroupBox
            // 
            this.managedByGroupBox.Controls.Add(this.managedByPicker);
            this.managedByGroupBox.Location = new System.Drawing.Point(12, 12);
            this.managedByGroupBox.Name = UiText.ManagedByGroupBoxName();
            this.managedByGroupBox.Size = new System.Drawing.Size(355, 127);
            this.managedByGroupBox.TabIndex = 72;
            this.managedByGroupBox.TabStop = false;
            this.managedByGroupBox.Text = UiText.ManagedByGroupBoxText();
            // 
            // managersGroupBox
            // 
            this.managersGroupBox.Controls.Add(this.managersEditor);
            this.managersGroupBox.Location = new System.Drawing.Point(12, 145);
            this.managersGroupBox.Name = UiText.ManagersGroupBoxName();
            this.managersGroupBox.Size = new System.Drawing.Size(355, 126);
            this.managersGroupBox.TabIndex = 73;
            this.managersGroupBox.TabStop = false;
            this.managersGroupBox.Text = UiText.ManagersGroupBoxText();
            // 
            // managedByPicker
            // 
            this.managedByPicker.Location = new System.Drawing.Point(6, 19);
            this.managedByPicker.Members = null;
            this.managedByPicker.Name = UiText.ManagedByPickerName();
            this.managedByPicker.Size = new System.Drawing.Size(343, 100);
            this.managedByPicker.TabIndex = 74;
            // 
            // GroupManagersDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(379, 318);
            this.Controls.Add(this.managersGroupBox);
            this.Controls.Add(this.managedByGroupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = UiText.GroupManagersDialogName();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = UiText.GroupManagersDialogTitle();
            this.managedByGroupBox.ResumeLayout(false);
            this.managersGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        DialogResult IGroupDialog.ShowModal()
        {
            return this.ShowDialog();
        }
    }
}
