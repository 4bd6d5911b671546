namespace DorneTra
{
    using Helpers;

    public partial class MailboxPermissionProperties
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Text boxes ordered by tab index
        private System.Windows.Forms.TextBox[] textboxes;

        // Mailbox settings being edited
        private global::틳.ExchangeMailbox mailbox;

        // Indicates whether exactly one mailbox is selected
        private bool singleMailbox;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpPeriod = new System.Windows.Forms.GroupBox();
            this.radioWeek = new System.Windows.Forms.RadioButton();
            this.radioDay = new System.Windows.Forms.RadioButton();
            this.lblUnlimGoal = new System.Windows.Forms.Label();
            this.messageGoalX = new System.Windows.Forms.TextBox();
            this.lblSendGoal = new System.Windows.Forms.Label();
            this.messageWarnX = new System.Windows.Forms.TextBox();
            this.lblWarn = new System.Windows.Forms.Label();
            this.messageMaxX = new System.Windows.Forms.TextBox();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblReceive = new System.Windows.Forms.Label();
            this.lblSend = new System.Windows.Forms.Label();
            this.prgOperation = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblDetails = new System.Windows.Forms.Label();
            this.grpPeriod.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(223, 211);
            this.cmdOK.Name = DefaultStrings.txtCmdOK;
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = Globalization.cmdOK;
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(304, 211);
            this.cmdCancel.Name = DefaultStrings.txtCmdCancel;
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = Globalization.cmdCancel;
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // grpPeriod
            // 
            this.grpPeriod.Controls.Add(this.radioWeek);
            this.grpPeriod.Controls.Add(this.radioDay);
            this.grpPeriod.Controls.Add(this.lblUnlimGoal);
            this.grpPeriod.Controls.Add(this.messageGoalX);
            this.grpPeriod.Controls.Add(this.lblSendGoal);
            this.grpPeriod.Controls.Add(this.messageWarnX);
            this.grpPeriod.Controls.Add(this.lblWarn);
            this.grpPeriod.Controls.Add(this.lblReceive);
            this.grpPeriod.Controls.Add(this.lblSend);
            this.grpPeriod.Controls.Add(this.messageMaxX);
            this.grpPeriod.Controls.Add(this.lblMax);
            this.grpPeriod.Location = new System.Drawing.Point(12, 84);
            this.grpPeriod.Name = DefaultStrings.txtGrpPeriod;
            this.grpPeriod.Size = new System.Drawing.Size(366, 115);
            this.grpPeriod.TabIndex = 0;
            this.grpPeriod.TabStop = false;
            this.grpPeriod.Text = Globalization.grpSizeLimit;
            //
            // radioWeek
            //
            this.radioWeek.AutoSize = true;
            this.radioWeek.Location = new System.Drawing.Point(9, 42);
            this.radioWeek.Name = DefaultStrings.txtRadioWeek;
            this.radioWeek.Size = new System.Drawing.Size(111, 17);
            this.radioWeek.TabIndex = 1;
            this.radioWeek.TabStop = true;
            this.radioWeek.Text = Globalization.radioWeek;
            this.radioWeek.UseVisualStyleBackColor = true;
            this.radioWeek.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            //
            // radioDay
            //
            this.radioDay.AutoSize = true;
            this.radioDay.Location = new System.Drawing.Point(9, 19);
            this.radioDay.Name = DefaultStrings.txtRadioDay;
            this.radioDay.Size = new System.Drawing.Size(161, 17);
            this.radioDay.TabIndex = 0;
            this.radioDay.TabStop = true;
            this.radioDay.Text = Globalization.radioDay;
            this.radioDay.UseVisualStyleBackColor = true;
            this.radioDay.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // lblUnlimGoal
            // 
            this.lblUnlimGoal.AutoSize = true;
            this.lblUnlimGoal.Location = new System.Drawing.Point(214, 88);
            this.lblUnlimGoal.Name = DefaultStrings.txtLblUnlimGoal;
            this.lblUnlimGoal.Size = new System.Drawing.Size(22, 13);
            this.lblUnlimGoal.TabIndex = 16;
            this.lblUnlimGoal.Text = Globalization.lblGigabytes;
            // 
            // messageGoalX
            // 
            this.messageGoalX.Location = new System.Drawing.Point(253, 85);
            this.messageGoalX.Name = DefaultStrings.txtMessageGoalX;
            this.messageGoalX.Size = new System.Drawing.Size(78, 20);
            this.messageGoalX.TabIndex = 4;
            this.messageGoalX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.messageGoalX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaTextBox_KeyPress);
            // 
            // lblSendGoal
            // 
            this.lblSendGoal.AutoSize = true;
            this.lblSendGoal.Location = new System.Drawing.Point(331, 88);
            this.lblSendGoal.Name = DefaultStrings.txtLblSendGoal;
            this.lblSendGoal.Size = new System.Drawing.Size(22, 13);
            this.lblSendGoal.TabIndex = 19;
            this.lblSendGoal.Text = Globalization.lblGigabytes;
            // 
            // messageWarnX
            // 
            this.messageWarnX.Location = new System.Drawing.Point(135, 85);
            this.messageWarnX.Name = DefaultStrings.txtMessageWarnX;
            this.messageWarnX.Size = new System.Drawing.Size(78, 20);
            this.messageWarnX.TabIndex = 3;
            this.messageWarnX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.messageWarnX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaTextBox_KeyPress);
            // 
            // lblWarn
            // 
            this.lblWarn.AutoSize = true;
            this.lblWarn.Location = new System.Drawing.Point(88, 88);
            this.lblWarn.Name = DefaultStrings.txtLblWarn;
            this.lblWarn.Size = new System.Drawing.Size(22, 13);
            this.lblWarn.TabIndex = 13;
            this.lblWarn.Text = Globalization.lblGigabytes;
            // 
            // messageMaxX
            // 
            this.messageMaxX.Location = new System.Drawing.Point(9, 85);
            this.messageMaxX.Name = DefaultStrings.txtMessageMaxX;
            this.messageMaxX.Size = new System.Drawing.Size(78, 20);
            this.messageMaxX.TabIndex = 2;
            this.messageMaxX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.messageMaxX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaTextBox_KeyPress);
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.Location = new System.Drawing.Point(6, 69);
            this.lblMax.Name = DefaultStrings.txtLblMax;
            this.lblMax.Size = new System.Drawing.Size(50, 13);
            this.lblMax.TabIndex = 11;
            this.lblMax.Text = Globalization.lblMax;
            // 
            // lblReceive
            // 
            this.lblReceive.AutoSize = true;
            this.lblReceive.Location = new System.Drawing.Point(250, 69);
            this.lblReceive.Name = DefaultStrings.txtLblReceive;
            this.lblReceive.Size = new System.Drawing.Size(75, 13);
            this.lblReceive.TabIndex = 17;
            this.lblReceive.Text = Globalization.lblReceive;
            // 
            // lblSend
            // 
            this.lblSend.AutoSize = true;
            this.lblSend.Location = new System.Drawing.Point(132, 69);
            this.lblSend.Name = DefaultStrings.txtLblSend;
            this.lblSend.Size = new System.Drawing.Size(35, 13);
            this.lblSend.TabIndex = 14;
            this.lblSend.Text = Globalization.lblSend;
            // 
            // prgOperation
            // 
            this.prgOperation.Location = new System.Drawing.Point(12, 42);
            this.prgOperation.Name = DefaultStrings.txtPrgOperation;
            this.prgOperation.Size = new System.Drawing.Size(366, 10);
            this.prgOperation.TabIndex = 19;
            // 
            // lblDetails
            // 
            this.lblDetails.AutoSize = true;
            this.lblDetails.Location = new System.Drawing.Point(9, 23);
            this.lblDetails.Name = DefaultStrings.txtLblDetails;
            this.lblDetails.Size = new System.Drawing.Size(78, 13);
            this.lblDetails.TabIndex = 18;
            this.lblDetails.Text = Globalization.lblDetails;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblStatus.Location = new System.Drawing.Point(12, 57);
            this.lblStatus.Name = DefaultStrings.txtLblStatus;
            this.lblStatus.Size = new System.Drawing.Size(50, 13);
            this.lblStatus.TabIndex = 21;
            this.lblStatus.Text = Globalization.lblStatus;
            // 
            // EditMailboxPermission
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(391, 246);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.grpPeriod);
            this.Controls.Add(this.prgOperation);
            this.Controls.Add(this.lblDetails);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = DefaultStrings.txtEditMailboxQuotas;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Globalization.mailboxQuotasTitle;
            this.grpPeriod.ResumeLayout(false);
            this.grpPeriod.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.GroupBox grpPeriod;
        private System.Windows.Forms.RadioButton radioWeek;
        private System.Windows.Forms.RadioButton radioDay;
        private System.Windows.Forms.Label lblUnlimGoal;
        private System.Windows.Forms.TextBox messageGoalX;
        private System.Windows.Forms.Label lblSendGoal;
        private System.Windows.Forms.TextBox messageWarnX;
        private System.Windows.Forms.Label lblWarn;
        private System.Windows.Forms.TextBox messageMaxX;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.Label lblReceive;
        private System.Windows.Forms.Label lblSend;
        private System.Windows.Forms.ProgressBar prgOperation;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblDetails;
    }
}
