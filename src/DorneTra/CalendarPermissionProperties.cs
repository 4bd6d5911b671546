namespace DorneTra
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Exchange365;
    using Helpers;
    using Core;
    using global::틳;

    /// <summary>
    /// This form allows a user to set the Calendar permissions for selected mailboxes.
    /// </summary>
    internal partial class CalendarPermissionProperties : Form, ICustomFormActions
    {
        /// <summary>
        /// Initializes a new instance of the CalendarPermissionProperties class.
        /// </summary>
        /// <param name="selectedMailboxX">The selected mailboxes.</param>
        public CalendarPermissionProperties(IFormMailbox selectedMailboxX)
        {
            this.InitializeComponent();
            this.dataGridView1.AutoGenerateColumns = false;

            global::틳.UiHelper.SetDefaultBackColor(this);

            this.Text = selectedMailboxX.Count() == 1 ? (Globalization.mbxCalendarPermissions + selectedMailboxX[0].FullName) : Globalization.mbxCalendarPermissionsMultiple;

            this.mailbox = selectedMailboxX.GetMailboxDetails();
            this.calPermCollectionX = new CalendarAceCollection(this.mailbox.CalendarPermissions);

            // edit combobox
            cmbCalendarPermissionType.DataSource = new AccessRightList(true);
            cmbCalendarPermissionType.DisplayMember = "Value";

            cmbCalendarPermissionType.SelectedItem = null;
            cmbCalendarPermissionType.DropDownStyle = ComboBoxStyle.DropDownList;

            // edit combobox
            cmbSharingPermissionType.DataSource = new SharingPermissionFlagList(true);
            cmbSharingPermissionType.DisplayMember = "Value";

            cmbSharingPermissionType.SelectedItem = null;
            cmbSharingPermissionType.DropDownStyle = ComboBoxStyle.DropDownList;

            this.addPersonFromADFormX.isDelegateSearch = true;

            // Grid events
            this.dataGridView1.SelectionChanged += new EventHandler(this.dataGridView1_SelectionChanged);

            // Combobox events
            this.cmbCalendarPermissionType.DropDownClosed += new EventHandler(this.cmbSelectedPermissionX_DropDownClosed);
            this.cmbSharingPermissionType.DropDownClosed += new EventHandler(this.cmbSharingPermissionType_DropDownClosed);
        }

        #region Event Handlers

        #region Grid's Events

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            this.Calculateitems();
        }
        #endregion Grid's Events

        #region Calculate selected item
        private void Calculateitems()
        {
            bool showCalendarPermissionsX = true;
            bool showSharingSettings = true;
            bool showSharingPermissionType = true;

            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                if (this.calPermCollectionX[row.Index].DisplayName.ToLower() == Globalization.losDefault || this.calPermCollectionX[row.Index].DisplayName.ToLower() == Globalization.losAnonymous)
                {
                    showSharingSettings = false;
                }
                else
                {
                    showCalendarPermissionsX = false;
                }

                // The Sharing Permissions only apply to a single calendar permission level
                if (this.calPermCollectionX[row.Index].AccessRights.ToLower() != Globalization.cal011)
                {
                    showSharingPermissionType = false;
                }
            }

            cmbCalendarPermissionType.DataSource = new AccessRightList(showCalendarPermissionsX);
            cmbCalendarPermissionType.SelectedItem = null;

            cmbSharingPermissionType.SelectedItem = null;
            cmbSharingPermissionType.Enabled = showSharingPermissionType;
            lblSharingPermission.Enabled = showSharingPermissionType;

            this.btnRemove.Enabled = showSharingSettings;

            // edit controls
            if (dataGridView1.SelectedRows.Count == 1)
            {
                var calendarResult = this.calPermCollectionX[dataGridView1.SelectedRows[0].Index];

                // calendar permission
                cmbCalendarPermissionType.SelectedIndex = cmbCalendarPermissionType.FindStringExact(calendarResult.AccessRightsFriendlyName);

                // sharing permission
                cmbSharingPermissionType.SelectedIndex = showSharingPermissionType ? cmbSharingPermissionType.FindStringExact(calendarResult.SharingPermissionFlagsName) : -1;
            }
        }
        #endregion Calculate selected item

        #region Combobox events
        private void cmbSelectedPermissionX_DropDownClosed(object sender, System.EventArgs e)
        {
            string selectedX = cmbCalendarPermissionType.SelectedItem?.ToString().ToLower();
            if (selectedX == null)
            {
                return;
            }

            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                this.calPermCollectionX[row.Index].AccessRights = AccessRightList.values.First(item => item.Value.ToLower() == selectedX).Key;
                calPermCollectionX.ResetItem(row.Index);
            }

            if (selectedX == Globalization.cal011)
            {
                cmbSharingPermissionType.Enabled = true;
                lblSharingPermission.Enabled = true;
            }
            else
            {
                cmbSharingPermissionType.Enabled = false;
                lblSharingPermission.Enabled = false;
                cmbSharingPermissionType.SelectedIndex = -1;
            }
        }

        private void cmbSharingPermissionType_DropDownClosed(object sender, System.EventArgs e)
        {
            string selectedX = cmbSharingPermissionType.SelectedItem?.ToString().ToLower();
            if (selectedX == null)
            {
                return;
            }

            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                if (calPermCollectionX[row.Index].AccessRights.ToLower() == Globalization.cal011)
                {
                    calPermCollectionX[row.Index].SharingPermissionFlags = SharingPermissionFlagList.settings.First(item => item.Value.ToLower() == selectedX).Key;
                }
            }
        }
        #endregion Combobox events

        #region Ok/Cancel/Apply events

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (addPersonFromADFormX.ShowDialog() == DialogResult.OK)
            {
                foreach (var item in addPersonFromADFormX.GetSelectedRecipients())
                {
                    // check if already in collection
                    var match = from match1X in this.calPermCollectionX where match1X.DisplayName.ToLower() == item.DisplayName.ToLower() select match1X;
                    if (match.Count() == 0)
                    {
                        this.calPermCollectionX.Add(new CalendarAce(item.DisplayName, item.PrimarySmtpAddress, Globalization.cal010, null));

                        // highlight new added entry
                        this.dataGridView1.ClearSelection();
                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Selected = true;
                    }
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                this.dataGridView1.Rows.RemoveAt(row.Index);
            }
        }

        #endregion Ok/Cancel/Apply events

        #endregion Event Handlers

        #region Custom FormClosing operations

        /// <summary>
        /// Update Data source before form closes.
        /// </summary>
        public void UpdateDataSource()
        {
            this.mailbox.CalendarPermissions = (CalendarAceCollection)dataGridView1.DataSource;
        }

        /// <summary>
        /// Shows the form as a modal dialog.
        /// </summary>
        /// <returns>The dialog result.</returns>
        DialogResult ICustomFormActions.ShowCustomDialog()
        {
            return this.ShowDialog();
        }

        #endregion Custom FormClosing operations
    }
}
