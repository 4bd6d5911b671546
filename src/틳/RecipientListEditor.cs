/*
 * A user control that edits an array of DelegateRecipient objects, shown by PrimarySmtpAddress and
 * keyed by Id. Add runs a MailRecipientSearchDialog and merges picks whose Id is new, sorted by
 * DisplayName. Remove drops the selected entry. Each edit assigns a new array through Members,
 * resetting the list box and raising DataSourceChanged. Internal helpers forward the
 * delegate-search flag to the dialog and adjust the list selection.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace 틳
{
    public class RecipientListEditor : UserControl
    {
        #region Search

        /// <summary>
        /// Created once, reused for every Add click, and disposed with the control.
        /// </summary>
        private MailRecipientSearchDialog searchDialog = new MailRecipientSearchDialog(true);

        #endregion

        #region DataSourceChanged

        public event EventHandler DataSourceChanged;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox memberListBox;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button addButton;

        #endregion

        [System.ComponentModel.Bindable(true)]
        public DelegateRecipient[] Members
        {
            get { return (DelegateRecipient[])this.memberListBox.DataSource; }
            set { this.memberListBox.DataSource = value; }
        }

        public RecipientListEditor()
        {
            InitializeComponent();

            memberListBox.DisplayMember = "PrimarySmtpAddress";
            // ValueMember is Id, so SelectedValue in IsNotSelected is the selected entry's Id.
            memberListBox.ValueMember = "Id";
            memberListBox.DataSourceChanged += OnMemberListDataSourceChanged;
        }

        private void OnMemberListDataSourceChanged(object sender, EventArgs e)
        {
            DataSourceChanged?.Invoke(this, e);
        }

        #region Properties

        internal bool IsDelegateSearch()
        {
            return searchDialog.isDelegateSearch;
        }

        /// <summary>
        /// Writes straight to the dialog's isDelegateSearch field, which the next Add click uses.
        /// </summary>
        internal void SetDelegateSearch(bool value)
        {
            searchDialog.isDelegateSearch = value;
        }

        internal bool HasSelection()
        {
            return memberListBox.SelectedIndex > -1;
        }

        internal void SetSelection(bool selected)
        {
            // When true, this keeps any current selection and otherwise picks the first item.
            // Example with 3 items: index -1 becomes max(-1, min(0, 2)) = 0, and index 2 stays 2.
            // With an empty list, max(-1, -1) = -1. When false, it clears the selection.
            memberListBox.SelectedIndex = selected ? Math.Max(memberListBox.SelectedIndex, Math.Min(0, memberListBox.Items.Count - 1)) : -1;
        }

        #endregion

        #region Add

        private void OnAddClick(object sender, EventArgs e)
        {
            if (searchDialog.ShowDialog() == DialogResult.OK)
            {
                var info = searchDialog.GetSelectedRecipients();

                // Same merge as in the directory editor, but duplicates are judged by Id. The two
                // assignments fire DataSourceChanged twice.
                Members = Members.Concat(info.Where(z => IsNotMember(z))).ToArray();
                Members = Members.OrderBy(z => z.DisplayName).ToArray();
            }
        }

        private bool IsNotMember(DelegateRecipient member)
        {
            return Members.Where(z => z.Id == member.Id).Count() == 0;
        }

        internal void ResetSelection()
        {
            // Selects the first item only when the control is enabled and the list is non-empty.
            // Otherwise it clears the selection.
            memberListBox.SelectedIndex = Enabled && memberListBox.Items.Count > 0 ? 0 : -1;
        }

        #endregion

        #region Remove

        private void OnRemoveClick(object sender, EventArgs e)
        {
            if (memberListBox.SelectedIndex > -1)
            {
                Members = Members.Where(z => IsNotSelected(z)).ToArray();
            }
        }

        private bool IsNotSelected(DelegateRecipient member)
        {
            // Removes an entry if either its Id or its PrimarySmtpAddress equals the selected
            // value. Example: a selected value "X" removes every entry with Id X or address X.
            return member.PrimarySmtpAddress != memberListBox.SelectedValue.ToString() && member.Id != memberListBox.SelectedValue.ToString();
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
            if (disposing)
            {
                searchDialog.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 이 메서드의 내용을 
        /// 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.memberListBox = new System.Windows.Forms.ListBox();
            this.removeButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // memberListBox
            // 
            this.memberListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memberListBox.FormattingEnabled = true;
            this.memberListBox.Location = new System.Drawing.Point(0, 0);
            this.memberListBox.Name = "memberListBox";
            this.memberListBox.Size = new System.Drawing.Size(211, 69);
            this.memberListBox.TabIndex = 0;
            // 
            // removeButton
            // 
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeButton.Location = new System.Drawing.Point(217, 26);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(67, 20);
            this.removeButton.TabIndex = 2;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.OnRemoveClick);
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addButton.Location = new System.Drawing.Point(217, 0);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(67, 20);
            this.addButton.TabIndex = 1;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.OnAddClick);
            // 
            // RecipientListEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.memberListBox);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Name = "__MultipleUserSelector";
            this.Size = new System.Drawing.Size(284, 70);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
