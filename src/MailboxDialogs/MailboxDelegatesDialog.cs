/*
 * Edits three delegate recipient lists (full access, send on behalf, send as) for a user
 * collection, plus per-mailbox "individual" flags. The constructor loads the lists from the
 * UserCollection into three RecipientListEditor controls and reads two flags from the mailbox.
 * UpdateDataSource is the only method that writes anything back, so nothing changes unless a
 * caller invokes it. Help requests on input controls open a target chosen by the control's Name.
 */
using System.Linq;
using System.Windows.Forms;
using 틳;
using a;

namespace MailboxDialogs
{
    public class MailboxDelegatesDialog : Form, ICustomFormActions
    {
        #region Mailbox

        /// <summary>
        /// Taken from the user collection in the constructor. It supplies the individual flags at
        /// load and receives all three in UpdateDataSource.
        /// </summary>
        private ExchangeMailbox mailbox;

        #endregion

        #region Users

        /// <summary>
        /// Source of the three lists shown on load, and target of the lists written back by
        /// UpdateDataSource.
        /// </summary>
        private UserCollection users;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label separatorLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckBox individualSendAsCheckBox;
        private System.Windows.Forms.CheckBox individualFullAccessCheckBox;
        private System.Windows.Forms.CheckBox individualSendOnBehalfCheckBox;
        private RecipientListEditor fullAccessSelector;
        private RecipientListEditor sendOnBehalfSelector;
        private RecipientListEditor sendAsSelector;
        private System.Windows.Forms.GroupBox fullAccessGroupBox;
        private System.Windows.Forms.GroupBox sendOnBehalfGroupBox;
        private System.Windows.Forms.GroupBox sendAsGroupBox;

        public MailboxDelegatesDialog(UserCollection userList)
        {
            InitializeComponent();
            global::틳.UiHelper.SetDefaultBackColor(this);

            // With exactly one user, the title is a string from hz followed by that user's
            // FullName. For any other count it is a different hz string.
            Text = userList.GetCount() == 1 ? hz.틷튢() + userList[0].FullName : hz.틷팇();

            users = userList;
            mailbox = userList.GetMailbox();

            // Each selector gets its list from the collection and has delegate search switched on
            // before the user can press Add.
            fullAccessSelector.Members = userList.GetFullAccess();
            fullAccessSelector.SetDelegateSearch(true);
            sendOnBehalfSelector.Members = userList.GetSendOnBehalf();
            sendOnBehalfSelector.SetDelegateSearch(true);
            sendAsSelector.Members = userList.GetSendAs();
            sendAsSelector.SetDelegateSearch(true);
            // Attached only after sendAsSelector.Members is set, so the initial load does not run
            // it. The send-as checkbox therefore starts in its designer state, checked and
            // disabled. The original send-as list is re-read from userList on every change.
            sendAsSelector.DataSourceChanged += delegate
            {
                UpdateIndividualSendAsOption(userList.GetSendAs().Select(e => e.PrimarySmtpAddress).ToArray(), sendAsSelector.Members.Select(e => e.PrimarySmtpAddress).ToArray());
            };

            // Only the full-access and send-on-behalf flags are read from the mailbox. The send-as
            // checkbox keeps its designer default.
            individualFullAccessCheckBox.Checked = mailbox.GetIndividualFullAccess();
            individualSendOnBehalfCheckBox.Checked = mailbox.GetIndividualSendOnBehalf();

            // Must come after InitializeComponent, because the walk needs the child controls to
            // exist.
            RegisterHelpHandlers(this);
        }

        /// <summary>
        /// Writes a list back only when the selector's array is not the one the collection returns.
        /// Add and Remove in the editor always assign a new array, so any edit counts as a change.
        /// </summary>
        public void UpdateDataSource()
        {
            if (users.GetFullAccess() != fullAccessSelector.Members)
            {
                users.SetFullAccess(fullAccessSelector.Members);
            }
            if (users.GetSendOnBehalf() != sendOnBehalfSelector.Members)
            {
                users.SetSendOnBehalf(sendOnBehalfSelector.Members);
            }
            if (users.GetSendAs() != sendAsSelector.Members)
            {
                users.SetSendAs(sendAsSelector.Members);
            }

            users.SetSendAs(sendAsSelector.Members);
            // The three flags are written every time, whether or not they changed.
            mailbox.SetIndividualFullAccess(individualFullAccessCheckBox.Checked);
            mailbox.SetIndividualSendOnBehalf(individualSendOnBehalfCheckBox.Checked);
            mailbox.SetIndividualSendAs(individualSendAsCheckBox.Checked);
        }

        /// <summary>
        /// Enables the send-as checkbox only if the current list has an address missing from the
        /// original. Example: original {a,b} and current {b,c} gives Except {c}, so it is enabled.
        /// Current {a} gives an empty result, so it is disabled. Removals alone never enable it.
        /// </summary>
        private void UpdateIndividualSendAsOption(string[] originalAddresses, string[] currentAddresses)
        {
            if (currentAddresses.Except(originalAddresses).Any())
            {
                individualSendAsCheckBox.Enabled = true;
            }
            else
            {
                individualSendAsCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// Recurses because the selectors and checkboxes sit inside group boxes, not directly on
        /// the form.
        /// </summary>
        private void RegisterHelpHandlers(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (SupportsHelp(child))
                {
                    child.HelpRequested += OnControlHelpRequested;
                }
                if (child.HasChildren)
                {
                    RegisterHelpHandlers(child);
                }
            }
        }

        private bool SupportsHelp(Control control)
        {
            return control is TextBox || control is CheckBox || control is ComboBox || control is ComboBox || control is DateTimePicker || control is RecipientListEditor;
        }

        /// <summary>
        /// The switch keys on the Name values set in InitializeComponent, so renaming a control
        /// silently drops its help. Process.Start receives the hz string.
        /// </summary>
        private void OnControlHelpRequested(object sender, HelpEventArgs e)
        {
            switch (((Control)sender).Name)
            {
                case "fullAccessSelector":
                    System.Diagnostics.Process.Start(hz.틷튘());
                    break;
                case "individualFullAccessCheckBox":
                    System.Diagnostics.Process.Start(hz.틷틶());
                    break;
                case "sendOnBehalfSelector":
                    System.Diagnostics.Process.Start(hz.틷튞());
                    break;
                case "individualSendOnBehalfCheckBox":
                    System.Diagnostics.Process.Start(hz.틷튕());
                    break;
                case "sendAsSelector":
                    System.Diagnostics.Process.Start(hz.틷틴());
                    break;
                case "individualSendAsCheckBox":
                    System.Diagnostics.Process.Start(hz.틷틴());
                    break;
            }
            // Marked handled for every sender, including unmatched names, so the request does not
            // pass on to the parent.
            e.Handled = true;
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.separatorLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.individualSendAsCheckBox = new System.Windows.Forms.CheckBox();
            this.individualFullAccessCheckBox = new System.Windows.Forms.CheckBox();
            this.individualSendOnBehalfCheckBox = new System.Windows.Forms.CheckBox();
            this.fullAccessSelector = new 틳.RecipientListEditor();
            this.sendOnBehalfSelector = new 틳.RecipientListEditor();
            this.sendAsSelector = new 틳.RecipientListEditor();
            this.fullAccessGroupBox = new System.Windows.Forms.GroupBox();
            this.sendOnBehalfGroupBox = new System.Windows.Forms.GroupBox();
            this.sendAsGroupBox = new System.Windows.Forms.GroupBox();
            this.fullAccessGroupBox.SuspendLayout();
            this.sendOnBehalfGroupBox.SuspendLayout();
            this.sendAsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // separatorLabel
            // 
            this.separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separatorLabel.Location = new System.Drawing.Point(10, 259);
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.Size = new System.Drawing.Size(356, 2);
            this.separatorLabel.TabIndex = 5;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(211, 405);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(292, 405);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // individualSendAsCheckBox
            // 
            this.individualSendAsCheckBox.AutoSize = true;
            this.individualSendAsCheckBox.Checked = true;
            this.individualSendAsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.individualSendAsCheckBox.Enabled = false;
            this.individualSendAsCheckBox.Location = new System.Drawing.Point(9, 97);
            this.individualSendAsCheckBox.Name = "individualSendAsCheckBox";
            this.individualSendAsCheckBox.Size = new System.Drawing.Size(259, 17);
            this.individualSendAsCheckBox.TabIndex = 10;
            this.individualSendAsCheckBox.Text = "Manage send rights individually in each mailbox";
            this.individualSendAsCheckBox.UseVisualStyleBackColor = true;
            // 
            // individualFullAccessCheckBox
            // 
            this.individualFullAccessCheckBox.AutoSize = true;
            this.individualFullAccessCheckBox.Location = new System.Drawing.Point(9, 97);
            this.individualFullAccessCheckBox.Name = "individualFullAccessCheckBox";
            this.individualFullAccessCheckBox.Size = new System.Drawing.Size(256, 17);
            this.individualFullAccessCheckBox.TabIndex = 11;
            this.individualFullAccessCheckBox.Text = "Manage full access rights individually in each mailbox";
            this.individualFullAccessCheckBox.UseVisualStyleBackColor = true;
            // 
            // individualSendOnBehalfCheckBox
            // 
            this.individualSendOnBehalfCheckBox.AutoSize = true;
            this.individualSendOnBehalfCheckBox.Location = new System.Drawing.Point(9, 97);
            this.individualSendOnBehalfCheckBox.Name = "individualSendOnBehalfCheckBox";
            this.individualSendOnBehalfCheckBox.Size = new System.Drawing.Size(289, 17);
            this.individualSendOnBehalfCheckBox.TabIndex = 13;
            this.individualSendOnBehalfCheckBox.Text = "Manage send on behalf of rights individually in each mailbox";
            this.individualSendOnBehalfCheckBox.UseVisualStyleBackColor = true;
            // 
            // fullAccessSelector
            // 
            this.fullAccessSelector.Location = new System.Drawing.Point(5, 20);
            this.fullAccessSelector.Members = null;
            this.fullAccessSelector.Name = "fullAccessSelector";
            this.fullAccessSelector.Size = new System.Drawing.Size(347, 70);
            this.fullAccessSelector.TabIndex = 1;
            // 
            // sendOnBehalfSelector
            // 
            this.sendOnBehalfSelector.Location = new System.Drawing.Point(5, 20);
            this.sendOnBehalfSelector.Members = null;
            this.sendOnBehalfSelector.Name = "sendOnBehalfSelector";
            this.sendOnBehalfSelector.Size = new System.Drawing.Size(347, 70);
            this.sendOnBehalfSelector.TabIndex = 4;
            // 
            // sendAsSelector
            // 
            this.sendAsSelector.Location = new System.Drawing.Point(5, 20);
            this.sendAsSelector.Members = null;
            this.sendAsSelector.Name = "sendAsSelector";
            this.sendAsSelector.Size = new System.Drawing.Size(347, 70);
            this.sendAsSelector.TabIndex = 7;
            // 
            // fullAccessGroupBox
            // 
            this.fullAccessGroupBox.Controls.Add(this.fullAccessSelector);
            this.fullAccessGroupBox.Controls.Add(this.individualFullAccessCheckBox);
            this.fullAccessGroupBox.Location = new System.Drawing.Point(9, 12);
            this.fullAccessGroupBox.Name = "fullAccessGroupBox";
            this.fullAccessGroupBox.Size = new System.Drawing.Size(358, 123);
            this.fullAccessGroupBox.TabIndex = 14;
            this.fullAccessGroupBox.TabStop = false;
            this.fullAccessGroupBox.Text = "Users to grant full access rights to";
            // 
            // sendOnBehalfGroupBox
            // 
            this.sendOnBehalfGroupBox.Controls.Add(this.sendOnBehalfSelector);
            this.sendOnBehalfGroupBox.Controls.Add(this.individualSendOnBehalfCheckBox);
            this.sendOnBehalfGroupBox.Location = new System.Drawing.Point(9, 141);
            this.sendOnBehalfGroupBox.Name = "sendOnBehalfGroupBox";
            this.sendOnBehalfGroupBox.Size = new System.Drawing.Size(358, 123);
            this.sendOnBehalfGroupBox.TabIndex = 15;
            this.sendOnBehalfGroupBox.TabStop = false;
            this.sendOnBehalfGroupBox.Text = "Users to grant send on behalf of rights to";
            // 
            // sendAsGroupBox
            // 
            this.sendAsGroupBox.Controls.Add(this.sendAsSelector);
            this.sendAsGroupBox.Controls.Add(this.individualSendAsCheckBox);
            this.sendAsGroupBox.Location = new System.Drawing.Point(8, 270);
            this.sendAsGroupBox.Name = "sendAsGroupBox";
            this.sendAsGroupBox.Size = new System.Drawing.Size(358, 123);
            this.sendAsGroupBox.TabIndex = 16;
            this.sendAsGroupBox.TabStop = false;
            this.sendAsGroupBox.Text = "Users to grant send as rights to";
            // 
            // MailboxDelegatesDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(379, 440);
            this.Controls.Add(this.sendAsGroupBox);
            this.Controls.Add(this.sendOnBehalfGroupBox);
            this.Controls.Add(this.fullAccessGroupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.separatorLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "__UserBulkMailboxAccessMgm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add user(s)";
            this.fullAccessGroupBox.ResumeLayout(false);
            this.fullAccessGroupBox.PerformLayout();
            this.sendOnBehalfGroupBox.ResumeLayout(false);
            this.sendOnBehalfGroupBox.PerformLayout();
            this.sendAsGroupBox.ResumeLayout(false);
            this.sendAsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Explicit interface member that shows the form modally and returns the button's
        /// DialogResult (OK or Cancel).
        /// </summary>
        DialogResult ICustomFormActions.ShowCustomDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}
