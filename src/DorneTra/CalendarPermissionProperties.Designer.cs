namespace DorneTra
{
    using System.Windows.Forms;
    using Helpers;
    using Core;

    internal partial class CalendarPermissionProperties
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Mailbox settings being edited
        private global::틳.ExchangeMailbox mailbox;

        #region Windows Form Designer generated code
        #region Bound DataGridView

        private DataGridView dataGridView1;
        DataGridViewTextBoxColumn colDisplayName;
        DataGridViewTextBoxColumn colEmailAddresses;
        Button btnOK;
        Button btnCancel;
        Button btnAdd;
        Button btnRemove;
        Label lblCalendarProperties;
        ComboBox cmbCalendarPermissionType;
        private Label lblSharingPermission;
        private ComboBox cmbSharingPermissionType;
        [System.ComponentModel.Bindable(true)]
        internal CalendarAceCollection CalendarPermissions
        {
            get
            {
                return (CalendarAceCollection)dataGridView1.DataSource;
            }
            set
            {
                dataGridView1.DataSource = value;
            }
        }
        global::틳.MailRecipientSearchDialog addPersonFromADForm = new global::틳.MailRecipientSearchDialog(true);
        #endregion Bound DataGridView

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.colDisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEmailAddresses = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lblCalendarProperties = new System.Windows.Forms.Label();
            this.cmbCalendarPermissionType = new System.Windows.Forms.ComboBox();
            this.lblSharingPermission = new System.Windows.Forms.Label();
            this.cmbSharingPermissionType = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDisplayName,
            this.colEmailAddresses});
            this.dataGridView1.Location = new System.Drawing.Point(14, 21);
            this.dataGridView1.Name = DefaultStrings.txtData;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 62;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(360, 117);
            this.dataGridView1.TabIndex = 0;
            // 
            // colDisplayName
            // 
            this.colDisplayName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDisplayName.DataPropertyName = DefaultStrings.txtColDisplayNameDataPropertyName;
            this.colDisplayName.HeaderText = Globalization.nameColumnHeader;
            this.colDisplayName.MinimumWidth = 8;
            this.colDisplayName.Name = DefaultStrings.txtColDisplayNameDataPropertyName;
            this.colDisplayName.ReadOnly = true;
            // 
            // colEmailAddresses
            // 
            this.colEmailAddresses.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colEmailAddresses.DataPropertyName = DefaultStrings.txtColEmailAddressesDataPropertyName;
            this.colEmailAddresses.HeaderText = Globalization.emailColumnHeader;
            this.colEmailAddresses.MinimumWidth = 8;
            this.colEmailAddresses.Name = DefaultStrings.txtColEmailAddresses;
            this.colEmailAddresses.ReadOnly = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(220, 250);
            this.btnOK.Name = DefaultStrings.txtCmdOK;
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = Globalization.cmdOK;
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(301, 250);
            this.btnCancel.Name = DefaultStrings.txtCmdCancel;
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = Globalization.cmdCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(218, 146);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(2);
            this.btnAdd.Name = DefaultStrings.txtBtnAdd;
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = Globalization.txtBtnAdd;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(299, 146);
            this.btnRemove.Margin = new System.Windows.Forms.Padding(2);
            this.btnRemove.Name = DefaultStrings.txtBtnRemove;
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = Globalization.txtBtnRemove;
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // lblCalendarProperties
            // 
            this.lblCalendarProperties.AutoSize = true;
            this.lblCalendarProperties.Location = new System.Drawing.Point(11, 185);
            this.lblCalendarProperties.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCalendarProperties.Name = DefaultStrings.txtLblCalendarProperties;
            this.lblCalendarProperties.Size = new System.Drawing.Size(89, 13);
            this.lblCalendarProperties.TabIndex = 72;
            this.lblCalendarProperties.Text = Globalization.permissionLabel;
            // 
            // cmbCalendarPermissionType
            // 
            this.cmbCalendarPermissionType.FormattingEnabled = true;
            this.cmbCalendarPermissionType.Location = new System.Drawing.Point(138, 183);
            this.cmbCalendarPermissionType.Margin = new System.Windows.Forms.Padding(2);
            this.cmbCalendarPermissionType.Name = DefaultStrings.cmbCalendarPermissionType;
            this.cmbCalendarPermissionType.Size = new System.Drawing.Size(237, 21);
            this.cmbCalendarPermissionType.TabIndex = 3;
            // 
            // lblSharingPermission
            // 
            this.lblSharingPermission.AutoSize = true;
            this.lblSharingPermission.Location = new System.Drawing.Point(11, 220);
            this.lblSharingPermission.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSharingPermission.Name = DefaultStrings.txtLblSharingPermissionType;
            this.lblSharingPermission.Size = new System.Drawing.Size(121, 13);
            this.lblSharingPermission.TabIndex = 74;
            this.lblSharingPermission.Text = Globalization.lblSharingPermissionType;
            // 
            // cmbSharingPermissionType
            // 
            this.cmbSharingPermissionType.FormattingEnabled = true;
            this.cmbSharingPermissionType.Location = new System.Drawing.Point(138, 216);
            this.cmbSharingPermissionType.Margin = new System.Windows.Forms.Padding(2);
            this.cmbSharingPermissionType.Name = DefaultStrings.txtCmbSharingPermissionType;
            this.cmbSharingPermissionType.Size = new System.Drawing.Size(237, 21);
            this.cmbSharingPermissionType.TabIndex = 4;
            // 
            // EditCalendarPermission
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(387, 282);
            this.Controls.Add(this.cmbSharingPermissionType);
            this.Controls.Add(this.lblSharingPermission);
            this.Controls.Add(this.cmbCalendarPermissionType);
            this.Controls.Add(this.lblCalendarProperties);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = DefaultStrings.txtEditCalendarPermission;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Globalization.calendarPermissionsTitle;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
