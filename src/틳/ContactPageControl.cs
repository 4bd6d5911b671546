namespace 틳 {
    #region using directives
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.DirectoryServices;
    using System.Security.Principal;
    using System.ComponentModel;
    using System.Management.Automation.Runspaces;
    using Microsoft.ManagementConsole;
    using Pririza;
    using Pririza.DorneTra;
    using Office365 = Pririza.DorneTra.Office365;
    #endregion

    #region class DsObjectNames
    /// <summary>
	/// Reads the directory objects passed in the DSOBJECTNAMES clipboard format.
	/// </summary>
	public class DsObjectNames
    {
		static readonly int ObjectsOffset = Marshal.SizeOf(typeof(Guid))+Marshal.SizeOf(typeof(UInt32));  // offset of aObjects in DSOBJECTNAMES
		static readonly int ObjectSize = Marshal.SizeOf(typeof(DSOBJECT)); // size of DSOBJECT

		private SharedDataItem dataItem;

		/// <summary>
		/// Initialize a new instance of this class using the specified data object.
		/// </summary>
		/// <param name="dataItem">The data object passed to the OnSelectionDataChanged event handler.</param>
		public DsObjectNames(SharedDataItem dataItem)
        {
			this.dataItem = dataItem;
		}

		/// <summary>
		/// Gets the ADObjects stored in the specified data object.
		/// </summary>
		/// <returns>The ADObjects associated with the specified data object.</returns>
		public DirectoryEntry[] GetADObjects() {
			// Call base.GetData here to marshal all bytes from unmanaged to managed space. 
			byte[] buffer = dataItem.GetData( );

			// Allocate unmanaged space for the DSOBJECTNAMES structure. 
			IntPtr p = Marshal.AllocHGlobal(buffer.Length);
			try {
				// Copy managed data to unmanaged space. 
				Marshal.Copy(buffer, 0, p, buffer.Length);

				// Marshal the unmanaged space to a DSOBJECTNAMES structure. 
				DSOBJECTNAMES objectNames = (DSOBJECTNAMES)Marshal.PtrToStructure(p, typeof(DSOBJECTNAMES));
				UInt32 cItems = objectNames.cItems;
				DirectoryEntry[] result = new DirectoryEntry[cItems];

				for (int ii=0; ii<cItems; ii++) {
					DSOBJECT bi = (DSOBJECT)Marshal.PtrToStructure(new IntPtr(p.ToInt64()+ObjectsOffset + ii * ObjectSize), typeof(DSOBJECT));
					string bs = Marshal.PtrToStringUni(new IntPtr(p.ToInt64()+bi.offsetName));
					result[ii] = new DirectoryEntry(bs);
				}
				return result;
			}
			// Free the unmanaged space. 
			finally { if (p != IntPtr.Zero) Marshal.FreeHGlobal(p); }
		}

		/// <summary>
		/// Native DSOBJECTNAMES structure.
		/// </summary>
		public struct DSOBJECTNAMES {
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16, ArraySubType=UnmanagedType.I1)]
			public byte[] clsidNamespace;
			public UInt32 cItems;
			public DSOBJECT aObjects;
		}

		/// <summary>
		/// Native DSOBJECT structure.
		/// </summary>
		public struct DSOBJECT {
			public UInt32 dwFlags;
			public UInt32 dwProviderFlags;
			public UInt32 offsetName;
			public UInt32 offsetClass;
		}
	}
	#endregion

	#region class CloudVersionSettings
	class CloudVersionSettings
	{
		internal Office365.CloudVersion CurrentCloudVersion
		{
			get { return ReadCloudVersion(); }
		}

		internal Dictionary<string, Office365.CloudVersion> CloudVersionNames = new Dictionary<string, Office365.CloudVersion>
		{
			{ a.hz.틳(), Office365.CloudVersion.standard },
			{ a.hz.틝(), Office365.CloudVersion.gcc },
			{ a.hz.팁(), Office365.CloudVersion.gccHigh },
		};

		Office365.CloudVersion ReadCloudVersion()
		{
			if (Pririza.DorneTra.Properties.Settings.Default.CloudVersion == Office365.CloudVersion.gcc.ToString())
				return Office365.CloudVersion.gcc;
			if (Pririza.DorneTra.Properties.Settings.Default.CloudVersion == Office365.CloudVersion.gccHigh.ToString())
				return Office365.CloudVersion.gccHigh;
			return Office365.CloudVersion.standard;
		}
	}
	#endregion

	#region class ContactPageControl
	public class ContactPageControl : UserControl, IContactDataPanel
	{
		private ContactSelection contacts;

		private System.ComponentModel.IContainer components;
		private PictureBox pictureBoxHelp;
		private CheckBox checkBoxSetting;
		private Button buttonEmailAddresses;
		private Label labelNameCaption;
		private Label labelName;
		private Label labelTypeCaption;
		private Button buttonCustomAttributes;
		private Label labelAliasCaption;
		private TextBox textBoxAlias;
		private Label labelStatus;
		private Button buttonApply;
		private Label labelCustomAttributes;
		private CheckBox checkBoxSync;
		private Label labelType;
		private Label labelEmailAddresses;
		public ContactSelection Contacts {
			get {
				return contacts;
			}
			set { contacts = value; }
		}
		public ContactPageControl()
		{
			this.InitializeComponent();
		}
		public void DataBind()
		{
			if (Contacts.GetCount() == 1) {
				labelName.DataBindings.Add(a.hz.트튙(), Contacts.GetContact(0).GetMailContactData(), a.hz.트튐());
				labelType.DataBindings.Add(a.hz.트튙(), Contacts.GetContact(0).GetMailContactData(), a.hz.틯틲());
				textBoxAlias.DataBindings.Add(a.hz.트튙(), Contacts.GetContact(0), a.hz.틯틉(), false, DataSourceUpdateMode.OnPropertyChanged);
				buttonEmailAddresses.DataBindings.Add(a.hz.틷(), Contacts, a.hz.트틃());
			} else {
				labelName.Text = a.hz.틯틖();
				labelType.Text = a.hz.틯틖();
				buttonEmailAddresses.Enabled = false;
				textBoxAlias.Text = a.hz.틯틖();
				textBoxAlias.Enabled = false;
			}
			checkBoxSetting.DataBindings.Add(a.hz.틯튖(), Contacts, a.hz.틯튾(), false, DataSourceUpdateMode.OnPropertyChanged);
			checkBoxSetting.DataBindings.Add(a.hz.틷(), Contacts, a.hz.트틃());
			checkBoxSync.DataBindings.Add(a.hz.틷(), Contacts, a.hz.트튰(), false, DataSourceUpdateMode.OnPropertyChanged);
			checkBoxSync.DataBindings.Add(a.hz.틯튖(), Contacts, a.hz.트트(), false, DataSourceUpdateMode.OnPropertyChanged);
			checkBoxSync.DataBindings.Add(a.hz.트튙(), Contacts, a.hz.트틪(), false, DataSourceUpdateMode.OnPropertyChanged);
			labelStatus.DataBindings.Add(a.hz.트튙(), Contacts, a.hz.트틷());
			Binding statusColor = new Binding(a.hz.틯튴(), Contacts, a.hz.트튉());
			statusColor.Format += delegate(object sender, ConvertEventArgs e) { e.Value = ((bool)e.Value) ? Color.DarkRed : Color.DimGray; };
			labelStatus.DataBindings.Add(statusColor);
			buttonApply.DataBindings.Add(a.hz.트틄(), Contacts, a.hz.트튒());
		}

		private void pictureBoxHelp_Click(object sender, EventArgs e)
		{
			try {
				Pririza.DorneTra.Operation_Pages.frmSettings.Execute();
			} catch (Exception ex) {
				global::틳.ErrorReporter.Report(ex, false);
			}
		}

		private void buttonCustomAttributes_Click(object sender, EventArgs e)
		{
			try {
				CustomAttributesDialog dialog = new CustomAttributesDialog(Contacts.GetContact(0).DisplayName, Contacts.GetCount()==1);
				dialog.SetCustomAttributes(Contacts.CustomAttributes);
				if (dialog.ShowDialog() == DialogResult.OK)
					Contacts.CustomAttributes = dialog.GetCustomAttributes();
			} catch (Exception ex) {
				global::틳.ErrorReporter.Report(ex, false);
			}
		}

		private void buttonEmailAddresses_Click(object sender, EventArgs e)
		{
			try {
				EmailAddressesDialog dialog = new EmailAddressesDialog(Contacts.GetContact(0));
				if (dialog.ShowDialog() == DialogResult.OK) {
					Contacts.GetContact(0).SetEmailAddresses(dialog.GetEmailAddresses());
					Contacts.GetContact(0).TargetAddress = dialog.GetTargetAddress();
				}
			} catch (Exception ex) {
				global::틳.ErrorReporter.Report(ex, false);
			}
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			buttonApply.Enabled = false;
			Contacts.EnableMail();
			buttonApply.Enabled = true;
		}

		void ShowDialogAndUpdate(Func<ICustomFormActions> createDialog)
		{
			try {
				ICustomFormActions dialog = createDialog();
				if (dialog.ShowCustomDialog() == DialogResult.OK)
					dialog.UpdateDataSource();
			} catch (Exception ex) {
				global::틳.ErrorReporter.Report(ex, false);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactPageControl));
			this.pictureBoxHelp = new System.Windows.Forms.PictureBox();
			this.checkBoxSetting = new System.Windows.Forms.CheckBox();
			this.buttonEmailAddresses = new System.Windows.Forms.Button();
			this.labelNameCaption = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.labelTypeCaption = new System.Windows.Forms.Label();
			this.buttonCustomAttributes = new System.Windows.Forms.Button();
			this.labelAliasCaption = new System.Windows.Forms.Label();
			this.textBoxAlias = new System.Windows.Forms.TextBox();
			this.labelStatus = new System.Windows.Forms.Label();
			this.buttonApply = new System.Windows.Forms.Button();
			this.labelCustomAttributes = new System.Windows.Forms.Label();
			this.checkBoxSync = new System.Windows.Forms.CheckBox();
			this.labelType = new System.Windows.Forms.Label();
			this.labelEmailAddresses = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).BeginInit();
			this.SuspendLayout();
			this.pictureBoxHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxHelp.Image = ((System.Drawing.Image)(resources.GetObject(a.hz.틎틳())));
			this.pictureBoxHelp.Location = new System.Drawing.Point(334, 321);
			this.pictureBoxHelp.Name = a.hz.틎틝();
			this.pictureBoxHelp.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxHelp.TabIndex = 81;
			this.pictureBoxHelp.TabStop = false;
			this.pictureBoxHelp.Click += new System.EventHandler(this.pictureBoxHelp_Click);
			this.checkBoxSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxSetting.AutoSize = true;
			this.checkBoxSetting.Location = new System.Drawing.Point(224, 74);
			this.checkBoxSetting.Name = a.hz.틎팁();
			this.checkBoxSetting.Size = new System.Drawing.Size(131, 17);
			this.checkBoxSetting.TabIndex = 2;
			this.checkBoxSetting.Text = a.hz.틎팄();
			this.checkBoxSetting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBoxSetting.UseVisualStyleBackColor = true;
			this.buttonEmailAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonEmailAddresses.Location = new System.Drawing.Point(224, 106);
			this.buttonEmailAddresses.Name = a.hz.틎틹();
			this.buttonEmailAddresses.Size = new System.Drawing.Size(131, 23);
			this.buttonEmailAddresses.TabIndex = 3;
			this.buttonEmailAddresses.Text = a.hz.틎틆();
			this.buttonEmailAddresses.UseVisualStyleBackColor = true;
			this.buttonEmailAddresses.Click += new System.EventHandler(this.buttonEmailAddresses_Click);
			this.labelNameCaption.Location = new System.Drawing.Point(7, 11);
			this.labelNameCaption.Name = a.hz.틎튧();
			this.labelNameCaption.Size = new System.Drawing.Size(44, 20);
			this.labelNameCaption.TabIndex = 86;
			this.labelNameCaption.Text = a.hz.틎튤();
			this.labelNameCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelName.Location = new System.Drawing.Point(57, 11);
			this.labelName.Name = a.hz.틎튊();
			this.labelName.Size = new System.Drawing.Size(297, 20);
			this.labelName.TabIndex = 87;
			this.labelName.Text = a.hz.트틯();
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelTypeCaption.Location = new System.Drawing.Point(7, 39);
			this.labelTypeCaption.Name = a.hz.틎트();
			this.labelTypeCaption.Size = new System.Drawing.Size(44, 20);
			this.labelTypeCaption.TabIndex = 88;
			this.labelTypeCaption.Text = a.hz.틎틯();
			this.labelTypeCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonCustomAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCustomAttributes.Location = new System.Drawing.Point(224, 147);
			this.buttonCustomAttributes.Name = a.hz.틎틎();
			this.buttonCustomAttributes.Size = new System.Drawing.Size(131, 23);
			this.buttonCustomAttributes.TabIndex = 4;
			this.buttonCustomAttributes.Text = a.hz.틎튟();
			this.buttonCustomAttributes.UseVisualStyleBackColor = true;
			this.buttonCustomAttributes.Click += new System.EventHandler(this.buttonCustomAttributes_Click);
			this.labelAliasCaption.Location = new System.Drawing.Point(7, 73);
			this.labelAliasCaption.Name = a.hz.틎튒();
			this.labelAliasCaption.Size = new System.Drawing.Size(44, 20);
			this.labelAliasCaption.TabIndex = 90;
			this.labelAliasCaption.Text = a.hz.틎틃();
			this.textBoxAlias.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxAlias.Location = new System.Drawing.Point(57, 71);
			this.textBoxAlias.Name = a.hz.틎틷();
			this.textBoxAlias.Size = new System.Drawing.Size(128, 20);
			this.textBoxAlias.TabIndex = 0;
			this.labelStatus.AutoSize = true;
			this.labelStatus.ForeColor = System.Drawing.Color.DimGray;
			this.labelStatus.Location = new System.Drawing.Point(7, 298);
			this.labelStatus.Name = a.hz.틎틚();
			this.labelStatus.Size = new System.Drawing.Size(54, 13);
			this.labelStatus.TabIndex = 92;
			this.labelStatus.Text = a.hz.트틯();
			this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonApply.Location = new System.Drawing.Point(224, 11);
			this.buttonApply.Name = a.hz.틎튉();
			this.buttonApply.Size = new System.Drawing.Size(131, 23);
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = a.hz.틎튰();
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			this.labelCustomAttributes.Location = new System.Drawing.Point(7, 150);
			this.labelCustomAttributes.Name = a.hz.틝튛();
			this.labelCustomAttributes.Size = new System.Drawing.Size(215, 20);
			this.labelCustomAttributes.TabIndex = 95;
			this.labelCustomAttributes.Text = a.hz.틎틪();
			this.labelCustomAttributes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.checkBoxSync.AutoSize = true;
			this.checkBoxSync.Location = new System.Drawing.Point(8, 324);
			this.checkBoxSync.Name = a.hz.틎튩();
			this.checkBoxSync.Size = new System.Drawing.Size(176, 17);
			this.checkBoxSync.TabIndex = 5;
			this.checkBoxSync.Text = a.hz.트튊();
			this.checkBoxSync.UseVisualStyleBackColor = true;
			this.labelType.Location = new System.Drawing.Point(57, 39);
			this.labelType.Name = a.hz.틎틋();
			this.labelType.Size = new System.Drawing.Size(163, 20);
			this.labelType.TabIndex = 102;
			this.labelType.Text = a.hz.트틯();
			this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelEmailAddresses.Location = new System.Drawing.Point(7, 106);
			this.labelEmailAddresses.Name = a.hz.튿();
			this.labelEmailAddresses.Size = new System.Drawing.Size(215, 23);
			this.labelEmailAddresses.TabIndex = 104;
			this.labelEmailAddresses.Text = a.hz.틎틺();
			this.labelEmailAddresses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.labelEmailAddresses);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.checkBoxSync);
			this.Controls.Add(this.labelCustomAttributes);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.textBoxAlias);
			this.Controls.Add(this.labelAliasCaption);
			this.Controls.Add(this.buttonCustomAttributes);
			this.Controls.Add(this.labelTypeCaption);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelNameCaption);
			this.Controls.Add(this.buttonEmailAddresses);
			this.Controls.Add(this.checkBoxSetting);
			this.Controls.Add(this.pictureBoxHelp);
			this.Name = a.hz.틎튼();
			this.Size = new System.Drawing.Size(371, 350);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
	#endregion
}
