/*
 * A Windows Forms page that shows mailbox settings for the users held in a UserCollection and
 * opens a dialog for each setting. The caller sets Users and then calls DataBind, which binds the
 * controls to the collection, to its first item or to the object GetMailbox returns, so text,
 * checked state, colour and the bound flags follow those sources. Every dialog button passes a
 * factory to ShowDialogAndUpdate, which shows the dialog and writes back only on OK. Exceptions in
 * most handlers go to ErrorReporter instead of escaping the event.
 */
namespace 틳
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class MailboxPage : UserControl, IUserPage
    {
        /// <summary>
        /// Backing field for Users. It stays null until the caller assigns it, and DataBind
        /// dereferences it at once, so it must be set first.
        /// </summary>
        private UserCollection users;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.CheckBox toggleDisableCheckBox;
        private System.Windows.Forms.Label emailLabel;
        private System.Windows.Forms.TextBox emailTextBox;
        private System.Windows.Forms.Label propertyMailboxSettingsLabel;
        private System.Windows.Forms.Button viewMailboxSettingsButton;
        private System.Windows.Forms.Label changeExchangeSettingsHideFromAddressListLabel;
        private System.Windows.Forms.Button toggleHideFromAddressListsButton;
        private System.Windows.Forms.Label changeExchangeSettingsMaxRecipientsPerMessageLabel;
        private System.Windows.Forms.Button viewMaxRecipientsPerMessageButton;
        private System.Windows.Forms.Label userPrincipalNameLabel;
        private System.Windows.Forms.Label userPrincipalNameValueLabel;
        private System.Windows.Forms.Label unlockQuotaLabel;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.ComboBox typeComboBox;
        private System.Windows.Forms.CheckBox toggleUnlockedQuotaStateCheckBox;
        private System.Windows.Forms.Button applyTypeButton;
        private System.Windows.Forms.Label propertyMoveMailboxLabel;
        private System.Windows.Forms.Button viewMoveMailboxButton;
        private System.Windows.Forms.Button toggleEnableArchiveButton;
        private System.Windows.Forms.Label propertyEnableArchiveLabel;
        private System.Windows.Forms.Label propertyAutoExpandMailboxLabel;
        private System.Windows.Forms.Button viewAutoExpandMailboxButton;
        private System.Windows.Forms.Button changeTypeButton;

        /// <summary>
        /// Setting this after DataBind does not rebind, because the bindings keep references to the
        /// objects that were current when they were created.
        /// </summary>
        public UserCollection Users
        {
            get
            {
                return users;
            }

            set
            {
                users = value;
            }
        }

        /// <summary>
        /// Builds only the controls; no data is shown until DataBind runs.
        /// </summary>
        public MailboxPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call at most once per instance: adding a second binding for the same control property
        /// makes Windows Forms throw ArgumentException.
        /// </summary>
        public void DataBind()
        {
            // With exactly one user, the text fields bind straight to Users[0]. With any other
            // count, the single-value controls are cleared and disabled.
            if (Users.GetCount() == 1)
            {
                userPrincipalNameValueLabel.DataBindings.Add(a.hz.트튙(), Users[0], a.hz.틯틽());
                // OnPropertyChanged pushes every keystroke back to the user object rather than
                // waiting for validation.
                emailTextBox.DataBindings.Add(a.hz.트튙(), Users[0], a.hz.틯틉(), false, DataSourceUpdateMode.OnPropertyChanged);
                emailTextBox.DataBindings.Add(a.hz.틷(), Users[0], a.hz.틎튿());
            }
            else
            {
                userPrincipalNameValueLabel.Text = a.hz.틎틦();
                emailTextBox.Text = string.Empty;
                emailTextBox.Enabled = false;
                emailLabel.Enabled = false;
                toggleHideFromAddressListsButton.Enabled = false;
            }

            // The members are set before DataSource so that the items are formatted with them when
            // the list is first filled.
            typeComboBox.DisplayMember = a.hz.틎();
            typeComboBox.ValueMember = a.hz.튟();
            typeComboBox.DataSource = typeOptions;
            // The Format handler runs each time the source value is pushed to the control, before
            // the combo shows it.
            Binding typeBinding = new Binding(a.hz.트튙(), Users[0], a.hz.틝틋());
            typeBinding.Format += TypeBinding_Format;
            typeComboBox.DataBindings.Add(typeBinding);
            typeComboBox.DataBindings.Add(a.hz.틎틑(), Users.GetMailbox(), a.hz.틎틟(), false, DataSourceUpdateMode.OnPropertyChanged);
            BindEnabledToNotNull(typeComboBox, Users.GetMailbox(), a.hz.틎틟());
            applyTypeButton.DataBindings.Add(a.hz.트틄(), Users, a.hz.트튒());
            changeTypeButton.DataBindings.Add(a.hz.트틄(), Users, a.hz.틎틩());
            toggleDisableCheckBox.DataBindings.Add(a.hz.틯튖(), Users, a.hz.틯튾(), false, DataSourceUpdateMode.OnPropertyChanged);
            toggleDisableCheckBox.DataBindings.Add(a.hz.틷(), Users, a.hz.틎튿());
            changeTypeButton.DataBindings.Add(a.hz.틷(), Users.GetMailbox(), a.hz.틎틬());
            BindEnabledToNotNull(viewMailboxSettingsButton, Users.GetMailbox(), a.hz.틎틽());
            viewMaxRecipientsPerMessageButton.DataBindings.Add(a.hz.틷(), Users.GetMailbox(), a.hz.틎튔());
            toggleHideFromAddressListsButton.DataBindings.Add(a.hz.틷(), Users.GetMailbox(), a.hz.틎튷());
            viewMoveMailboxButton.DataBindings.Add(a.hz.틷(), Users.GetMailbox(), a.hz.틎틉());
            BindEnabledToNotNull(viewAutoExpandMailboxButton, Users.GetMailbox(), a.hz.틎틣());
            BindEnabledToNotNull(toggleEnableArchiveButton, Users.GetMailbox(), a.hz.틎틣());
            toggleUnlockedQuotaStateCheckBox.DataBindings.Add(a.hz.틷(), Users, a.hz.트튰(), false, DataSourceUpdateMode.OnPropertyChanged);
            toggleUnlockedQuotaStateCheckBox.DataBindings.Add(a.hz.틯튖(), Users, a.hz.트트(), false, DataSourceUpdateMode.OnPropertyChanged);
            toggleUnlockedQuotaStateCheckBox.DataBindings.Add(a.hz.트튙(), Users, a.hz.트틪(), false, DataSourceUpdateMode.OnPropertyChanged);
            unlockQuotaLabel.DataBindings.Add(a.hz.트튙(), Users, a.hz.트틮());
            // The cast needs the source member to yield a bool. true gives DarkRed and false gives
            // DimGray, the same colour the designer sets at start.
            var quotaColorBinding = new Binding(a.hz.틯튴(), Users, a.hz.틎튝());
            quotaColorBinding.Format += (sender, args) => args.Value = (bool)args.Value ? Color.DarkRed : Color.DimGray;
            unlockQuotaLabel.DataBindings.Add(quotaColorBinding);
        }

        /// <summary>
        /// The Format handler replaces any source value with a bool, so the control property gets
        /// true when the member is non-null and false when it is null. Example: GetMailbox() member
        /// null → false.
        /// </summary>
        private void BindEnabledToNotNull(Control control, object dataSource, string dataMember)
        {
            Binding binding = new Binding(a.hz.틷(), dataSource, dataMember);
            binding.Format += (sender, args) => args.Value = args.Value != null;
            control.DataBindings.Add(binding);
        }

        /// <summary>
        /// Filling the list in DataBind can raise this while the combo is still disabled by the
        /// designer, so the Enabled check keeps that fill from showing the message. A SelectedValue
        /// that is not a string throws InvalidCastException, which the catch below reports.
        /// </summary>
        private void TypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The warning needs all four conditions: combo enabled, that option selected,
                // GetCanMailEnable true and GetHasExchange false.
                if (typeComboBox.Enabled && (string)typeComboBox.SelectedValue == a.hz.틎팀() && Users.GetCanMailEnable() && !Users.GetHasExchange())
                {
                    MessageBox.Show(a.hz.틎튶(), a.hz.틎틲(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception exception)
            {
                ErrorReporter.Report(exception, false);
            }
        }

        /// <summary>
        /// Each click handler passes a factory method rather than a built dialog, so exceptions
        /// thrown while a dialog is constructed are also caught and reported.
        /// </summary>
        private void ViewMailboxSettingsButton_Click(object sender, EventArgs e)
        {
            ShowDialogAndUpdate(CreateForwardingDialog);
        }

        private void ViewMaxRecipientsPerMessageButton_Click(object sender, EventArgs e)
        {
            ShowDialogAndUpdate(CreateQuotaDialog);
        }

        private void ToggleHideFromAddressListsButton_Click(object sender, EventArgs e)
        {
            ShowDialogAndUpdate(CreateDelegatesDialog);
        }

        private void ViewMoveMailboxButton_Click(object sender, EventArgs e)
        {
            ShowDialogAndUpdate(CreateRoomSettingsDialog);
        }

        private void ViewAutoExpandMailboxButton_Click(object sender, EventArgs e)
        {
            ShowDialogAndUpdate(CreateCalendarPermissionsDialog);
        }

        private void ToggleEnableArchiveButton_Click(object sender, EventArgs e)
        {
            ShowDialogAndUpdate(CreateEnableArchiveDialog);
        }

        private void ChangeTypeButton_Click(object sender, EventArgs e)
        {
            ShowDialogAndUpdate(CreateChangeTypeDialog);
        }

        /// <summary>
        /// Builds the dialog, shows it modally and calls UpdateDataSource only when the result is
        /// OK. Cancel or any other result leaves the data untouched.
        /// </summary>
        private void ShowDialogAndUpdate(Func<ICustomFormActions> createDialog)
        {
            try
            {
                ICustomFormActions dialog = createDialog();
                if (dialog.ShowCustomDialog() == DialogResult.OK)
                {
                    dialog.UpdateDataSource();
                }
            }
            catch (Exception exception)
            {
                ErrorReporter.Report(exception, false);
            }
        }

        /// <summary>
        /// Runs CreateMailboxes at once, with no dialog or confirmation step.
        /// </summary>
        private void ApplyTypeButton_Click(object sender, EventArgs e)
        {
            Users.CreateMailboxes();
        }

        /// <param name="disposing">              true이면 관리되는 리소스가 삭제되고, 그렇지 
        /// 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only when disposing is true, while base.Dispose always
            // runs so the control and its children are released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region     

        /// <summary>
        /// Most dialog buttons and the type combo start disabled, and the bindings added in
        /// DataBind change their state. applyTypeButton and changeTypeButton sit at the same point
        /// (237, 46) and size, so they overlap exactly.
        /// </summary>
        private void InitializeComponent()
        {
            this.toggleDisableCheckBox = new System.Windows.Forms.CheckBox();
            this.emailLabel = new System.Windows.Forms.Label();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.propertyMailboxSettingsLabel = new System.Windows.Forms.Label();
            this.viewMailboxSettingsButton = new System.Windows.Forms.Button();
            this.changeExchangeSettingsHideFromAddressListLabel = new System.Windows.Forms.Label();
            this.toggleHideFromAddressListsButton = new System.Windows.Forms.Button();
            this.changeExchangeSettingsMaxRecipientsPerMessageLabel = new System.Windows.Forms.Label();
            this.viewMaxRecipientsPerMessageButton = new System.Windows.Forms.Button();
            this.userPrincipalNameLabel = new System.Windows.Forms.Label();
            this.userPrincipalNameValueLabel = new System.Windows.Forms.Label();
            this.unlockQuotaLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.toggleUnlockedQuotaStateCheckBox = new System.Windows.Forms.CheckBox();
            this.applyTypeButton = new System.Windows.Forms.Button();
            this.propertyMoveMailboxLabel = new System.Windows.Forms.Label();
            this.viewMoveMailboxButton = new System.Windows.Forms.Button();
            this.toggleEnableArchiveButton = new System.Windows.Forms.Button();
            this.propertyEnableArchiveLabel = new System.Windows.Forms.Label();
            this.propertyAutoExpandMailboxLabel = new System.Windows.Forms.Label();
            this.viewAutoExpandMailboxButton = new System.Windows.Forms.Button();
            this.changeTypeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // toggleDisableCheckBox
            // 
            this.toggleDisableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleDisableCheckBox.AutoSize = true;
            this.toggleDisableCheckBox.Location = new System.Drawing.Point(237, 77);
            this.toggleDisableCheckBox.Name = a.hz.틎틖();
            this.toggleDisableCheckBox.Size = new System.Drawing.Size(131, 17);
            this.toggleDisableCheckBox.TabIndex = 3;
            this.toggleDisableCheckBox.Text = a.hz.틎팄();
            this.toggleDisableCheckBox.UseVisualStyleBackColor = true;
            // 
            // emailLabel
            // 
            this.emailLabel.AutoSize = true;
            this.emailLabel.Location = new System.Drawing.Point(7, 78);
            this.emailLabel.Name = a.hz.틎튖();
            this.emailLabel.Size = new System.Drawing.Size(32, 13);
            this.emailLabel.TabIndex = 4;
            this.emailLabel.Text = a.hz.틎틃();
            // 
            // emailTextBox
            // 
            this.emailTextBox.Location = new System.Drawing.Point(57, 75);
            this.emailTextBox.Name = a.hz.틎틷();
            this.emailTextBox.Size = new System.Drawing.Size(144, 20);
            this.emailTextBox.TabIndex = 1;
            // 
            // propertyMailboxSettingsLabel
            // 
            this.propertyMailboxSettingsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyMailboxSettingsLabel.Location = new System.Drawing.Point(8, 118);
            this.propertyMailboxSettingsLabel.Name = a.hz.틎튴();
            this.propertyMailboxSettingsLabel.Size = new System.Drawing.Size(215, 32);
            this.propertyMailboxSettingsLabel.TabIndex = 20;
            this.propertyMailboxSettingsLabel.Text = a.hz.튟틳();
            // 
            // viewMailboxSettingsButton
            // 
            this.viewMailboxSettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.viewMailboxSettingsButton.Enabled = false;
            this.viewMailboxSettingsButton.Location = new System.Drawing.Point(238, 120);
            this.viewMailboxSettingsButton.Name = a.hz.튟틝();
            this.viewMailboxSettingsButton.Size = new System.Drawing.Size(131, 23);
            this.viewMailboxSettingsButton.TabIndex = 4;
            this.viewMailboxSettingsButton.Text = a.hz.튟팁();
            this.viewMailboxSettingsButton.UseVisualStyleBackColor = true;
            this.viewMailboxSettingsButton.Click += ViewMailboxSettingsButton_Click;
            // 
            // changeExchangeSettingsHideFromAddressListLabel
            // 
            this.changeExchangeSettingsHideFromAddressListLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.changeExchangeSettingsHideFromAddressListLabel.Location = new System.Drawing.Point(8, 198);
            this.changeExchangeSettingsHideFromAddressListLabel.Name = a.hz.튟팄();
            this.changeExchangeSettingsHideFromAddressListLabel.Size = new System.Drawing.Size(215, 32);
            this.changeExchangeSettingsHideFromAddressListLabel.TabIndex = 24;
            this.changeExchangeSettingsHideFromAddressListLabel.Text = a.hz.튟틹();
            // 
            // toggleHideFromAddressListsButton
            // 
            this.toggleHideFromAddressListsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleHideFromAddressListsButton.Enabled = false;
            this.toggleHideFromAddressListsButton.Location = new System.Drawing.Point(238, 200);
            this.toggleHideFromAddressListsButton.Name = a.hz.튟틆();
            this.toggleHideFromAddressListsButton.Size = new System.Drawing.Size(131, 23);
            this.toggleHideFromAddressListsButton.TabIndex = 6;
            this.toggleHideFromAddressListsButton.Text = a.hz.튟튧();
            this.toggleHideFromAddressListsButton.UseVisualStyleBackColor = true;
            this.toggleHideFromAddressListsButton.Click += ToggleHideFromAddressListsButton_Click;
            // 
            // changeExchangeSettingsMaxRecipientsPerMessageLabel
            // 
            this.changeExchangeSettingsMaxRecipientsPerMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.changeExchangeSettingsMaxRecipientsPerMessageLabel.Location = new System.Drawing.Point(8, 158);
            this.changeExchangeSettingsMaxRecipientsPerMessageLabel.Name = a.hz.튟튤();
            this.changeExchangeSettingsMaxRecipientsPerMessageLabel.Size = new System.Drawing.Size(215, 32);
            this.changeExchangeSettingsMaxRecipientsPerMessageLabel.TabIndex = 22;
            this.changeExchangeSettingsMaxRecipientsPerMessageLabel.Text = a.hz.튟튊();
            // 
            // viewMaxRecipientsPerMessageButton
            // 
            this.viewMaxRecipientsPerMessageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.viewMaxRecipientsPerMessageButton.AutoSize = true;
            this.viewMaxRecipientsPerMessageButton.Enabled = false;
            this.viewMaxRecipientsPerMessageButton.Location = new System.Drawing.Point(238, 160);
            this.viewMaxRecipientsPerMessageButton.Name = a.hz.틎틿();
            this.viewMaxRecipientsPerMessageButton.Size = new System.Drawing.Size(131, 23);
            this.viewMaxRecipientsPerMessageButton.TabIndex = 5;
            this.viewMaxRecipientsPerMessageButton.Text = a.hz.틎튣();
            this.viewMaxRecipientsPerMessageButton.UseVisualStyleBackColor = true;
            this.viewMaxRecipientsPerMessageButton.Click += ViewMaxRecipientsPerMessageButton_Click;
            // 
            // userPrincipalNameLabel
            // 
            this.userPrincipalNameLabel.AutoSize = true;
            this.userPrincipalNameLabel.Location = new System.Drawing.Point(7, 15);
            this.userPrincipalNameLabel.Name = a.hz.틝튛();
            this.userPrincipalNameLabel.Size = new System.Drawing.Size(44, 13);
            this.userPrincipalNameLabel.TabIndex = 1;
            this.userPrincipalNameLabel.Text = a.hz.틎튤();
            // 
            // userPrincipalNameValueLabel
            // 
            this.userPrincipalNameValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.userPrincipalNameValueLabel.Location = new System.Drawing.Point(57, 11);
            this.userPrincipalNameValueLabel.Name = a.hz.튟트();
            this.userPrincipalNameValueLabel.Size = new System.Drawing.Size(311, 20);
            this.userPrincipalNameValueLabel.TabIndex = 2;
            this.userPrincipalNameValueLabel.Text = a.hz.트틯();
            this.userPrincipalNameValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // unlockQuotaLabel
            // 
            this.unlockQuotaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.unlockQuotaLabel.ForeColor = System.Drawing.Color.DimGray;
            this.unlockQuotaLabel.Location = new System.Drawing.Point(186, 369);
            this.unlockQuotaLabel.Name = a.hz.틎틚();
            this.unlockQuotaLabel.Size = new System.Drawing.Size(190, 13);
            this.unlockQuotaLabel.TabIndex = 84;
            this.unlockQuotaLabel.Text = a.hz.트틯();
            this.unlockQuotaLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new System.Drawing.Point(7, 49);
            this.typeLabel.Name = a.hz.튿();
            this.typeLabel.Size = new System.Drawing.Size(34, 13);
            this.typeLabel.TabIndex = 86;
            this.typeLabel.Text = a.hz.틎틯();
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.Enabled = false;
            this.typeComboBox.FormattingEnabled = true;
            this.typeComboBox.Location = new System.Drawing.Point(57, 46);
            this.typeComboBox.MaxDropDownItems = 4;
            this.typeComboBox.Name = a.hz.튟틯();
            this.typeComboBox.Size = new System.Drawing.Size(144, 21);
            this.typeComboBox.TabIndex = 0;
            this.typeComboBox.SelectedIndexChanged += TypeComboBox_SelectedIndexChanged;
            // 
            // toggleUnlockedQuotaStateCheckBox
            // 
            this.toggleUnlockedQuotaStateCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.toggleUnlockedQuotaStateCheckBox.AutoSize = true;
            this.toggleUnlockedQuotaStateCheckBox.Location = new System.Drawing.Point(11, 368);
            this.toggleUnlockedQuotaStateCheckBox.Name = a.hz.튟틎();
            this.toggleUnlockedQuotaStateCheckBox.Size = new System.Drawing.Size(176, 17);
            this.toggleUnlockedQuotaStateCheckBox.TabIndex = 10;
            this.toggleUnlockedQuotaStateCheckBox.Text = a.hz.트튊();
            this.toggleUnlockedQuotaStateCheckBox.UseVisualStyleBackColor = true;
            // 
            // applyTypeButton
            // 
            this.applyTypeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.applyTypeButton.Location = new System.Drawing.Point(237, 46);
            this.applyTypeButton.Name = a.hz.틎튉();
            this.applyTypeButton.Size = new System.Drawing.Size(131, 23);
            this.applyTypeButton.TabIndex = 88;
            this.applyTypeButton.Text = a.hz.튟튟();
            this.applyTypeButton.UseVisualStyleBackColor = true;
            this.applyTypeButton.Click += ApplyTypeButton_Click;
            // 
            // propertyMoveMailboxLabel
            // 
            this.propertyMoveMailboxLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyMoveMailboxLabel.Location = new System.Drawing.Point(8, 322);
            this.propertyMoveMailboxLabel.Name = a.hz.튟튒();
            this.propertyMoveMailboxLabel.Size = new System.Drawing.Size(215, 32);
            this.propertyMoveMailboxLabel.TabIndex = 89;
            this.propertyMoveMailboxLabel.Text = a.hz.튟틃();
            // 
            // viewMoveMailboxButton
            // 
            this.viewMoveMailboxButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.viewMoveMailboxButton.Enabled = false;
            this.viewMoveMailboxButton.Location = new System.Drawing.Point(238, 320);
            this.viewMoveMailboxButton.Name = a.hz.튟틷();
            this.viewMoveMailboxButton.Size = new System.Drawing.Size(131, 23);
            this.viewMoveMailboxButton.TabIndex = 9;
            this.viewMoveMailboxButton.Text = a.hz.튟틚();
            this.viewMoveMailboxButton.UseVisualStyleBackColor = true;
            this.viewMoveMailboxButton.Click += ViewMoveMailboxButton_Click;
            // 
            // toggleEnableArchiveButton
            // 
            this.toggleEnableArchiveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleEnableArchiveButton.Enabled = false;
            this.toggleEnableArchiveButton.Location = new System.Drawing.Point(238, 280);
            this.toggleEnableArchiveButton.Name = a.hz.튟튉();
            this.toggleEnableArchiveButton.Size = new System.Drawing.Size(131, 23);
            this.toggleEnableArchiveButton.TabIndex = 8;
            this.toggleEnableArchiveButton.Text = a.hz.튟튰();
            this.toggleEnableArchiveButton.UseVisualStyleBackColor = true;
            this.toggleEnableArchiveButton.Click += ToggleEnableArchiveButton_Click;
            // 
            // propertyEnableArchiveLabel
            // 
            this.propertyEnableArchiveLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyEnableArchiveLabel.Location = new System.Drawing.Point(8, 283);
            this.propertyEnableArchiveLabel.Name = a.hz.틎틄();
            this.propertyEnableArchiveLabel.Size = new System.Drawing.Size(215, 32);
            this.propertyEnableArchiveLabel.TabIndex = 92;
            this.propertyEnableArchiveLabel.Text = a.hz.튟틪();
            // 
            // propertyAutoExpandMailboxLabel
            // 
            this.propertyAutoExpandMailboxLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyAutoExpandMailboxLabel.Location = new System.Drawing.Point(8, 243);
            this.propertyAutoExpandMailboxLabel.Name = a.hz.튟튩();
            this.propertyAutoExpandMailboxLabel.Size = new System.Drawing.Size(215, 32);
            this.propertyAutoExpandMailboxLabel.TabIndex = 93;
            this.propertyAutoExpandMailboxLabel.Text = a.hz.튟틋();
            // 
            // viewAutoExpandMailboxButton
            // 
            this.viewAutoExpandMailboxButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.viewAutoExpandMailboxButton.Enabled = false;
            this.viewAutoExpandMailboxButton.Location = new System.Drawing.Point(238, 240);
            this.viewAutoExpandMailboxButton.Name = a.hz.튟틺();
            this.viewAutoExpandMailboxButton.Size = new System.Drawing.Size(131, 23);
            this.viewAutoExpandMailboxButton.TabIndex = 7;
            this.viewAutoExpandMailboxButton.Text = a.hz.튟튼();
            this.viewAutoExpandMailboxButton.UseVisualStyleBackColor = true;
            this.viewAutoExpandMailboxButton.Click += ViewAutoExpandMailboxButton_Click;
            // 
            // changeTypeButton
            // 
            this.changeTypeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.changeTypeButton.Location = new System.Drawing.Point(237, 46);
            this.changeTypeButton.Name = a.hz.튟틠();
            this.changeTypeButton.Size = new System.Drawing.Size(131, 23);
            this.changeTypeButton.TabIndex = 2;
            this.changeTypeButton.Text = a.hz.튟틒();
            this.changeTypeButton.UseVisualStyleBackColor = true;
            this.changeTypeButton.Click += ChangeTypeButton_Click;
            // 
            // MailboxPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.changeTypeButton);
            this.Controls.Add(this.viewAutoExpandMailboxButton);
            this.Controls.Add(this.propertyAutoExpandMailboxLabel);
            this.Controls.Add(this.propertyEnableArchiveLabel);
            this.Controls.Add(this.toggleEnableArchiveButton);
            this.Controls.Add(this.propertyMoveMailboxLabel);
            this.Controls.Add(this.viewMoveMailboxButton);
            this.Controls.Add(this.applyTypeButton);
            this.Controls.Add(this.toggleUnlockedQuotaStateCheckBox);
            this.Controls.Add(this.typeComboBox);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.unlockQuotaLabel);
            this.Controls.Add(this.userPrincipalNameValueLabel);
            this.Controls.Add(this.userPrincipalNameLabel);
            this.Controls.Add(this.changeExchangeSettingsHideFromAddressListLabel);
            this.Controls.Add(this.toggleHideFromAddressListsButton);
            this.Controls.Add(this.changeExchangeSettingsMaxRecipientsPerMessageLabel);
            this.Controls.Add(this.viewMaxRecipientsPerMessageButton);
            this.Controls.Add(this.propertyMailboxSettingsLabel);
            this.Controls.Add(this.viewMailboxSettingsButton);
            this.Controls.Add(this.emailLabel);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.toggleDisableCheckBox);
            this.Name = a.hz.튟튲();
            this.Size = new System.Drawing.Size(379, 391);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Static, so it is built once and every MailboxPage instance uses the same list as its
        /// combo DataSource. Each of the four base strings becomes one pair: the key is the string
        /// plus one suffix, and the value is the string plus another.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> typeOptions = new string[]
        {
            a.hz.트틓(),
            a.hz.트팃(),
            a.hz.트틜(),
            a.hz.트튭()
        }.Select(x => new KeyValuePair<string, string>(x + a.hz.틷팂(), x + a.hz.튊튪())).ToList();

        /// <summary>
        /// When the bound value is non-null, the combo switches from DropDownList to DropDown so it
        /// can show that raw text even if it matches none of the four options. A null value leaves
        /// the style unchanged.
        /// </summary>
        private void TypeBinding_Format(object sender, ConvertEventArgs e)
        {
            if (e.Value != null)
            {
                typeComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                typeComboBox.Text = (string)e.Value;
            }
        }

        /// <summary>
        /// Each factory creates a new dialog on every click around the current Users, so the dialog
        /// sees the collection as it is at that moment.
        /// </summary>
        private ICustomFormActions CreateForwardingDialog()
        {
            return new global::MailboxDialogs.ForwardingAndAutoReplyDialog(Users);
        }

        private ICustomFormActions CreateQuotaDialog()
        {
            return new global::DorneTra.MailboxPermissionProperties(Users);
        }

        private ICustomFormActions CreateDelegatesDialog()
        {
            return new global::MailboxDialogs.MailboxDelegatesDialog(Users);
        }

        private ICustomFormActions CreateRoomSettingsDialog()
        {
            return new RoomSettingsDialog(Users);
        }

        private ICustomFormActions CreateCalendarPermissionsDialog()
        {
            return new global::DorneTra.CalendarPermissionProperties(Users);
        }

        private ICustomFormActions CreateEnableArchiveDialog()
        {
            return new Pririza.DorneTra.Forms.FormSetMsoUserPasswordPopup(Users);
        }

        private ICustomFormActions CreateChangeTypeDialog()
        {
            return new global::MailboxDialogs.MailboxTypeDialog(Users);
        }
    }
}
