/*
 * Edits a mailbox's calendar permission list through a grid bound to a CalendarAceCollection built
 * from the selected mailboxes' details. Selecting rows runs UpdateEditControls, which decides
 * which access-right and sharing choices apply and whether removal is allowed. Closing either
 * drop-down writes the chosen value into every selected row. Add and Remove change the bound
 * collection directly, and UpdateDataSource copies that collection back to the mailbox once the
 * dialog is done.
 */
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
        /// <param name="selectedMailboxes">The selected mailboxes.</param>
        public CalendarPermissionProperties(IFormMailbox selectedMailboxes)
        {
            this.InitializeComponent();
            // Only the two designer columns, bound through their DataPropertyName, are shown;
            // without this the grid would add a column for every public property of the entries.
            this.dataGridView1.AutoGenerateColumns = false;

            global::틳.UiHelper.SetDefaultBackColor(this);

            this.Text = selectedMailboxes.Count() == 1 ? (Globalization.mbxCalendarPermissions + selectedMailboxes[0].FullName) : Globalization.mbxCalendarPermissionsMultiple;

            this.mailbox = selectedMailboxes.GetMailboxDetails();
            // The grid gets a new collection built from the mailbox's list, so edits stay on the
            // form until UpdateDataSource assigns the collection back.
            this.CalendarPermissions = new CalendarAceCollection(this.mailbox.CalendarPermissions);

            // edit combobox
            cmbCalendarPermissionType.DataSource = new AccessRightList(true);
            cmbCalendarPermissionType.DisplayMember = "Value";

            // No access right is preselected before a row is chosen, and DropDownList blocks typed
            // text, so SelectedItem is either null or an item from the list.
            cmbCalendarPermissionType.SelectedItem = null;
            cmbCalendarPermissionType.DropDownStyle = ComboBoxStyle.DropDownList;

            // edit combobox
            cmbSharingPermissionType.DataSource = new SharingPermissionFlagList(true);
            cmbSharingPermissionType.DisplayMember = "Value";

            cmbSharingPermissionType.SelectedItem = null;
            cmbSharingPermissionType.DropDownStyle = ComboBoxStyle.DropDownList;

            this.addPersonFromADForm.isDelegateSearch = true;

            // Grid events
            this.dataGridView1.SelectionChanged += new EventHandler(this.dataGridView1_SelectionChanged);

            // Combobox events
            this.cmbCalendarPermissionType.DropDownClosed += new EventHandler(this.cmbCalendarPermissionType_DropDownClosed);
            // DropDownClosed fires only when the user closes the list, so the SelectedIndex values
            // set in UpdateEditControls never write back into the rows.
            this.cmbSharingPermissionType.DropDownClosed += new EventHandler(this.cmbSharingPermissionType_DropDownClosed);
        }

        #region Event Handlers

        #region Grid's Events

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            this.UpdateEditControls();
        }
        #endregion Grid's Events

        #region Calculate selected item
        /// <summary>
        /// Each flag starts true and can only be cleared by a selected row. For example, a default
        /// row plus one user row gives canRemove false and includeNone false. None is offered only
        /// when every selected row is a default or anonymous entry, and sharing is enabled only
        /// when every selected row has editor access. With no rows selected, all three flags stay
        /// true.
        /// </summary>
        private void UpdateEditControls()
        {
            bool includeNone = true;
            bool canRemove = true;
            bool showSharingPermissionType = true;

            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                if (this.CalendarPermissions[row.Index].DisplayName.ToLower() == Globalization.losDefault || this.CalendarPermissions[row.Index].DisplayName.ToLower() == Globalization.losAnonymous)
                {
                    canRemove = false;
                }
                else
                {
                    includeNone = false;
                }

                // The Sharing Permissions only apply to a single calendar permission level
                if (this.CalendarPermissions[row.Index].AccessRights.ToLower() != Globalization.editorAccessRight)
                {
                    showSharingPermissionType = false;
                }
            }

            // Rebinding rebuilds the item list with or without None, so the selection is cleared
            // after each rebind.
            cmbCalendarPermissionType.DataSource = new AccessRightList(includeNone);
            cmbCalendarPermissionType.SelectedItem = null;

            cmbSharingPermissionType.SelectedItem = null;
            cmbSharingPermissionType.Enabled = showSharingPermissionType;
            lblSharingPermission.Enabled = showSharingPermissionType;

            this.btnRemove.Enabled = canRemove;

            // edit controls
            if (dataGridView1.SelectedRows.Count == 1)
            {
                // When exactly one row is selected, its values are shown. FindStringExact returns
                // -1 for a name that is not in the list, which leaves the combo empty.
                var calendarResult = this.CalendarPermissions[dataGridView1.SelectedRows[0].Index];

                // calendar permission
                cmbCalendarPermissionType.SelectedIndex = cmbCalendarPermissionType.FindStringExact(calendarResult.AccessRightsFriendlyName);

                // sharing permission
                cmbSharingPermissionType.SelectedIndex = showSharingPermissionType ? cmbSharingPermissionType.FindStringExact(calendarResult.SharingPermissionFlagsName) : -1;
            }
        }
        #endregion Calculate selected item

        #region Combobox events
        private void cmbCalendarPermissionType_DropDownClosed(object sender, System.EventArgs e)
        {
            // A null item means nothing was chosen, and the rows are left as they are.
            string selectedX = cmbCalendarPermissionType.SelectedItem?.ToString().ToLower();
            if (selectedX == null)
            {
                return;
            }

            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                // The lowercase display text is matched back to its key in AccessRightList.values,
                // and the key is what is stored in the row.
                this.CalendarPermissions[row.Index].AccessRights = AccessRightList.values.First(item => item.Value.ToLower() == selectedX).Key;
                CalendarPermissions.ResetItem(row.Index);
            }

            // Sharing flags apply only to editor access, so any other choice disables the sharing
            // combo and clears its selection.
            if (selectedX == Globalization.editorAccessRight)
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
                // In a mixed selection, only rows that already have editor access get the sharing
                // flags; the other rows are skipped.
                if (CalendarPermissions[row.Index].AccessRights.ToLower() == Globalization.editorAccessRight)
                {
                    CalendarPermissions[row.Index].SharingPermissionFlags = SharingPermissionFlagList.settings.First(item => item.Value.ToLower() == selectedX).Key;
                }
            }
        }
        #endregion Combobox events

        #region Ok/Cancel/Apply events

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (addPersonFromADForm.ShowDialog() == DialogResult.OK)
            {
                foreach (var item in addPersonFromADForm.GetSelectedRecipients())
                {
                    // check if already in collection
                    var match = from match1X in this.CalendarPermissions where match1X.DisplayName.ToLower() == item.DisplayName.ToLower() select match1X;
                    // Duplicates are matched by display name ignoring case, so "Ann" and "ANN"
                    // count as the same entry. New entries start with reviewer access and null
                    // sharing flags.
                    if (match.Count() == 0)
                    {
                        this.CalendarPermissions.Add(new CalendarAce(item.DisplayName, item.PrimarySmtpAddress, Globalization.reviewerAccessRight, null));

                        // highlight new added entry
                        this.dataGridView1.ClearSelection();
                        // Add appends, so the new entry is the last grid row. Selecting it raises
                        // SelectionChanged, which refreshes the edit controls.
                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Selected = true;
                    }
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                // Rows are removed by their grid index. The Remove button is disabled while any
                // default or anonymous row is selected.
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
            // The mailbox keeps its old permissions until this runs, so it must be called after
            // the dialog closes for the edits to take effect.
            this.mailbox.CalendarPermissions = (CalendarAceCollection)dataGridView1.DataSource;
        }

        /// <summary>
        /// Shows the form as a modal dialog.
        /// </summary>
        /// <returns>The dialog result.</returns>
        DialogResult ICustomFormActions.ShowCustomDialog()
        {
            // Blocks until the user closes the form; the result comes from the OK or Cancel
            // button's DialogResult.
            return this.ShowDialog();
        }

        #endregion Custom FormClosing operations
    }
}
