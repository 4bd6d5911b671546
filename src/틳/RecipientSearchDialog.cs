using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace 틳
{
    #region class DirectoryMember
    // A recipient of the directory that a group attribute names by its distinguished name.
    public class DirectoryMember
    {
        public string DistinguishedName { get; private set; }

        public string DisplayName { get; private set; }

        public string PrimarySmtpAddress { get; private set; }

        internal bool IsGroup { get; private set; }

        internal bool IsDistributionList { get; private set; }

        public DirectoryMember(string distinguishedName) : this(new DirectoryEntry("LDAP://" + distinguishedName), distinguishedName)
        {
        }

        internal DirectoryMember(DirectoryEntry entry, string distinguishedName)
        {
            DistinguishedName = distinguishedName;
            try
            {
                object[] classes = entry.Properties["objectClass"].Value as object[] ?? new object[] { entry.Properties["objectClass"].Value };
                IsGroup = classes.Contains("group");
                IsDistributionList = IsGroup && ((int?)entry.Properties["groupType"].Value & unchecked((int)0x80000000)) == 0;
                DisplayName = (string)entry.Properties["displayName"].Value ?? (string)entry.Properties["cn"].Value;
                PrimarySmtpAddress = (string)entry.Properties["mail"].Value;
            }
            catch (COMException)
            {
            }
            DisplayName = DisplayName ?? distinguishedName.Split(',')[0].Substring(distinguishedName.IndexOf('=') + 1);
            PrimarySmtpAddress = PrimarySmtpAddress ?? DisplayName;
        }
    }
    #endregion

    #region class RecipientSearchDialog
    // Finds users, contacts and groups of the directory by name or e-mail address.
    public class RecipientSearchDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox searchTextBox;
        private Button searchButton;
        protected ListBox resultListBox;
        private Button okButton;
        private Button cancelButton;

        public bool ExcludeDistributionList { get; set; }

        public bool ExcludeGroups { get; set; }

        public RecipientSearchDialog(bool multiSelect)
        {
            InitializeComponent();
            UiHelper.SetDefaultBackColor(this);
            resultListBox.SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
            resultListBox.DisplayMember = "PrimarySmtpAddress";
        }

        internal DirectoryMember[] GetSelectedRecipients()
        {
            return resultListBox.SelectedItems.Cast<DirectoryMember>().ToArray();
        }

        internal void Search(string text)
        {
            string value = text.Trim().Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("*", "\\2a");
            string filter = "(&" + Classes() + "(|(cn=" + value + "*)(displayName=" + value + "*)(mail=" + value + "*)))";
            using (DirectorySearcher searcher = new DirectorySearcher(filter))
            {
                resultListBox.DataSource = Results(searcher.FindAll().Cast<SearchResult>().Select(result => result.GetDirectoryEntry()));
            }
        }

        // The objects searched for, and the results shown for the entries found.
        protected virtual string Classes()
        {
            return "(|(objectClass=user)(objectClass=contact)(objectClass=group))";
        }

        protected virtual object[] Results(IEnumerable<DirectoryEntry> entries)
        {
            return entries
                .Select(entry => new DirectoryMember(entry, (string)entry.Properties["distinguishedName"].Value))
                .Where(member => !(member.IsGroup && ExcludeGroups) && !(member.IsDistributionList && ExcludeDistributionList))
                .OrderBy(member => member.DisplayName)
                .ToArray();
        }

        private void OnSearchClick(object sender, EventArgs e)
        {
            try
            {
                Search(searchTextBox.Text);
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.searchButton = new System.Windows.Forms.Button();
            this.resultListBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.searchTextBox.Location = new System.Drawing.Point(12, 12);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(229, 20);
            this.searchTextBox.TabIndex = 0;
            this.searchButton.Location = new System.Drawing.Point(247, 10);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 1;
            this.searchButton.Text = "Search";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.OnSearchClick);
            this.resultListBox.FormattingEnabled = true;
            this.resultListBox.Location = new System.Drawing.Point(12, 41);
            this.resultListBox.Name = "resultListBox";
            this.resultListBox.Size = new System.Drawing.Size(310, 160);
            this.resultListBox.TabIndex = 2;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(166, 211);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(247, 211);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.AcceptButton = this.searchButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(334, 246);
            this.Controls.Add(this.searchTextBox);
            this.Controls.Add(this.searchButton);
            this.Controls.Add(this.resultListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectRecipients";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select recipients";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    #endregion
}
