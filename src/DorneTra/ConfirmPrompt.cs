/*
 * Shows a fixed-size, always-on-top Yes/No dialog with an icon, a message and a check box. Enter
 * and Escape map to Yes and No through AcceptButton and CancelButton, and callers read the check
 * box through IsOptionChecked once the dialog closes.
 */
using System;
using System.Windows.Forms;
using DorneTra.Localization;

namespace DorneTra
{
    public class ConfirmPrompt : Form
    {
        private System.ComponentModel.IContainer components;
        private Button yesButton;
        private Button noButton;
        private CheckBox optionCheckBox;
        private Label messageLabel;
        private PictureBox iconPictureBox;

        public ConfirmPrompt()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads the check box's current state, so it reflects the user's choice only after the
        /// dialog has been shown.
        /// </summary>
        internal Boolean IsOptionChecked()
        {
            return optionCheckBox.Checked;
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.yesButton = new System.Windows.Forms.Button();
            this.noButton = new System.Windows.Forms.Button();
            this.optionCheckBox = new System.Windows.Forms.CheckBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // yesButton
            // 
            this.yesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesButton.Location = new System.Drawing.Point(168, 63);
            this.yesButton.Name = UiText.AcceptButtonName();
            this.yesButton.Size = new System.Drawing.Size(75, 23);
            this.yesButton.TabIndex = 18;
            this.yesButton.Text = UiText.YesText();
            this.yesButton.UseVisualStyleBackColor = true;
            // 
            // noButton
            // 
            this.noButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.noButton.Location = new System.Drawing.Point(249, 63);
            this.noButton.Name = UiText.CancelButtonName();
            this.noButton.Size = new System.Drawing.Size(75, 23);
            this.noButton.TabIndex = 19;
            this.noButton.Text = UiText.NoText();
            this.noButton.UseVisualStyleBackColor = true;
            // 
            // optionCheckBox
            // 
            this.optionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.optionCheckBox.AutoSize = true;
            this.optionCheckBox.Location = new System.Drawing.Point(12, 69);
            this.optionCheckBox.Name = UiText.OptionCheckBoxName();
            this.optionCheckBox.Size = new System.Drawing.Size(130, 17);
            this.optionCheckBox.TabIndex = 21;
            this.optionCheckBox.Text = UiText.OptionCheckBoxText();
            this.optionCheckBox.UseVisualStyleBackColor = true;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageLabel.Location = new System.Drawing.Point(52, 16);
            this.messageLabel.Name = UiText.MessageLabelName();
            this.messageLabel.Size = new System.Drawing.Size(274, 32);
            this.messageLabel.TabIndex = 22;
            this.messageLabel.Text = UiText.PromptMessageText();
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.Image = ImageResources.PromptIcon();
            this.iconPictureBox.InitialImage = null;
            this.iconPictureBox.Location = new System.Drawing.Point(12, 12);
            this.iconPictureBox.Name = UiText.IconPictureBoxName();
            this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
            this.iconPictureBox.TabIndex = 23;
            this.iconPictureBox.TabStop = false;
            // 
            // ConfirmPrompt
            // 
            this.AcceptButton = this.yesButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.noButton;
            this.ClientSize = new System.Drawing.Size(336, 98);
            this.Controls.Add(this.iconPictureBox);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.optionCheckBox);
            this.Controls.Add(this.yesButton);
            this.Controls.Add(this.noButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = UiText.ConfirmPromptName();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = UiText.ConfirmPromptTitle();
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
