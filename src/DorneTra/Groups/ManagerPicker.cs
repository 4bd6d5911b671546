using System;
using System.Linq;
using System.Windows.Forms;
using 틳;

namespace DorneTra.Groups
{
    // Picks the one recipient of the directory that manages a group.
    public class ManagerPicker : UserControl
    {
        private RecipientSearchDialog searchDialog = new RecipientSearchDialog(false);
        private DirectoryMember[] members;
        private TextBox managerTextBox;
        private Button changeButton;
        private Button clearButton;

        public ManagerPicker()
        {
            InitializeComponent();
        }

        [System.ComponentModel.Bindable(true)]
        public DirectoryMember[] Members
        {
            get { return members; }
            set
            {
                members = value;
                managerTextBox.Text = value?.FirstOrDefault()?.PrimarySmtpAddress ?? string.Empty;
            }
        }

        internal void SetEditable(bool editable)
        {
            changeButton.Enabled = editable;
            clearButton.Enabled = editable;
        }

        private void OnChangeClick(object sender, EventArgs e)
        {
            if (searchDialog.ShowDialog() == DialogResult.OK && searchDialog.GetSelectedRecipients().Length > 0)
            {
                Members = searchDialog.GetSelectedRecipients().Take(1).ToArray();
            }
        }

        private void OnClearClick(object sender, EventArgs e)
        {
            Members = new DirectoryMember[0];
        }

        private void InitializeComponent()
        {
            this.managerTextBox = new System.Windows.Forms.TextBox();
            this.changeButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.managerTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.managerTextBox.Location = new System.Drawing.Point(0, 0);
            this.managerTextBox.Name = "managerTextBox";
            this.managerTextBox.ReadOnly = true;
            this.managerTextBox.Size = new System.Drawing.Size(211, 20);
            this.managerTextBox.TabIndex = 0;
            this.changeButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.changeButton.Enabled = false;
            this.changeButton.Location = new System.Drawing.Point(217, 0);
            this.changeButton.Name = "changeButton";
            this.changeButton.Size = new System.Drawing.Size(67, 20);
            this.changeButton.TabIndex = 1;
            this.changeButton.Text = "Change";
            this.changeButton.UseVisualStyleBackColor = true;
            this.changeButton.Click += new System.EventHandler(this.OnChangeClick);
            this.clearButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.clearButton.Enabled = false;
            this.clearButton.Location = new System.Drawing.Point(217, 26);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(67, 20);
            this.clearButton.TabIndex = 2;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.OnClearClick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.managerTextBox);
            this.Controls.Add(this.changeButton);
            this.Controls.Add(this.clearButton);
            this.Name = "ManagerPicker";
            this.Size = new System.Drawing.Size(284, 70);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
