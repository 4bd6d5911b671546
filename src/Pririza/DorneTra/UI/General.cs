using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DorneTra.Groups;
using 틳;

namespace Pririza.DorneTra.UI
{
    public class Panel_Groups : System.Windows.Forms.UserControl, IDataPanel
    {
        private GroupSelection groups;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureRefresh;
        private System.Windows.Forms.CheckBox checkOptionOne;
        private System.Windows.Forms.Button buttonEditItem;
        private System.Windows.Forms.Button buttonThirdEditor;
        private System.Windows.Forms.Label labelNameCaption;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelPrimaryCaption;
        private System.Windows.Forms.Button buttonEntries;
        private System.Windows.Forms.Label labelSecondaryCaption;
        private System.Windows.Forms.TextBox textSecondary;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonReload;
        private System.Windows.Forms.Label labelFirstEditor;
        private System.Windows.Forms.Label labelEntries;
        private System.Windows.Forms.Label labelThirdEditor;
        private System.Windows.Forms.Label labelSecondEditor;
        private System.Windows.Forms.Button buttonSecondEditor;
        private System.Windows.Forms.CheckBox checkOptionThree;
        private System.Windows.Forms.Button buttonFirstEditor;
        private System.Windows.Forms.Label labelEditItem;
        private System.Windows.Forms.CheckBox checkOptionTwo;
        private System.Windows.Forms.TextBox textPrimary;
        private System.Windows.Forms.ToolTip toolTip;

        public Panel_Groups()
        {
            this.InitializeComponent();
        }

        public GroupSelection Groups
        {
            get { return this.groups; }
            set { this.groups = value; }
        }

        public void DataBind()
        {
            if (Groups.GetCount() == 1)
            {
                labelName.DataBindings.Add(Strings.TextProperty(), Groups.GetItem(0).GetGroupDetails(), Strings.PrimarySmtpAddressMember());
                textPrimary.DataBindings.Add(Strings.TextProperty(), Groups.GetItem(0), Strings.DisplayNameFieldMember(), false, DataSourceUpdateMode.OnPropertyChanged);
                textSecondary.DataBindings.Add(Strings.TextProperty(), Groups.GetItem(0), Strings.AliasFieldMember(), false, DataSourceUpdateMode.OnPropertyChanged);
                buttonEditItem.DataBindings.Add(Strings.EnabledName(), Groups, Strings.EditableMember());
                buttonThirdEditor.DataBindings.Add(Strings.EnabledName(), Groups, Strings.IsO365DistGroupMember());
                buttonSecondEditor.DataBindings.Add(Strings.EnabledName(), Groups, Strings.EditableMember());
                buttonFirstEditor.DataBindings.Add(Strings.EnabledName(), Groups, Strings.EditableMember());
            }
            else
            {
                labelName.Text = Strings.MultipleValuesText();
                textPrimary.Text = Strings.MultipleValuesText();
                textPrimary.Enabled = false;
                buttonEditItem.Enabled = false;
                textSecondary.Text = Strings.MultipleValuesText();
                textSecondary.Enabled = false;
            }

            checkOptionOne.DataBindings.Add(Strings.CheckedProperty(), Groups, Strings.HideFromAddressListsMember(), false, DataSourceUpdateMode.OnPropertyChanged);
            checkOptionOne.DataBindings.Add(Strings.EnabledName(), Groups, Strings.EditableMember());

            checkOptionTwo.DataBindings.Add(Strings.CheckedProperty(), Groups, Strings.SecurityEnabledMember(), false, DataSourceUpdateMode.OnPropertyChanged);
            checkOptionTwo.DataBindings.Add(Strings.EnabledName(), Groups, Strings.EditableMember());

            checkOptionThree.DataBindings.Add(Strings.EnabledName(), Groups, Strings.IsDirSyncEnabledMember(), false, DataSourceUpdateMode.OnPropertyChanged);
            checkOptionThree.DataBindings.Add(Strings.CheckedProperty(), Groups, Strings.StartSyncOnCommitMember(), false, DataSourceUpdateMode.OnPropertyChanged);
            checkOptionThree.DataBindings.Add(Strings.TextProperty(), Groups, Strings.DirSyncTextMember(), false, DataSourceUpdateMode.OnPropertyChanged);

            labelStatus.DataBindings.Add(Strings.TextProperty(), Groups, Strings.StatusTextMember());
            Binding statusColor = new Binding(Strings.ForeColorProperty(), Groups, Strings.StatusWarningMember());
            statusColor.Format += new ConvertEventHandler((object sender, ConvertEventArgs args) => args.Value = (bool)args.Value ? Color.DarkRed : Color.DimGray);
            labelStatus.DataBindings.Add(statusColor);

            this.DataBindings.Add(Strings.StatusTooltipProperty(), Groups, Strings.StatusTooltipMember());

            buttonReload.DataBindings.Add(Strings.ReloadButtonProperty(), Groups, Strings.CanMailEnableMember());
        }

        public string StatusTooltip
        {
            get { return this.toolTip.GetToolTip(this.labelStatus); }
            set { this.toolTip.SetToolTip(this.labelStatus, value); }
        }

        private void refreshIcon(object sender, System.EventArgs args)
        {
            try
            {
                Operation_Pages.frmSettings.Execute();
            }
            catch (System.Exception ex)
            {
                global::틳.ErrorReporter.Report(ex, false);
            }
        }

        private void OnEntriesClick(object sender, System.EventArgs args)
        {
            try
            {
                using (CustomAttributesDialog dialog = new CustomAttributesDialog(Groups.GetItem(0).DisplayName, Groups.GetCount() == 1))
                {
                    dialog.SetCustomAttributes(Groups.GetCustomAttributes());
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        Groups.SetCustomAttributes(dialog.GetCustomAttributes());
                    }
                }
            }
            catch (System.Exception ex)
            {
                global::틳.ErrorReporter.Report(ex, false);
            }
        }

        private void OnEditItemClick(object sender, System.EventArgs args)
        {
            try
            {
                using (EmailAddressesDialog dialog = new EmailAddressesDialog(Groups.GetItem(0)))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        Groups.GetItem(0).SetEmailAddresses(dialog.GetEmailAddresses());
                        Groups.GetItem(0).TargetAddress = dialog.GetTargetAddress();
                    }
                }
            }
            catch (System.Exception ex)
            {
                global::틳.ErrorReporter.Report(ex, false);
            }
        }

        private void OnReloadClick(object sender, System.EventArgs args)
        {
            buttonReload.Enabled = false;
            try
            {
                Groups.EnableMail();
            }
            finally
            {
                buttonReload.Enabled = true;
            }
        }

        private void OnFirstEditorClick(object sender, System.EventArgs args)
        {
            this.ShowEditor(this.CreateDeliveryManagementDialog);
        }

        private void OnSecondEditorClick(object sender, System.EventArgs args)
        {
            this.ShowEditor(this.CreateManagersDialog);
        }

        private void OnThirdEditorClick(object sender, System.EventArgs args)
        {
            this.ShowEditor(this.CreateOwnersDialog);
        }

        private void ShowEditor(System.Func<IGroupDialog> createEditor)
        {
            try
            {
                IGroupDialog editor = createEditor.Invoke();
                if (editor.ShowModal() == DialogResult.OK)
                {
                    editor.UpdateDataSource();
                }
            }
            catch (System.Exception ex)
            {
                global::틳.ErrorReporter.Report(ex, false);
            }
        }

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel_Groups));
            this.pictureRefresh = new System.Windows.Forms.PictureBox();
            this.checkOptionOne = new System.Windows.Forms.CheckBox();
            this.buttonEditItem = new System.Windows.Forms.Button();
            this.buttonThirdEditor = new System.Windows.Forms.Button();
            this.labelNameCaption = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelPrimaryCaption = new System.Windows.Forms.Label();
            this.buttonEntries = new System.Windows.Forms.Button();
            this.labelSecondaryCaption = new System.Windows.Forms.Label();
            this.textSecondary = new System.Windows.Forms.TextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonReload = new System.Windows.Forms.Button();
            this.labelFirstEditor = new System.Windows.Forms.Label();
            this.labelEntries = new System.Windows.Forms.Label();
            this.labelThirdEditor = new System.Windows.Forms.Label();
            this.labelSecondEditor = new System.Windows.Forms.Label();
            this.buttonSecondEditor = new System.Windows.Forms.Button();
            this.checkOptionThree = new System.Windows.Forms.CheckBox();
            this.buttonFirstEditor = new System.Windows.Forms.Button();
            this.labelEditItem = new System.Windows.Forms.Label();
            this.checkOptionTwo = new System.Windows.Forms.CheckBox();
            this.textPrimary = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureRefresh)).BeginInit();
            this.SuspendLayout();

            this.pictureRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureRefresh.Image = ((System.Drawing.Image)(resources.GetObject(Strings.RefreshPictureImageKey())));
            this.pictureRefresh.Location = new System.Drawing.Point(334, 321);
            this.pictureRefresh.Name = Strings.RefreshPictureName();
            this.pictureRefresh.Size = new System.Drawing.Size(20, 20);
            this.pictureRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureRefresh.TabIndex = 81;
            this.pictureRefresh.TabStop = false;
            this.pictureRefresh.Click += new System.EventHandler(this.refreshIcon);

            this.checkOptionOne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkOptionOne.AutoSize = true;
            this.checkOptionOne.Location = new System.Drawing.Point(224, 74);
            this.checkOptionOne.Name = Strings.OptionOneCheckName();
            this.checkOptionOne.Size = new System.Drawing.Size(131, 17);
            this.checkOptionOne.TabIndex = 3;
            this.checkOptionOne.Text = Strings.OptionOneCheckText();
            this.checkOptionOne.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkOptionOne.UseVisualStyleBackColor = true;

            this.buttonEditItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditItem.Location = new System.Drawing.Point(224, 106);
            this.buttonEditItem.Name = Strings.EditItemButtonName();
            this.buttonEditItem.Size = new System.Drawing.Size(131, 23);
            this.buttonEditItem.TabIndex = 4;
            this.buttonEditItem.Text = Strings.EditItemButtonText();
            this.buttonEditItem.UseVisualStyleBackColor = true;
            this.buttonEditItem.Click += new System.EventHandler(this.OnEditItemClick);

            this.buttonThirdEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonThirdEditor.Location = new System.Drawing.Point(224, 186);
            this.buttonThirdEditor.Name = Strings.ThirdEditorButtonName();
            this.buttonThirdEditor.Size = new System.Drawing.Size(131, 23);
            this.buttonThirdEditor.TabIndex = 6;
            this.buttonThirdEditor.Text = Strings.ThirdEditorButtonText();
            this.buttonThirdEditor.UseVisualStyleBackColor = true;
            this.buttonThirdEditor.Click += new System.EventHandler(this.OnThirdEditorClick);

            this.labelNameCaption.Location = new System.Drawing.Point(7, 11);
            this.labelNameCaption.Name = Strings.NameCaptionLabelName();
            this.labelNameCaption.Size = new System.Drawing.Size(44, 20);
            this.labelNameCaption.TabIndex = 86;
            this.labelNameCaption.Text = Strings.NameCaptionLabelText();
            this.labelNameCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.labelName.Location = new System.Drawing.Point(85, 11);
            this.labelName.Name = Strings.NameLabelName();
            this.labelName.Size = new System.Drawing.Size(269, 20);
            this.labelName.TabIndex = 87;
            this.labelName.Text = Strings.PlaceholderLabelText();
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.labelPrimaryCaption.Location = new System.Drawing.Point(7, 39);
            this.labelPrimaryCaption.Name = Strings.PrimaryCaptionLabelName();
            this.labelPrimaryCaption.Size = new System.Drawing.Size(80, 20);
            this.labelPrimaryCaption.TabIndex = 88;
            this.labelPrimaryCaption.Text = Strings.PrimaryCaptionLabelText();
            this.labelPrimaryCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.buttonEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEntries.Location = new System.Drawing.Point(224, 266);
            this.buttonEntries.Name = Strings.EntriesButtonName();
            this.buttonEntries.Size = new System.Drawing.Size(131, 23);
            this.buttonEntries.TabIndex = 8;
            this.buttonEntries.Text = Strings.EntriesButtonText();
            this.buttonEntries.UseVisualStyleBackColor = true;
            this.buttonEntries.Click += new System.EventHandler(this.OnEntriesClick);

            this.labelSecondaryCaption.Location = new System.Drawing.Point(7, 69);
            this.labelSecondaryCaption.Name = Strings.SecondaryCaptionLabelName();
            this.labelSecondaryCaption.Size = new System.Drawing.Size(44, 20);
            this.labelSecondaryCaption.TabIndex = 90;
            this.labelSecondaryCaption.Text = Strings.SecondaryCaptionLabelText();

            this.textSecondary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textSecondary.Location = new System.Drawing.Point(85, 70);
            this.textSecondary.Name = Strings.SecondaryTextBoxName();
            this.textSecondary.Size = new System.Drawing.Size(114, 20);
            this.textSecondary.TabIndex = 0;

            this.labelStatus.AutoSize = true;
            this.labelStatus.ForeColor = System.Drawing.Color.DimGray;
            this.labelStatus.Location = new System.Drawing.Point(7, 298);
            this.labelStatus.Name = Strings.StatusLabelName();
            this.labelStatus.Size = new System.Drawing.Size(54, 13);
            this.labelStatus.TabIndex = 92;
            this.labelStatus.Text = Strings.PlaceholderLabelText();

            this.buttonReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReload.Location = new System.Drawing.Point(224, 11);
            this.buttonReload.Name = Strings.ReloadButtonName();
            this.buttonReload.Size = new System.Drawing.Size(131, 23);
            this.buttonReload.TabIndex = 1;
            this.buttonReload.Text = Strings.ReloadButtonText();
            this.buttonReload.UseVisualStyleBackColor = true;
            this.buttonReload.Click += new System.EventHandler(this.OnReloadClick);

            this.labelFirstEditor.Location = new System.Drawing.Point(7, 140);
            this.labelFirstEditor.Name = Strings.FirstEditorLabelName();
            this.labelFirstEditor.Size = new System.Drawing.Size(213, 34);
            this.labelFirstEditor.TabIndex = 94;
            this.labelFirstEditor.Text = Strings.FirstEditorLabelText();
            this.labelFirstEditor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.labelEntries.Location = new System.Drawing.Point(7, 266);
            this.labelEntries.Name = Strings.EntriesLabelName();
            this.labelEntries.Size = new System.Drawing.Size(215, 20);
            this.labelEntries.TabIndex = 95;
            this.labelEntries.Text = Strings.EntriesLabelText();
            this.labelEntries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.labelThirdEditor.Location = new System.Drawing.Point(7, 180);
            this.labelThirdEditor.Name = Strings.ThirdEditorLabelName();
            this.labelThirdEditor.Size = new System.Drawing.Size(215, 37);
            this.labelThirdEditor.TabIndex = 96;
            this.labelThirdEditor.Text = Strings.ThirdEditorLabelText();
            this.labelThirdEditor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.labelSecondEditor.Location = new System.Drawing.Point(7, 226);
            this.labelSecondEditor.Name = Strings.SecondEditorLabelName();
            this.labelSecondEditor.Size = new System.Drawing.Size(213, 20);
            this.labelSecondEditor.TabIndex = 99;
            this.labelSecondEditor.Text = Strings.SecondEditorLabelText();
            this.labelSecondEditor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.buttonSecondEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSecondEditor.Location = new System.Drawing.Point(224, 226);
            this.buttonSecondEditor.Name = Strings.SecondEditorButtonName();
            this.buttonSecondEditor.Size = new System.Drawing.Size(131, 23);
            this.buttonSecondEditor.TabIndex = 7;
            this.buttonSecondEditor.Text = Strings.SecondEditorButtonText();
            this.buttonSecondEditor.UseVisualStyleBackColor = true;
            this.buttonSecondEditor.Click += new System.EventHandler(this.OnSecondEditorClick);

            this.checkOptionThree.AutoSize = true;
            this.checkOptionThree.Location = new System.Drawing.Point(8, 324);
            this.checkOptionThree.Name = Strings.OptionThreeCheckName();
            this.checkOptionThree.Size = new System.Drawing.Size(176, 17);
            this.checkOptionThree.TabIndex = 9;
            this.checkOptionThree.Text = Strings.OptionThreeCheckText();
            this.checkOptionThree.UseVisualStyleBackColor = true;

            this.buttonFirstEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFirstEditor.Location = new System.Drawing.Point(223, 146);
            this.buttonFirstEditor.Name = Strings.FirstEditorButtonName();
            this.buttonFirstEditor.Size = new System.Drawing.Size(131, 23);
            this.buttonFirstEditor.TabIndex = 5;
            this.buttonFirstEditor.Text = Strings.FirstEditorButtonText();
            this.buttonFirstEditor.UseVisualStyleBackColor = true;
            this.buttonFirstEditor.Click += new System.EventHandler(this.OnFirstEditorClick);

            this.labelEditItem.Location = new System.Drawing.Point(7, 106);
            this.labelEditItem.Name = Strings.EditItemLabelName();
            this.labelEditItem.Size = new System.Drawing.Size(215, 23);
            this.labelEditItem.TabIndex = 104;
            this.labelEditItem.Text = Strings.EditItemLabelText();
            this.labelEditItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.checkOptionTwo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkOptionTwo.AutoSize = true;
            this.checkOptionTwo.Location = new System.Drawing.Point(224, 46);
            this.checkOptionTwo.Name = Strings.OptionTwoCheckName();
            this.checkOptionTwo.Size = new System.Drawing.Size(73, 17);
            this.checkOptionTwo.TabIndex = 2;
            this.checkOptionTwo.Text = Strings.OptionTwoCheckText();
            this.checkOptionTwo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkOptionTwo.UseVisualStyleBackColor = true;

            this.textPrimary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPrimary.Location = new System.Drawing.Point(85, 40);
            this.textPrimary.Name = Strings.PrimaryTextBoxName();
            this.textPrimary.Size = new System.Drawing.Size(114, 20);
            this.textPrimary.TabIndex = 105;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.textPrimary);
            this.Controls.Add(this.checkOptionTwo);
            this.Controls.Add(this.labelEditItem);
            this.Controls.Add(this.buttonFirstEditor);
            this.Controls.Add(this.checkOptionThree);
            this.Controls.Add(this.labelSecondEditor);
            this.Controls.Add(this.buttonSecondEditor);
            this.Controls.Add(this.labelThirdEditor);
            this.Controls.Add(this.labelEntries);
            this.Controls.Add(this.labelFirstEditor);
            this.Controls.Add(this.buttonReload);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.textSecondary);
            this.Controls.Add(this.labelSecondaryCaption);
            this.Controls.Add(this.buttonEntries);
            this.Controls.Add(this.labelPrimaryCaption);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelNameCaption);
            this.Controls.Add(this.buttonThirdEditor);
            this.Controls.Add(this.buttonEditItem);
            this.Controls.Add(this.checkOptionOne);
            this.Controls.Add(this.pictureRefresh);
            this.Name = Strings.GroupsPanelName();
            this.Size = new System.Drawing.Size(371, 350);
            ((System.ComponentModel.ISupportInitialize)(this.pictureRefresh)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IGroupDialog CreateDeliveryManagementDialog()
        {
            return new global::DorneTra.Groups.DeliveryManagementDialog(Groups);
        }

        private IGroupDialog CreateManagersDialog()
        {
            return new global::DorneTra.Groups.GroupManagersDialog(Groups);
        }

        private IGroupDialog CreateOwnersDialog()
        {
            return new global::DorneTra.Groups.GroupOwnersDialog(Groups);
        }
    }

    public class Office365ExpirationForm : System.Windows.Forms.Form
    {
        private bool showSettings;
        private Pririza.DorneTra.Office365.ExpirationSetting? selectedSetting;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label labelSetting;
        private System.Windows.Forms.ComboBox comboSetting;
        private System.Windows.Forms.Label labelExpired;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupCurrent;
        private System.Windows.Forms.LinkLabel linkTenant;
        private System.Windows.Forms.Label labelDaysLeft;
        private System.Windows.Forms.Label labelCurrentDate;
        private System.Windows.Forms.Label labelCurrentDateCaption;

        internal Pririza.DorneTra.Office365.ExpirationSetting? SelectedSetting
        {
            get { return this.selectedSetting; }
            set { this.selectedSetting = value; }
        }

        public Office365ExpirationForm(bool showExpirationSettings)
        {
            this.InitializeComponent();
            global::틳.UiHelper.SetDefaultBackColor(this);

            this.showSettings = showExpirationSettings;

            try
            {
                this.Text = (this.showSettings) ? Strings.ExpirationSettingsTitle() : Strings.ExpirationNotificationTitle();

                DateTime expires = Utility.ParseDate(Pririza.DorneTra.Properties.Settings.Default.Expires, true);
                if (expires <= DateTime.Now)
                {
                    this.labelExpired.Text = Strings.ExpiredText();
                    this.labelExpired.ForeColor = System.Drawing.Color.DarkRed;
                    this.labelSetting.Enabled = false;
                    this.comboSetting.Enabled = false;
                }
                else if (expires <= DateTime.Now.AddDays(30))
                {
                    this.labelExpired.Text = Strings.ExpiresSoonText();
                    this.labelExpired.ForeColor = System.Drawing.Color.DarkRed;
                }
                else
                {
                    this.labelExpired.Text = Strings.ValidText();
                    this.labelExpired.ForeColor = System.Drawing.Color.Black;
                }

                this.labelSetting.Text = (this.showSettings) ? Strings.SettingCaptionText() : Strings.NotificationCaptionText();
                this.labelCurrentDate.Text = Pririza.DorneTra.Properties.Settings.Default.Expires;
                this.linkTenant.Links.Add(0, 24, Strings.TenantLinkPrefix() + Pririza.DorneTra.Properties.Settings.Default.Tenant);

                this.comboSetting.Items.Clear();
                this.comboSetting.DataSource = new BindingSource(this.GetComboboxList(), null);
                this.comboSetting.DisplayMember = Strings.ComboDisplayMember();
                this.comboSetting.ValueMember = Strings.ComboValueMember();

                if (this.showSettings)
                {
                    string notification = Pririza.DorneTra.Properties.Settings.Default.ExpirationNotification;
                    if (notification == Constants.EXPIRATIONDAYSNOTIFYSKIP)
                    {
                        this.comboSetting.SelectedIndex = 1;
                    }
                    else
                    {
                        this.comboSetting.SelectedIndex = 0;
                    }
                    this.OnSettingDropDownClosed(this, null);
                }
                else
                {
                    this.comboSetting.SelectedIndex = 0;
                    this.OnSettingDropDownClosed(this, null);
                }
            }
            catch (Exception ex)
            {
                global::틳.ErrorReporter.Report(Strings.ExpirationErrorPrefix() + ex.Message, true);
            }
        }

        private void OnSettingDropDownClosed(object sender, System.EventArgs args)
        {
            try
            {
                this.SelectedSetting = new Pririza.DorneTra.Office365.ExpirationSetting?(((System.Collections.Generic.KeyValuePair<string, Pririza.DorneTra.Office365.ExpirationSetting>)this.comboSetting.SelectedItem).Value);
            }
            catch (System.Exception)
            {
            }
        }

        public System.Collections.Generic.Dictionary<string, Pririza.DorneTra.Office365.ExpirationSetting> GetComboboxList()
        {
            System.Collections.Generic.Dictionary<string, Pririza.DorneTra.Office365.ExpirationSetting> list = new System.Collections.Generic.Dictionary<string, Pririza.DorneTra.Office365.ExpirationSetting>();
            if (this.showSettings)
            {
                list.Add(Strings.EnabledName(), Pririza.DorneTra.Office365.ExpirationSetting.Enabled);
                list.Add(Strings.DisabledOptionText(), Pririza.DorneTra.Office365.ExpirationSetting.Disabled);
            }
            else
            {
                list.Add(Strings.TomorrowOptionText(), Pririza.DorneTra.Office365.ExpirationSetting.Tomorrow);
                list.Add(Strings.OneWeekOptionText(), Pririza.DorneTra.Office365.ExpirationSetting.OneWeek);
                list.Add(Strings.DisabledOptionText(), Pririza.DorneTra.Office365.ExpirationSetting.Disabled);
            }

            return list;
        }

        private void OnTenantLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs args)
        {
            Process.Start((string)args.Link.LinkData);
        }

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
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelSetting = new System.Windows.Forms.Label();
            this.comboSetting = new System.Windows.Forms.ComboBox();
            this.labelExpired = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupCurrent = new System.Windows.Forms.GroupBox();
            this.linkTenant = new System.Windows.Forms.LinkLabel();
            this.labelDaysLeft = new System.Windows.Forms.Label();
            this.labelCurrentDate = new System.Windows.Forms.Label();
            this.labelCurrentDateCaption = new System.Windows.Forms.Label();
            this.groupCurrent.SuspendLayout();
            this.SuspendLayout();

            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(113, 199);
            this.buttonOk.Name = Strings.OkButtonName();
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 16;
            this.buttonOk.Text = Strings.OkButtonText();
            this.buttonOk.UseVisualStyleBackColor = true;

            this.labelSetting.AutoSize = true;
            this.labelSetting.Location = new System.Drawing.Point(9, 165);
            this.labelSetting.Name = Strings.SettingLabelName();
            this.labelSetting.Size = new System.Drawing.Size(102, 13);
            this.labelSetting.TabIndex = 20;
            this.labelSetting.Text = Strings.SettingCaptionText();

            this.comboSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSetting.FormattingEnabled = true;
            this.comboSetting.Location = new System.Drawing.Point(113, 162);
            this.comboSetting.Name = Strings.SettingComboName();
            this.comboSetting.Size = new System.Drawing.Size(156, 21);
            this.comboSetting.TabIndex = 21;
            this.comboSetting.DropDownClosed += new System.EventHandler(this.OnSettingDropDownClosed);

            this.labelExpired.AutoSize = true;
            this.labelExpired.Location = new System.Drawing.Point(12, 14);
            this.labelExpired.Name = Strings.ExpiredLabelName();
            this.labelExpired.Size = new System.Drawing.Size(237, 13);
            this.labelExpired.TabIndex = 23;
            this.labelExpired.Text = Strings.ExpiresSoonText();

            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(194, 199);
            this.buttonCancel.Name = Strings.CancelButtonName();
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.Text = Strings.CancelButtonText();
            this.buttonCancel.UseVisualStyleBackColor = true;

            this.groupCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupCurrent.Controls.Add(this.linkTenant);
            this.groupCurrent.Controls.Add(this.labelDaysLeft);
            this.groupCurrent.Controls.Add(this.labelCurrentDate);
            this.groupCurrent.Controls.Add(this.labelCurrentDateCaption);
            this.groupCurrent.Location = new System.Drawing.Point(12, 40);
            this.groupCurrent.Name = Strings.CurrentGroupName();
            this.groupCurrent.Size = new System.Drawing.Size(256, 103);
            this.groupCurrent.TabIndex = 27;
            this.groupCurrent.TabStop = false;
            this.groupCurrent.Text = Strings.CurrentGroupText();

            this.linkTenant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkTenant.AutoSize = true;
            this.linkTenant.Location = new System.Drawing.Point(47, 75);
            this.linkTenant.Name = Strings.TenantLinkName();
            this.linkTenant.Size = new System.Drawing.Size(150, 13);
            this.linkTenant.TabIndex = 5;
            this.linkTenant.TabStop = true;
            this.linkTenant.Text = Strings.TenantLinkText();
            this.linkTenant.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTenantLinkClicked);

            this.labelDaysLeft.AutoSize = true;
            this.labelDaysLeft.Location = new System.Drawing.Point(7, 50);
            this.labelDaysLeft.Name = Strings.DaysLeftLabelName();
            this.labelDaysLeft.Size = new System.Drawing.Size(220, 13);
            this.labelDaysLeft.TabIndex = 4;
            this.labelDaysLeft.Text = Strings.DaysLeftLabelText();

            this.labelCurrentDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCurrentDate.Location = new System.Drawing.Point(145, 20);
            this.labelCurrentDate.Name = Strings.CurrentDateLabelName();
            this.labelCurrentDate.Size = new System.Drawing.Size(103, 13);
            this.labelCurrentDate.TabIndex = 2;
            this.labelCurrentDate.Text = Strings.CurrentDateLabelText();
            this.labelCurrentDate.TextAlign = System.Drawing.ContentAlignment.TopRight;

            this.labelCurrentDateCaption.AutoSize = true;
            this.labelCurrentDateCaption.Location = new System.Drawing.Point(7, 20);
            this.labelCurrentDateCaption.Name = Strings.CurrentDateCaptionName();
            this.labelCurrentDateCaption.Size = new System.Drawing.Size(80, 13);
            this.labelCurrentDateCaption.TabIndex = 0;
            this.labelCurrentDateCaption.Text = Strings.CurrentDateCaptionText();

            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(281, 234);
            this.Controls.Add(this.groupCurrent);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelExpired);
            this.Controls.Add(this.comboSetting);
            this.Controls.Add(this.labelSetting);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Strings.ExpirationFormName();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Strings.ExpirationFormText();
            this.groupCurrent.ResumeLayout(false);
            this.groupCurrent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
