/*
 * Shows and edits settings for one or more selected users held in a UserCollection: name, photo,
 * culture, licenses, services and a status message. Users must be set before DataBind, which binds
 * the controls and subscribes to the module loading events. Those events may arrive off the UI
 * thread, so their handlers marshal through Invoke to clear or rebuild the service tree. Checking
 * a tree node writes every module and feature state back from the tree and then calls
 * Users.Replicate.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Pririza.DorneTra.Directory;
using Pririza.DorneTra.Operation_Pages;
using 틳;

namespace Pririza.DorneTra
{
    public class UserSetupControl : UserControl, IUserPage
    {
        //
        // Members
        //

        private UserCollection _users = null;



        // Form controls

        private IContainer components;
        private Label LabelName;
        private Label LabelModule;
        private Label LabelFormat;
        private ComboBox ComboBoxCulture;
        private Label LabelCulture;
        private Button buttonLicense;
        private Label LabelProperties;
        private Button buttonNewLicense;
        private PictureBox pictureBoxPhoto;
        private Label LabelUpn;
        private Button buttonPhoto;
        private Label LabelUserType;
        private Label LabelUserProperties;
        private Label LabelDisplayName;
        private PictureBox pictureBoxInfo;
        private TreeView treeViewServices;
        private OpenFileDialog openFileDialog;
        private CheckBox checkBoxLicense;
        private Button buttonUserType;
        private ToolTip toolTipStatusTooltip;
        private LinkLabel linkLabelMessage;



        //
        // Properties
        //

        public UserCollection Users
        {
            get { return _users; }
            set { _users = value; }
        }



        //
        // Constructor
        //

        public UserSetupControl()
        {
            InitializeComponent();
        }



        //
        // Methods
        //

        public void DataBind()
        {
            // Bind controls to user(s)

            if (Users.Count == 1)
            {
                // With exactly one user, the labels bind to that user object itself rather than to
                // the collection.
                LabelUpn.DataBindings.Add(Constants._UIBindPropertyText, Users[0], Constants._UIUserPropertyUpn);
                LabelDisplayName.DataBindings.Add(Constants._UIBindPropertyText, Users[0], Constants._UIUserPropertyDisplayName);
                // The photo box and button bind to the user's Photo object, taking its Image and
                // Enabled values.
                pictureBoxPhoto.DataBindings.Add(Constants._UIBindPropertyImage, Users[0].Photo, Constants._UIBindPropertyImage);
                buttonPhoto.DataBindings.Add(Constants._UIBindPropertyEnabled, Users[0].Photo, Constants._UIBindPropertyEnabled);
                buttonNewLicense.DataBindings.Add(Constants._UIBindPropertyEnabled, Users, Constants._UIUserPropertyEnabled);
            }
            else
            {
                // Zero or several users: the labels show fixed text, New license stays off and the
                // photo button is hidden.
                LabelUpn.Text = Constants._UIControlMultipleSelection;
                LabelDisplayName.Text = Constants._UIControlMultipleSelection;
                buttonNewLicense.Enabled = false;
                buttonPhoto.Visible = false;
            }

            // Bind controls to global settings

            CultureInfo[] Cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            // Sorts specific cultures by DisplayName with string.CompareTo, which compares under
            // the current culture, so the list reads alphabetically.
            Array.Sort(Cultures, delegate (CultureInfo a, CultureInfo b) { return a.DisplayName.CompareTo(b.DisplayName); });

            // DataSource and ValueMember are set before the SelectedValue binding so the bound
            // culture value can be matched to a list item.
            ComboBoxCulture.DataSource = Cultures;
            ComboBoxCulture.DisplayMember = Constants._UICultureDisplayMember;
            ComboBoxCulture.ValueMember = Constants._UICultureValueMember;
            // OnPropertyChanged pushes each new selection into Users at once instead of waiting
            // for validation.
            ComboBoxCulture.DataBindings.Add(Constants._UIBindPropertySelectedValue, Users, Constants._UIUserPropertyCulture, false, DataSourceUpdateMode.OnPropertyChanged);
            ComboBoxCulture.DataBindings.Add(Constants._UIBindPropertyEnabled, Users, Constants._UIUserPropertyEnabled);

            // Fills the tree now in case modules are already loaded; otherwise ModuleLoaded
            // returns early and the DataLoaded handler below fills it later.
            ModuleLoaded(this, EventArgs.Empty);

            // Bind controls to module

            Users.Modules().DataLoading += new EventHandler(ModuleLoading);
            // The handlers for these events use Invoke, so the events may be raised from a worker
            // thread.
            Users.Modules().DataLoaded += new EventHandler(ModuleLoaded);
            treeViewServices.DataBindings.Add(Constants._UIBindPropertyEnabled, Users, Constants._UIUserPropertyServices);
            buttonLicense.DataBindings.Add(Constants._UIBindPropertyEnabled, Users, Constants._UIUserPropertyEnabled);

            // Bind controls to license permissions

            checkBoxLicense.DataBindings.Add(Constants._UIBindPropertyEnabled, Users, Constants._UIUserPropertyIsDirSyncEnabled, false, DataSourceUpdateMode.OnPropertyChanged);
            checkBoxLicense.DataBindings.Add(Constants._UIBindPropertyChecked, Users, Constants._UIUserPropertyStartSyncOnCommit, false, DataSourceUpdateMode.OnPropertyChanged);
            checkBoxLicense.DataBindings.Add(Constants._UIBindPropertyText, Users, Constants._UIUserPropertyDirSyncText, false, DataSourceUpdateMode.OnPropertyChanged);
            linkLabelMessage.DataBindings.Add(Constants._UIBindPropertyText, Users, Constants._UIUserPropertyStatus);
            // ForeColor is bound to a boolean property; statusColor_Format turns it into a color
            // on the way to the label.
            Binding statusColor = new Binding(Constants._UIBindPropertyForeColor, Users, Constants._UIUserPropertyErroneous);
            statusColor.Format += new ConvertEventHandler(statusColor_Format);
            linkLabelMessage.DataBindings.Add(statusColor);
            this.DataBindings.Add(Constants._UIBindPropertyToolTipText, Users, Constants._UIUserPropertyStatusMessage);
            buttonUserType.DataBindings.Add(Constants._UIBindPropertyVisible, Users, Constants._UIUserPropertyCanCreate);
        }


        public string StatusTooltip
        {
            get { return toolTipStatusTooltip.GetToolTip(linkLabelMessage); }

            set { toolTipStatusTooltip.SetToolTip(linkLabelMessage, value); }
        }


        void statusColor_Format(object sender, ConvertEventArgs e)
        {
            // The bound boolean arrives boxed: true gives DarkRed and false gives DimGray; a
            // non-boolean value would make the cast throw.
            e.Value = (bool)e.Value ? Color.DarkRed : Color.DimGray;
        }


        private void linkLabelMessage_TextChanged(object sender, EventArgs e)
        {
            // Old links are cleared first so a message without a matching case has no clickable
            // part.
            linkLabelMessage.Links.Clear();

            switch (linkLabelMessage.Text)
            {
                case Constants._UIUserUpnNotAlignedText:
                    // The link covers the last three characters of the message: for a 40-character
                    // text it starts at index 37 with length 3. LinkData carries the string that
                    // LinkClicked starts.
                    linkLabelMessage.Links.Add(linkLabelMessage.Text.Length - 3, 3, Constants._UIUserUpnNotAlignedLink);
                    break;
                case Constants._UIUserNoCountryText:
                    linkLabelMessage.Links.Add(linkLabelMessage.Text.Length - 3, 3, Constants._UIUserNoCountryLink);
                    break;
            }
            linkLabelMessage.Update();
        }


        private void linkLabelMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start((string)e.Link.LinkData);
        }


        private void ModuleLoading(object sender, EventArgs e)
        {
            // Invoke runs the clearing on the UI thread and blocks the calling thread until it
            // finishes.
            treeViewServices.Invoke(new MethodInvoker(ModuleLoadingThreadsafe));
        }


        private void ModuleLoadingThreadsafe()
        {
            treeViewServices.BeginUpdate();
            treeViewServices.Nodes.Clear();
            treeViewServices.EndUpdate();
        }


        private void ModuleLoaded(object sender, EventArgs e)
        {
            try
            {
                // Nothing is shown until the modules report loaded; this also ends the call from
                // DataBind while loading is still pending.
                if (!Users.Modules().IsLoaded)
                    return;

                if ((treeViewServices != null) && (treeViewServices.Parent != null))
                    treeViewServices.Invoke(new MethodInvoker(ModuleLoadedThreadsafe));
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }


        private void ModuleLoadedThreadsafe()
        {
            treeViewServices.BeginUpdate();
            // Each call rebuilds the whole tree from the current module state, which is why the
            // license handlers call ModuleLoaded after a change.
            treeViewServices.Nodes.Clear();

            foreach (IModule Module in Users.Modules())
            {
                TreeNode ModuleNode = treeViewServices.Nodes.Add(Module.GetName(), Module.GetDisplayName());
                ModuleNode.Text += string.Format(Constants._UIModuleAvailableUnitsFormat, Module.GetAvailableUnits(), Module.GetStatus());
                ModuleNode.Tag = Module;
                // Checked is set before any gray color below, so BeforeCheck does not cancel it;
                // the AfterCheck this raises has action Unknown and is ignored.
                ModuleNode.Checked = Module.IsEnabled();

                // Services below the required version can't be changed

                bool Available = (Module.GetAvailableUnits() >= Users.RequiredUnits(Module.GetName())) && !Module.IsBlocked();

                // A module is usable only if it has at least the units the users require and is
                // not blocked: 5 available and 3 required passes, while 2 available and 3 required
                // grays the node.
                if (!Available)
                    ModuleNode.ForeColor = SystemColors.GrayText;

                foreach (IModuleFeature Feature in Module)
                {
                    // Hidden features get no node, so AfterCheck never writes their Enabled value.
                    if (Feature.Status != Constants._UIModuleFeatureStatusHidden)
                    {
                        TreeNode FeatureNode = ModuleNode.Nodes.Add(Feature.Name, Feature.GetDisplayName());
                        FeatureNode.Checked = Feature.Enabled;
                        FeatureNode.Tag = Feature;

                        // A feature is grayed when it is inactive or its module is unusable; gray
                        // nodes cannot be checked afterwards.
                        if (!Feature.Active || !Available)
                            FeatureNode.ForeColor = SystemColors.GrayText;
                    }
                }
            }

            // With more than one module the nodes stay collapsed behind plus/minus signs; with one
            // or none the signs are hidden and all nodes are expanded.
            if (treeViewServices.Nodes.Count > 1)
                treeViewServices.ShowPlusMinus = true;
            else
            {
                treeViewServices.ShowPlusMinus = false;
                treeViewServices.ExpandAll();
            }

            treeViewServices.EndUpdate();
        }


        private void buttonPhoto_Click(object sender, EventArgs e)
        {
            try
            {
                // Select photo

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    using (Stream PhotoStream = openFileDialog.OpenFile())
                        Users.SetPhoto(PhotoStream);
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }


        private void buttonNewLicense_Click(object sender, EventArgs e)
        {
            try
            {
                // Works on the first user only; when several users are shown, DataBind disables
                // this button.
                using (SetLicenseDialog dialog = new SetLicenseDialog(Users[0]))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        Users[0].AssignLicense = dialog.AssignLicense;
                        Users[0].AssignFeatureCount = dialog.FeatureCount;
                        ModuleLoaded(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }


        private void buttonLicense_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog shows the first user's name and is told whether only one user is
                // selected; the chosen licenses go to the whole collection.
                using (LicenseDialog dialog = new LicenseDialog(Users[0].FullName, (Users.Count == 1)))
                {
                    dialog.SetLicenses(Users.AvailableLicenses());

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        Users.SetLicenses(dialog.SelectedLicenses);
                        ModuleLoaded(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }


        // Do not check unavailable services and features

        private void treeViewServices_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Gray text marks an unusable node. Code-set checks are cancelled too, so checking a
            // module leaves its gray features unchanged.
            if (e.Node.ForeColor == SystemColors.GrayText)
                e.Cancel = true;
        }


        // Do not select nodes

        private void treeViewServices_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Selection is always cancelled so rows never highlight; checking is unaffected.
            e.Cancel = true;
        }


        private void treeViewServices_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Unknown marks a check set from code, as the cascades below and the tree build
                // do; returning here stops those calls from cascading and writing the tree again.
                if (e.Action == TreeViewAction.Unknown)
                    return;

                // Ensure the service of a checked feature is enabled

                if ((e.Node.Level == 1) && e.Node.Checked && !e.Node.Parent.Checked)
                    e.Node.Parent.Checked = true;

                // Apply the service state to all its features

                if (e.Node.Level == 0)
                    foreach (TreeNode Node in e.Node.Nodes)
                        Node.Checked = e.Node.Checked;


                // Update service(s) and feature(s)

                foreach (TreeNode ModuleNode in treeViewServices.Nodes)
                {
                    ((IModule)ModuleNode.Tag).SetEnabled(ModuleNode.Checked);

                    // Every module and feature node is written back, not just the one that
                    // changed, before Replicate runs once.
                    foreach (TreeNode FeatureNode in ModuleNode.Nodes)
                        ((IModuleFeature)FeatureNode.Tag).Enabled = FeatureNode.Checked;
                }


                
                Users.Replicate();
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }


        private void pictureBoxInfo_Click(object sender, EventArgs e)
        {
            try
            {
                frmSettings.Execute();
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }


        private void buttonUserType_Click(object sender, EventArgs e)
        {
            // Stays disabled once a type is chosen; only a cancelled dialog enables it again.
            buttonUserType.Enabled = false;

            SelectUserTypeDialog UserTypeDialog = new SelectUserTypeDialog();

            if (UserTypeDialog.ShowDialog() == DialogResult.OK)
                Users.SetUserType(UserTypeDialog.SelectedType);
            else
                buttonUserType.Enabled = true;
        }



        //
        // Form controls
        //

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates the child controls, sets their layout and wires their event handlers;
        /// SuspendLayout and ResumeLayout make layout run once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserSetupControl));
            LabelName = new Label();
            LabelModule = new Label();
            LabelFormat = new Label();
            ComboBoxCulture = new ComboBox();
            LabelCulture = new Label();
            buttonLicense = new Button();
            LabelProperties = new Label();
            buttonNewLicense = new Button();
            LabelUpn = new Label();
            buttonPhoto = new Button();
            LabelUserType = new Label();
            LabelUserProperties = new Label();
            LabelDisplayName = new Label();
            treeViewServices = new TreeView();
            openFileDialog = new OpenFileDialog();
            pictureBoxInfo = new PictureBox();
            pictureBoxPhoto = new PictureBox();
            checkBoxLicense = new CheckBox();
            buttonUserType = new Button();
            toolTipStatusTooltip = new ToolTip(components);
            linkLabelMessage = new LinkLabel();
            ((ISupportInitialize)(pictureBoxInfo)).BeginInit();
            ((ISupportInitialize)(pictureBoxPhoto)).BeginInit();
            SuspendLayout();
            // 
            // LabelName
            // 
            LabelName.AutoSize = true;
            LabelName.Location = new Point(8, 124);
            LabelName.Name = "LabelName";
            LabelName.Size = new Size(53, 13);
            LabelName.TabIndex = 7;
            LabelName.Text = "Name";
            // 
            // LabelModule
            // 
            LabelModule.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            LabelModule.BorderStyle = BorderStyle.Fixed3D;
            LabelModule.Location = new Point(11, 59);
            LabelModule.Name = "LabelModule";
            LabelModule.Size = new Size(356, 2);
            LabelModule.TabIndex = 33;
            // 
            // LabelFormat
            // 
            LabelFormat.AutoSize = true;
            LabelFormat.Location = new Point(8, 100);
            LabelFormat.Name = "LabelFormat";
            LabelFormat.Size = new Size(100, 13);
            LabelFormat.TabIndex = 5;
            LabelFormat.Text = "Regional settings:";
            // 
            // ComboBoxCulture
            // 
            ComboBoxCulture.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            ComboBoxCulture.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            ComboBoxCulture.AutoCompleteSource = AutoCompleteSource.ListItems;
            ComboBoxCulture.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxCulture.FormattingEnabled = true;
            ComboBoxCulture.Location = new Point(113, 97);
            ComboBoxCulture.Name = "ComboBoxCulture";
            ComboBoxCulture.Size = new Size(252, 21);
            ComboBoxCulture.TabIndex = 1;
            // 
            // LabelCulture
            // 
            LabelCulture.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            LabelCulture.Location = new Point(8, 300);
            LabelCulture.Name = "LabelCulture";
            LabelCulture.Size = new Size(215, 21);
            LabelCulture.TabIndex = 13;
            LabelCulture.Text = "Culture determines the languages, fonts, symbols, and conventions for your preferred region.";
            LabelCulture.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonLicense
            // 
            buttonLicense.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
            buttonLicense.AutoSize = true;
            buttonLicense.Location = new Point(226, 300);
            buttonLicense.Name = "buttonLicense";
            buttonLicense.Size = new Size(139, 23);
            buttonLicense.TabIndex = 4;
            buttonLicense.Text = "Set license...";
            buttonLicense.UseVisualStyleBackColor = true;
            buttonLicense.Click += new EventHandler(this.buttonLicense_Click);
            // 
            // LabelProperties
            // 
            LabelProperties.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            LabelProperties.Location = new Point(8, 256);
            LabelProperties.Name = "LabelProperties";
            LabelProperties.Size = new Size(215, 32);
            LabelProperties.TabIndex = 11;
            LabelProperties.Text = "Optional service settings can be changed when you click Apply on the main form:";
            LabelProperties.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonNewLicense
            // 
            buttonNewLicense.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
            buttonNewLicense.AutoSize = true;
            buttonNewLicense.Location = new Point(226, 261);
            buttonNewLicense.Name = "buttonNewLicense";
            buttonNewLicense.Size = new Size(139, 23);
            buttonNewLicense.TabIndex = 3;
            buttonNewLicense.Text = "New license...";
            buttonNewLicense.UseVisualStyleBackColor = true;
            buttonNewLicense.Click += new EventHandler(this.buttonNewLicense_Click);
            // 
            // LabelUpn
            // 
            LabelUpn.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            LabelUpn.AutoSize = true;
            LabelUpn.Location = new Point(60, 24);
            LabelUpn.Name = "LabelUpn";
            LabelUpn.Size = new Size(50, 13);
            LabelUpn.TabIndex = 0;
            LabelUpn.Text = "Multiple";
            // 
            // buttonPhoto
            // 
            buttonPhoto.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
            buttonPhoto.AutoSize = true;
            buttonPhoto.Enabled = false;
            buttonPhoto.Location = new Point(253, 19);
            buttonPhoto.Name = "buttonPhoto";
            buttonPhoto.Size = new Size(112, 23);
            buttonPhoto.TabIndex = 0;
            buttonPhoto.Text = "Select photo...";
            buttonPhoto.UseVisualStyleBackColor = true;
            buttonPhoto.Click += new EventHandler(this.buttonPhoto_Click);
            // 
            // LabelUserType
            // 
            LabelUserType.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            LabelUserType.BorderStyle = BorderStyle.Fixed3D;
            LabelUserType.Location = new Point(10, 248);
            LabelUserType.Name = "LabelUserType";
            LabelUserType.Size = new Size(356, 2);
            LabelUserType.TabIndex = 79;
            // 
            // LabelUserProperties
            // 
            LabelUserProperties.AutoSize = true;
            LabelUserProperties.Location = new Point(8, 73);
            LabelUserProperties.Name = "LabelUserProperties";
            LabelUserProperties.Size = new Size(61, 13);
            LabelUserProperties.TabIndex = 2;
            LabelUserProperties.Text = "UPN:";
            // 
            // LabelDisplayName
            // 
            LabelDisplayName.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            LabelDisplayName.Location = new Point(113, 69);
            LabelDisplayName.Name = "LabelDisplayName";
            LabelDisplayName.Size = new Size(252, 20);
            LabelDisplayName.TabIndex = 3;
            LabelDisplayName.Text = "Multiple";
            LabelDisplayName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // treeViewServices
            // 
            treeViewServices.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            treeViewServices.CheckBoxes = true;
            treeViewServices.FullRowSelect = true;
            treeViewServices.Indent = 19;
            treeViewServices.Location = new Point(113, 124);
            treeViewServices.Name = "treeViewServices";
            treeViewServices.ShowLines = false;
            treeViewServices.Size = new Size(252, 110);
            treeViewServices.TabIndex = 2;
            treeViewServices.BeforeCheck += new TreeViewCancelEventHandler(this.treeViewServices_BeforeCheck);
            treeViewServices.AfterCheck += new TreeViewEventHandler(this.treeViewServices_AfterCheck);
            treeViewServices.BeforeSelect += new TreeViewCancelEventHandler(this.treeViewServices_BeforeSelect);
            // 
            // openFileDialog
            // 
            openFileDialog.Filter = "Jpeg images (*.jpg)|*.jpg";
            openFileDialog.Title = "Select photo to upload to office 365";
            // 
            // pictureBoxInfo
            // 
            pictureBoxInfo.Anchor = (((AnchorStyles.Bottom | AnchorStyles.Right)));
            pictureBoxInfo.Image = (System.Drawing.Image)(resources.GetObject("pictureBoxInfo.Image"));
            pictureBoxInfo.Location = new Point(345, 370);
            pictureBoxInfo.Name = "pictureBoxInfo";
            pictureBoxInfo.Size = new Size(20, 20);
            pictureBoxInfo.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxInfo.TabIndex = 80;
            pictureBoxInfo.TabStop = false;
            pictureBoxInfo.Click += new EventHandler(this.pictureBoxInfo_Click);
            // 
            // pictureBoxPhoto
            // 
            pictureBoxPhoto.ErrorImage = null;
            pictureBoxPhoto.Image = Properties.Resources.Icon_Symbol_NotValid;
            pictureBoxPhoto.InitialImage = null;
            pictureBoxPhoto.Location = new Point(11, 15);
            pictureBoxPhoto.Name = "pictureBoxPhoto";
            pictureBoxPhoto.Size = new Size(30, 30);
            pictureBoxPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxPhoto.TabIndex = 76;
            pictureBoxPhoto.TabStop = false;
            // 
            // checkBoxLicense
            // 
            checkBoxLicense.Anchor = (((AnchorStyles.Bottom | AnchorStyles.Left)));
            checkBoxLicense.AutoSize = true;
            checkBoxLicense.Location = new Point(11, 371);
            checkBoxLicense.Name = "checkBoxLicense";
            checkBoxLicense.Size = new Size(176, 17);
            checkBoxLicense.TabIndex = 6;
            checkBoxLicense.Text = "Assign new license to user(s)";
            checkBoxLicense.UseVisualStyleBackColor = true;
            // 
            // buttonUserType
            // 
            buttonUserType.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
            buttonUserType.AutoSize = true;
            buttonUserType.Location = new Point(226, 338);
            buttonUserType.Name = "buttonUserType";
            buttonUserType.Size = new Size(139, 23);
            buttonUserType.TabIndex = 5;
            buttonUserType.Text = "Select user type...";
            buttonUserType.UseVisualStyleBackColor = true;
            buttonUserType.Click += new EventHandler(this.buttonUserType_Click);
            // 
            // linkLabelMessage
            // 
            linkLabelMessage.ForeColor = Color.DimGray;
            linkLabelMessage.LinkArea = new LinkArea(0, 0);
            linkLabelMessage.Location = new Point(8, 338);
            linkLabelMessage.Name = "linkLabelMessage";
            linkLabelMessage.Size = new Size(233, 21);
            linkLabelMessage.TabIndex = 87;
            linkLabelMessage.Text = "Some services require individual config...";
            linkLabelMessage.TextAlign = ContentAlignment.MiddleLeft;
            linkLabelMessage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelMessage_LinkClicked);
            linkLabelMessage.TextChanged += new EventHandler(this.linkLabelMessage_TextChanged);
            // 
            // UserSetupControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            this.Controls.Add(this.buttonUserType);
            this.Controls.Add(this.linkLabelMessage);
            this.Controls.Add(this.checkBoxLicense);
            this.Controls.Add(this.treeViewServices);
            this.Controls.Add(this.pictureBoxInfo);
            this.Controls.Add(this.LabelDisplayName);
            this.Controls.Add(this.LabelUserProperties);
            this.Controls.Add(this.LabelUserType);
            this.Controls.Add(this.buttonPhoto);
            this.Controls.Add(this.LabelUpn);
            this.Controls.Add(this.pictureBoxPhoto);
            this.Controls.Add(this.LabelProperties);
            this.Controls.Add(this.buttonNewLicense);
            this.Controls.Add(this.LabelCulture);
            this.Controls.Add(this.buttonLicense);
            this.Controls.Add(this.ComboBoxCulture);
            this.Controls.Add(this.LabelFormat);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.LabelModule);
            this.Name = "UserSetupControl";
            this.Size = new Size(379, 394);
            ((ISupportInitialize)(pictureBoxInfo)).EndInit();
            ((ISupportInitialize)(pictureBoxPhoto)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
