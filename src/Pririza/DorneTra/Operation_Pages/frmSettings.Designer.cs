namespace Pririza.DorneTra.Operation_Pages
{
    partial class frmSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.label3 = new System.Windows.Forms.Label();
            this.txtO365_account = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtVersionSkip = new System.Windows.Forms.TextBox();
            this.lblSpecificSettings = new System.Windows.Forms.Label();
            this.lblProgramSettings = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtLogLocation = new System.Windows.Forms.TextBox();
            this.lblVersionSkip = new System.Windows.Forms.Label();
            this.lblSiteUrl = new System.Windows.Forms.Label();
            this.txtSiteUrl = new System.Windows.Forms.TextBox();
            this.lblProgramVersion = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.lblLicensingDetails = new System.Windows.Forms.Label();
            this.txtLicensingDetails = new System.Windows.Forms.TextBox();
            this.lblSyncSrv_Connection = new System.Windows.Forms.Label();
            this.linklbl_SyncSrv_Connection = new System.Windows.Forms.LinkLabel();
            this.linklbl_O365_Connection = new System.Windows.Forms.LinkLabel();
            this.img_valid_graph = new System.Windows.Forms.PictureBox();
            this.img_valid_SyncSrv = new System.Windows.Forms.PictureBox();
            this.img_valid_verify = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtverify_account = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.LinkMicrosoftAuthN = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.cboOfficeVersion = new System.Windows.Forms.ComboBox();
            this.lblOfficeVersion = new System.Windows.Forms.Label();
            this.cmdRefreshRefresTokenCommand = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.img_valid_graph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_valid_SyncSrv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_valid_verify)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "&Office";
            // 
            // txtO365_account
            // 
            this.txtO365_account.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtO365_account.Location = new System.Drawing.Point(73, 89);
            this.txtO365_account.Name = "txtO365_account";
            this.txtO365_account.ReadOnly = true;
            this.txtO365_account.Size = new System.Drawing.Size(180, 20);
            this.txtO365_account.TabIndex = 1;
            this.txtO365_account.Text = "<select to attach>";
            this.txtO365_account.Click += new System.EventHandler(this.cmdrefresh_O365_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(119, 411);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(200, 411);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtVersionSkip
            // 
            this.txtVersionSkip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVersionSkip.Enabled = false;
            this.txtVersionSkip.Location = new System.Drawing.Point(76, 298);
            this.txtVersionSkip.Name = "txtVersionSkip";
            this.txtVersionSkip.Size = new System.Drawing.Size(199, 20);
            this.txtVersionSkip.TabIndex = 3;
            // 
            // lblSpecificSettings
            // 
            this.lblSpecificSettings.AutoSize = true;
            this.lblSpecificSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpecificSettings.Location = new System.Drawing.Point(12, 215);
            this.lblSpecificSettings.Name = "lblSpecificSettings";
            this.lblSpecificSettings.Size = new System.Drawing.Size(122, 18);
            this.lblSpecificSettings.TabIndex = 57;
            this.lblSpecificSettings.Text = "O365 Settings";
            // 
            // lblProgramSettings
            // 
            this.lblProgramSettings.AutoSize = true;
            this.lblProgramSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgramSettings.Location = new System.Drawing.Point(12, 9);
            this.lblProgramSettings.Name = "lblProgramSettings";
            this.lblProgramSettings.Size = new System.Drawing.Size(171, 18);
            this.lblProgramSettings.TabIndex = 58;
            this.lblProgramSettings.Text = "Program Settings";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(12, 140);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(177, 18);
            this.label8.TabIndex = 59;
            this.label8.Text = "Verification Settings";
            // 
            // txtLogLocation
            // 
            this.txtLogLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogLocation.Location = new System.Drawing.Point(73, 164);
            this.txtLogLocation.Name = "txtLogLocation";
            this.txtLogLocation.Size = new System.Drawing.Size(180, 20);
            this.txtLogLocation.TabIndex = 2;
            this.txtLogLocation.TextChanged += new System.EventHandler(this.txtLogLocation_TextChanged);
            this.txtLogLocation.Validated += new System.EventHandler(this.VerifySyncServer);
            // 
            // lblVersionSkip
            // 
            this.lblVersionSkip.AutoSize = true;
            this.lblVersionSkip.Location = new System.Drawing.Point(12, 301);
            this.lblVersionSkip.Name = "lblVersionSkip";
            this.lblVersionSkip.Size = new System.Drawing.Size(44, 13);
            this.lblVersionSkip.TabIndex = 63;
            this.lblVersionSkip.Text = "Skip:";
            // 
            // lblSiteUrl
            // 
            this.lblSiteUrl.AutoSize = true;
            this.lblSiteUrl.Location = new System.Drawing.Point(12, 328);
            this.lblSiteUrl.Name = "lblSiteUrl";
            this.lblSiteUrl.Size = new System.Drawing.Size(58, 13);
            this.lblSiteUrl.TabIndex = 65;
            this.lblSiteUrl.Text = "Site:";
            // 
            // txtSiteUrl
            // 
            this.txtSiteUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSiteUrl.Enabled = false;
            this.txtSiteUrl.Location = new System.Drawing.Point(76, 325);
            this.txtSiteUrl.Name = "txtSiteUrl";
            this.txtSiteUrl.Size = new System.Drawing.Size(199, 20);
            this.txtSiteUrl.TabIndex = 4;
            // 
            // lblProgramVersion
            // 
            this.lblProgramVersion.AutoSize = true;
            this.lblProgramVersion.Location = new System.Drawing.Point(12, 355);
            this.lblProgramVersion.Name = "lblProgramVersion";
            this.lblProgramVersion.Size = new System.Drawing.Size(45, 13);
            this.lblProgramVersion.TabIndex = 67;
            this.lblProgramVersion.Text = "Version:";
            // 
            // txtVersion
            // 
            this.txtVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVersion.Enabled = false;
            this.txtVersion.Location = new System.Drawing.Point(76, 352);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(199, 20);
            this.txtVersion.TabIndex = 5;
            // 
            // lblLicensingDetails
            // 
            this.lblLicensingDetails.AutoSize = true;
            this.lblLicensingDetails.Location = new System.Drawing.Point(12, 382);
            this.lblLicensingDetails.Name = "lblLicensingDetails";
            this.lblLicensingDetails.Size = new System.Drawing.Size(44, 13);
            this.lblLicensingDetails.TabIndex = 69;
            this.lblLicensingDetails.Text = "Expires:";
            // 
            // txtLicensingDetails
            // 
            this.txtLicensingDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLicensingDetails.Enabled = false;
            this.txtLicensingDetails.Location = new System.Drawing.Point(76, 379);
            this.txtLicensingDetails.Name = "txtLicensingDetails";
            this.txtLicensingDetails.Size = new System.Drawing.Size(199, 20);
            this.txtLicensingDetails.TabIndex = 6;
            // 
            // lblSyncSrv_Connection
            // 
            this.lblSyncSrv_Connection.AutoSize = true;
            this.lblSyncSrv_Connection.Location = new System.Drawing.Point(12, 167);
            this.lblSyncSrv_Connection.Name = "lblSyncSrv_Connection";
            this.lblSyncSrv_Connection.Size = new System.Drawing.Size(41, 13);
            this.lblSyncSrv_Connection.TabIndex = 70;
            this.lblSyncSrv_Connection.Text = "&Server";
            // 
            // linklbl_SyncSrv_Connection
            // 
            this.linklbl_SyncSrv_Connection.AutoSize = true;
            this.linklbl_SyncSrv_Connection.ForeColor = System.Drawing.Color.Black;
            this.linklbl_SyncSrv_Connection.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.linklbl_SyncSrv_Connection.Location = new System.Drawing.Point(12, 188);
            this.linklbl_SyncSrv_Connection.Name = "linklbl_SyncSrv_Connection";
            this.linklbl_SyncSrv_Connection.Size = new System.Drawing.Size(56, 13);
            this.linklbl_SyncSrv_Connection.TabIndex = 71;
            this.linklbl_SyncSrv_Connection.Text = "linkLabel1";
            this.linklbl_SyncSrv_Connection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklbl_Connection_LinkClicked);
            // 
            // linklbl_O365_Connection
            // 
            this.linklbl_O365_Connection.AutoSize = true;
            this.linklbl_O365_Connection.ForeColor = System.Drawing.Color.Black;
            this.linklbl_O365_Connection.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.linklbl_O365_Connection.Location = new System.Drawing.Point(12, 113);
            this.linklbl_O365_Connection.Name = "linklbl_O365_Connection";
            this.linklbl_O365_Connection.Size = new System.Drawing.Size(138, 13);
            this.linklbl_O365_Connection.TabIndex = 72;
            this.linklbl_O365_Connection.Text = "Verification not verified";
            this.linklbl_O365_Connection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklbl_Connection_LinkClicked);
            // 
            // img_valid_graph
            // 
            this.img_valid_graph.Image = ((System.Drawing.Image)(resources.GetObject("cmdrefresh_Verify.Image")));
            this.img_valid_graph.Location = new System.Drawing.Point(256, 89);
            this.img_valid_graph.Name = "img_valid_graph";
            this.img_valid_graph.Size = new System.Drawing.Size(20, 20);
            this.img_valid_graph.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.img_valid_graph.TabIndex = 75;
            this.img_valid_graph.TabStop = false;
            this.img_valid_graph.Click += new System.EventHandler(this.cmdrefresh_O365_Click);
            // 
            // img_valid_SyncSrv
            // 
            this.img_valid_SyncSrv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.img_valid_SyncSrv.Image = global::Pririza.DorneTra.Properties.Resources.Icon_Symbol_Unknown;
            this.img_valid_SyncSrv.Location = new System.Drawing.Point(256, 164);
            this.img_valid_SyncSrv.Name = "img_valid_SyncSrv";
            this.img_valid_SyncSrv.Size = new System.Drawing.Size(20, 20);
            this.img_valid_SyncSrv.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.img_valid_SyncSrv.TabIndex = 61;
            this.img_valid_SyncSrv.TabStop = false;
            this.img_valid_SyncSrv.Click += new System.EventHandler(this.VerifySyncServer);
            // 
            // img_valid_verify
            // 
            this.img_valid_verify.Image = ((System.Drawing.Image)(resources.GetObject("cmdrefresh_O365.Image")));
            this.img_valid_verify.Location = new System.Drawing.Point(256, 62);
            this.img_valid_verify.Name = "img_valid_verify";
            this.img_valid_verify.Size = new System.Drawing.Size(20, 20);
            this.img_valid_verify.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.img_valid_verify.TabIndex = 78;
            this.img_valid_verify.TabStop = false;
            this.img_valid_verify.Click += new System.EventHandler(this.cmdrefresh_Verify_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 77;
            this.label2.Text = "&Verification";
            // 
            // txtverify_account
            // 
            this.txtverify_account.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtverify_account.Location = new System.Drawing.Point(73, 62);
            this.txtverify_account.Name = "txtverify_account";
            this.txtverify_account.ReadOnly = true;
            this.txtverify_account.Size = new System.Drawing.Size(180, 20);
            this.txtverify_account.TabIndex = 0;
            this.txtverify_account.Text = "<select to attach>";
            this.txtverify_account.Click += new System.EventHandler(this.cmdrefresh_Verify_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 242);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(176, 13);
            this.label4.TabIndex = 80;
            this.label4.Text = "Enter the MFA dedicated App Id";
            // 
            // LinkMicrosoftAuthN
            // 
            this.LinkMicrosoftAuthN.Location = new System.Drawing.Point(200, 237);
            this.LinkMicrosoftAuthN.Name = "LinkMicrosoftAuthN";
            this.LinkMicrosoftAuthN.Size = new System.Drawing.Size(75, 23);
            this.LinkMicrosoftAuthN.TabIndex = 82;
            this.LinkMicrosoftAuthN.Text = "Click for details";
            this.LinkMicrosoftAuthN.UseVisualStyleBackColor = true;
            this.LinkMicrosoftAuthN.Click += new System.EventHandler(this.LinkMicrosoftAuthN_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(12, 37);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(37, 13);
            this.lblVersion.TabIndex = 83;
            this.lblVersion.Text = "Version";
            // 
            // cboOfficeVersion
            // 
            this.cboOfficeVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOfficeVersion.FormattingEnabled = true;
            this.cboOfficeVersion.Location = new System.Drawing.Point(73, 34);
            this.cboOfficeVersion.Name = "cboOfficeVersion";
            this.cboOfficeVersion.Size = new System.Drawing.Size(180, 21);
            this.cboOfficeVersion.TabIndex = 84;
            this.cboOfficeVersion.DropDownClosed += new System.EventHandler(this.cboOfficeVersion_DropDownClosed);
            // 
            // lblOfficeVersion
            // 
            this.lblOfficeVersion.AutoSize = true;
            this.lblOfficeVersion.Location = new System.Drawing.Point(12, 271);
            this.lblOfficeVersion.Name = "lblOfficeVersion";
            this.lblOfficeVersion.Size = new System.Drawing.Size(170, 13);
            this.lblOfficeVersion.TabIndex = 85;
            this.lblOfficeVersion.Text = "Enter the MFA access/refresh token ";
            // 
            // cmdRefreshRefresTokenCommand
            // 
            this.cmdRefreshRefresTokenCommand.Location = new System.Drawing.Point(200, 267);
            this.cmdRefreshRefresTokenCommand.Name = "cmdRefreshRefresTokenCommand";
            this.cmdRefreshRefresTokenCommand.Size = new System.Drawing.Size(75, 23);
            this.cmdRefreshRefresTokenCommand.TabIndex = 86;
            this.cmdRefreshRefresTokenCommand.Text = "Clear";
            this.cmdRefreshRefresTokenCommand.UseVisualStyleBackColor = true;
            this.cmdRefreshRefresTokenCommand.Click += new System.EventHandler(this.CmdLicensingDetails_Click);
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(287, 444);
            this.Controls.Add(this.cmdRefreshRefresTokenCommand);
            this.Controls.Add(this.lblOfficeVersion);
            this.Controls.Add(this.cboOfficeVersion);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.LinkMicrosoftAuthN);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.img_valid_verify);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtverify_account);
            this.Controls.Add(this.img_valid_graph);
            this.Controls.Add(this.linklbl_O365_Connection);
            this.Controls.Add(this.linklbl_SyncSrv_Connection);
            this.Controls.Add(this.lblSyncSrv_Connection);
            this.Controls.Add(this.lblLicensingDetails);
            this.Controls.Add(this.txtLicensingDetails);
            this.Controls.Add(this.lblProgramVersion);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.lblSiteUrl);
            this.Controls.Add(this.txtSiteUrl);
            this.Controls.Add(this.lblVersionSkip);
            this.Controls.Add(this.img_valid_SyncSrv);
            this.Controls.Add(this.txtLogLocation);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblProgramSettings);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblSpecificSettings);
            this.Controls.Add(this.txtO365_account);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtVersionSkip);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure authentication";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSettings_FormClosed);
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.Shown += new System.EventHandler(this.frmSettings_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.img_valid_graph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_valid_SyncSrv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_valid_verify)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtO365_account;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtVersionSkip;
        private System.Windows.Forms.Label lblSpecificSettings;
        private System.Windows.Forms.Label lblProgramSettings;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtLogLocation;
        private System.Windows.Forms.PictureBox img_valid_SyncSrv;
        private System.Windows.Forms.Label lblVersionSkip;
        private System.Windows.Forms.Label lblSiteUrl;
        private System.Windows.Forms.TextBox txtSiteUrl;
        private System.Windows.Forms.Label lblProgramVersion;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Label lblLicensingDetails;
        private System.Windows.Forms.TextBox txtLicensingDetails;
        private System.Windows.Forms.Label lblSyncSrv_Connection;
        private System.Windows.Forms.LinkLabel linklbl_SyncSrv_Connection;
        private System.Windows.Forms.LinkLabel linklbl_O365_Connection;
        private System.Windows.Forms.PictureBox img_valid_graph;
        private System.Windows.Forms.PictureBox img_valid_verify;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtverify_account;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button LinkMicrosoftAuthN;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.ComboBox cboOfficeVersion;
        private System.Windows.Forms.Label lblOfficeVersion;
        private System.Windows.Forms.Button cmdRefreshRefresTokenCommand;
    }
}
