/*
 * A modal dialog for choosing the cloud version, attaching two accounts by acquiring tokens,
 * checking a sync server and setting update and expiration notices. The constructor prepares
 * registry keys under the current user, snapshots four persisted settings, binds controls to
 * Settings.Default and to the Default instances of AadSyncMonitor and TokenProvider, and
 * preselects the current cloud version. When the form is shown, it silently loads both accounts
 * and checks the server. Each check disables the shared status controls and re-enables them
 * through EndAccountVerification. On close, OK saves the settings, and any other result first
 * restores the snapshot.
 */
using Pririza.DorneTra.Office365;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using Pririza.DorneTra.Properties;
using DorneTra.Core;
using 틳;

namespace Pririza.DorneTra.Operation_Pages
{
    public partial class frmSettings : Form
    {
        /// <summary>
        /// Baseline account text, captured only by LoadO365Account after the silent load. It stays
        /// null until that finishes. FormClosed compares it with the box text to decide whether to
        /// refresh the token cache.
        /// </summary>
        private string _o365Account;
        /// <summary>
        /// Baseline account text, set only by LoadVerifyAccount. It has the same null rule and the
        /// same close-time comparison as _o365Account.
        /// </summary>
        private string _verifyAccount;
        /// <summary>
        /// The four snapshot fields below are read in the constructor before any binding or preset
        /// runs. FormClosed writes them back when the dialog closes with anything other than OK.
        /// </summary>
        private string _tokenCacheGraph;
        private string _tokenCacheExo;
        /// <summary>
        /// Taken before the constructor may preset SyncServer with the default host name.
        /// Cancelling therefore restores the value as it was before that preset, including an empty
        /// one.
        /// </summary>
        private string _syncServer;
        /// <summary>
        /// The constructor calls cboOfficeVersion_DropDownClosed, which overwrites
        /// Settings.Default.CloudVersion. This saved string is what a non-OK close puts back.
        /// </summary>
        private string _savedCloudVersion;
        /// <summary>
        /// Backing field for SelectedCloudVersion. It stays null until the combo handler first
        /// succeeds.
        /// </summary>
        private CloudVersion? _cloudVersion;

        /// <summary>
        /// Supplies the name-to-version pairs shown in the combo and the current version used to
        /// preselect it.
        /// </summary>
        private CloudVersionSettings _cloudVersionSettings = new CloudVersionSettings();
        /// <summary>
        /// Overwritten by each VerifySyncServer run. On an OK close, true starts monitoring and
        /// false runs verification again instead. If no check has completed, the initial true
        /// applies.
        /// </summary>
        private bool _isValidSyncSrv = true;

        /// <summary>
        /// Filled from the combo selection; neither accessor validates the value.
        /// </summary>
        internal CloudVersion? SelectedCloudVersion
        {
            get { return _cloudVersion; }
            set { _cloudVersion = value; }
        }

        /// <summary>
        /// Runs once, before the first instance is built. The registration therefore comes before
        /// the constructor binds labels to these two types' Default instances.
        /// </summary>
        static frmSettings()
        {
            PropertyChangedEvents.Register(typeof(TokenProvider), typeof(AadSyncMonitor));
        }

        /// <summary>
        /// The OK and Cancel buttons carry DialogResult values in the designer, so the returned
        /// result is whichever of the two closed the form.
        /// </summary>
        internal static DialogResult Execute()
        {
            return new frmSettings().ShowDialog();
        }

        /// <summary>
        /// Registry preparation runs before InitializeComponent. Inside the try, an exception is
        /// reported and not rethrown. The form still opens, with only the bindings added before the
        /// failing step.
        /// </summary>
        public frmSettings()
        {
            SetupOfflineProgramRegistry();
            InitializeComponent();

            try
            {
                _tokenCacheGraph = Settings.Default.TokenCacheGraph;
                _tokenCacheExo = Settings.Default.TokenCacheExo;
                _syncServer = Settings.Default.SyncServer;
                _savedCloudVersion = Settings.Default.CloudVersion;

                UiHelper.SetDefaultBackColor(this);

                // Set databinding controls
                txtLogLocation.DataBindings.Add("Text", Settings.Default, "SyncServer", false, DataSourceUpdateMode.OnPropertyChanged);

                // Each status label shows its monitor's Error text and is visible only while
                // Erroneous is true. VerifySyncServer and StartAccountVerification also set Text
                // and Visible directly.
                linklbl_SyncSrv_Connection.DataBindings.Add("Text", AadSyncMonitor.Default, "Error");
                linklbl_SyncSrv_Connection.DataBindings.Add("Visible", AadSyncMonitor.Default, "Erroneous");
                linklbl_O365_Connection.DataBindings.Add("Text", TokenProvider.Default, "Error");
                linklbl_O365_Connection.DataBindings.Add("Visible", TokenProvider.Default, "Erroneous");

                // The designer disables these boxes, so they only display the bound values.
                // LinkMicrosoftAuthN_Click rewrites VersionSkip, and CmdLicensingDetails_Click
                // rewrites ExpirationNotification.
                txtVersionSkip.DataBindings.Add("Text", Settings.Default, "VersionSkip");
                txtSiteUrl.DataBindings.Add("Text", Settings.Default, "SiteUrl");

                // Shows the executing assembly's version in four-part major.minor.build.revision
                // form. It is set once, not bound.
                txtVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                txtLicensingDetails.DataBindings.Add("Text", Settings.Default, "ExpirationNotification");

                // Sync service; preset if needed
                if (String.IsNullOrEmpty(Settings.Default.SyncServer))
                    Settings.Default.SyncServer = ProxySupport.GetDefaultHostName();

                // Office version selection
                cboOfficeVersion.Items.Clear();
                // Key is displayed and Value is the CloudVersion. cboOfficeVersion_DropDownClosed
                // casts SelectedItem to KeyValuePair<string, CloudVersion>, so the source must
                // keep that pair type.
                cboOfficeVersion.DataSource = new BindingSource(_cloudVersionSettings.CloudVersionNames, null);
                cboOfficeVersion.DisplayMember = "Key";
                cboOfficeVersion.ValueMember = "Value";
                // Selection is by fixed position, so CloudVersionNames must list gcc second and
                // gccHigh third. For example, a current version of gccHigh selects index 2; any
                // other value selects the first entry.
                switch (_cloudVersionSettings.CurrentCloudVersion)
                {
                    case CloudVersion.gcc:
                        cboOfficeVersion.SelectedIndex = 1;
                        break;
                    case CloudVersion.gccHigh:
                        cboOfficeVersion.SelectedIndex = 2;
                        break;
                    default:
                        cboOfficeVersion.SelectedIndex = 0;
                        break;
                }

                // Pushes the preselected item into SelectedCloudVersion and the CloudVersion
                // setting once. The handler is attached to SelectedIndexChanged only afterwards,
                // so the SelectedIndex assignments above don't raise it.
                cboOfficeVersion_DropDownClosed(this, null);
                // from here on, also a version chosen with the arrow keys or the mouse wheel
                cboOfficeVersion.SelectedIndexChanged += cboOfficeVersion_DropDownClosed;
            }
            catch (Exception ex)
            {
                // The exception is reported and swallowed, so every constructor step after the one
                // that threw is skipped.
                ErrorReporter.Report(ex, false);
            }  
        }

        /// <summary>
        /// Binds Checked so it reads true when the value is non-null and differs from the
        /// VersionSkipNone message. A value equal to that message, or null, shows unchecked.
        /// </summary>
        private void SetBinding(Control control, object data, string dataMember)
        {
            Binding b = new Binding("Checked", data, dataMember);
            b.Format += new ConvertEventHandler((_, ev) =>
            {
                ev.Value = ev.Value != null && ev.Value.ToString() != Messages.WindowSettings_VersionSkipNone;
            });
            control.DataBindings.Add(b);
        }

        /// <summary>
        /// All three methods are async void and are started without awaiting. They run to their
        /// first await and then overlap, and each one ends by re-enabling the shared controls.
        /// </summary>
        private void frmSettings_Shown(object sender, EventArgs e)
        {
            LoadO365Account(sender, e);
            LoadVerifyAccount(sender, e);
            VerifySyncServer(sender, e);
        }

        // verification of the sync server
        private async void VerifySyncServer(object sender, EventArgs e)
        {
            // Also wired to txtLogLocation.Validated. When focus sits on a control with one of
            // these names, for example a status link label just clicked, leaving the text box
            // starts no check.
            if (ActiveControl.Name == "linklbl_O365_Connection" || ActiveControl.Name == "cmdrefresh_O365" || ActiveControl.Name == "cmdrefresh_Verify" || ActiveControl.Name == "linklbl_SyncSrv_Connection")
            {
                return;
            }

            // Moving focus off txtLogLocation would raise Validated again and re-enter this
            // method. Validation is therefore switched off during the focus change and restored
            // right after it.
            txtLogLocation.CausesValidation = false;
            // When focus is on OK or Cancel it is left there, so that button's click still
            // completes.
            if (ActiveControl.Name != "btnOk" && ActiveControl.Name != "btnCancel")
            {
                ActiveControl = linklbl_SyncSrv_Connection;
            }
            txtLogLocation.CausesValidation = true;

            // The status label is reset to its placeholder state. Update and Refresh repaint the
            // form before the await hands control back to the message loop.
            img_valid_SyncSrv.Enabled = false;
            img_valid_verify.Enabled = false;
            img_valid_graph.Enabled = false;
            txtO365_account.Enabled = false;
            txtverify_account.Enabled = false;
            img_valid_SyncSrv.Update();
            Cursor = Cursors.WaitCursor;
            linklbl_SyncSrv_Connection.Links.Clear();
            linklbl_SyncSrv_Connection.Text = "linkLabel1";
            linklbl_SyncSrv_Connection.ForeColor = System.Drawing.Color.Black;
            linklbl_SyncSrv_Connection.Visible = true;
            linklbl_SyncSrv_Connection.Update();
            Refresh();

            // The awaited result is kept for FormClosed. On failure, SetLinkLabelSyncSrvError
            // chooses a help link from the label's current text.
            _isValidSyncSrv = await AadSyncMonitor.Default.VerifyAADSync();
            if (_isValidSyncSrv)
            {
                img_valid_SyncSrv.Image = Resources.Icon_Symbol_Valid;
                linklbl_SyncSrv_Connection.Links.Clear();
                linklbl_SyncSrv_Connection.Text = Messages.WindowSettings_VersionSkipNone;
            }
            else
            {
                img_valid_SyncSrv.Image = Resources.Icon_Symbol_NotValid;
                linklbl_SyncSrv_Connection.ForeColor = System.Drawing.Color.DarkRed;
                SetLinkLabelSyncSrvError();
            }
            Cursor = Cursors.Default;
            // Besides re-enabling the controls, this also formats the Office status label.
            EndAccountVerification();
        }

        /// <summary>
        /// Any edit to the server name marks its status unknown. A help link left from an earlier
        /// failure is removed, and the text is reset, so it doesn't describe a different name.
        /// </summary>
        private void txtLogLocation_TextChanged(object sender, EventArgs e)
        {
            img_valid_SyncSrv.Image = Resources.Icon_Symbol_Unknown;
            if (linklbl_SyncSrv_Connection.Links.Count > 0)
            {
                linklbl_SyncSrv_Connection.Links.Clear();
                linklbl_SyncSrv_Connection.Text = Messages.WindowSettings_VersionSkipNone;
            }
        }

        // refresh of office account
        private async void cmdrefresh_O365_Click(object sender, EventArgs e)
        {
            StartAccountVerification();
            // Passes true where LoadO365Account passes false. A null Username gives the login
            // prompt and a warning icon. This method doesn't update _o365Account, so a newly
            // chosen account shows up as a change at close.
            TokenResult oAuthResult = await TokenProvider.Default.GetGraphToken(true);
            txtO365_account.Text = oAuthResult.Username == null ? Messages.WindowSettings_LoginPrompt : oAuthResult.Username;
            img_valid_graph.Image = oAuthResult.Username == null ? Resources.Icon_Symbol_Warning : Resources.Icon_Symbol_Valid;
            EndAccountVerification();
        }

        // refresh of verify account
        private async void cmdrefresh_Verify_Click(object sender, EventArgs e)
        {
            StartAccountVerification();
            // Same pattern for the other token. The null case shows the same placeholder text the
            // designer sets on this box.
            TokenResult oAuthResult = await TokenProvider.Default.GetExoToken(true);
            txtverify_account.Text = oAuthResult.Username == null ? "<select to attach>" : oAuthResult.Username;
            img_valid_verify.Image = oAuthResult.Username == null ? Resources.Icon_Symbol_Warning : Resources.Icon_Symbol_Valid;
            EndAccountVerification();
        }

        // silent load of office account
        private async void LoadO365Account(object sender, EventArgs e)
        {
            StartAccountVerification();
            TokenResult oAuthResult = await TokenProvider.Default.GetGraphToken(false);
            txtO365_account.Text = oAuthResult.Username == null ? Messages.WindowSettings_LoginPrompt : oAuthResult.Username;
            img_valid_graph.Image = oAuthResult.Username == null ? Resources.Icon_Symbol_Warning : Resources.Icon_Symbol_Valid;
            // Records the baseline for FormClosed, including the prompt text when no user came
            // back.
            _o365Account = txtO365_account.Text;
            EndAccountVerification();
        }

        // silent load of verify account
        private async void LoadVerifyAccount(object sender, EventArgs e)
        {
            StartAccountVerification();
            TokenResult oAuthResult = await TokenProvider.Default.GetExoToken(false);
            txtverify_account.Text = oAuthResult.Username == null ? "<select to attach>" : oAuthResult.Username;
            img_valid_verify.Image = oAuthResult.Username == null ? Resources.Icon_Symbol_Warning : Resources.Icon_Symbol_Valid;
            // Records the baseline for FormClosed, including the placeholder text when no user
            // came back.
            _verifyAccount = txtverify_account.Text;
            EndAccountVerification();
        }

        /// <summary>
        /// Sets the Office label to the not-verified message. SetLinkLabelOfficeUserError skips
        /// that exact text, so a status with no error gets no link.
        /// </summary>
        private void StartAccountVerification()
        {
            img_valid_SyncSrv.Enabled = false;
            img_valid_graph.Enabled = false;
            img_valid_verify.Enabled = false;
            txtO365_account.Enabled = false;
            txtverify_account.Enabled = false;
            img_valid_graph.Update();
            img_valid_verify.Update();
            Cursor = Cursors.WaitCursor;
            linklbl_O365_Connection.Links.Clear();
            linklbl_O365_Connection.ForeColor = System.Drawing.Color.Black;
            linklbl_O365_Connection.Text = Messages.WindowSettings_VerificationNotVerified;
            linklbl_O365_Connection.Visible = true;
            Refresh();
        }

        /// <summary>
        /// Only img_valid_verify is checked for disposal, and all five controls are re-enabled
        /// based on it. A verification can finish after the form has closed.
        /// </summary>
        private void EndAccountVerification()
        {
            Cursor = Cursors.Default;
            if (!img_valid_verify.IsDisposed)
            {
                img_valid_graph.Enabled = true;
                img_valid_verify.Enabled = true;
                txtO365_account.Enabled = true;
                txtverify_account.Enabled = true;
                img_valid_SyncSrv.Enabled = true;
            }
            if (!string.IsNullOrEmpty(linklbl_O365_Connection.Text))
            {
                SetLinkLabelOfficeUserError();
            }
        }

        /// <summary>
        /// LinkData is the message string attached by SetLinkLabelSyncSrvError or
        /// SetLinkLabelOfficeUserError, handed to Process.Start.
        /// </summary>
        private void linklbl_Connection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start((string)e.Link.LinkData);
        }

        /// <summary>
        /// With OK, settings are saved before the account check. The token cache refresh needs both
        /// baselines non-null, which means both silent loads finished before closing.
        /// </summary>
        private void frmSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (_isValidSyncSrv == true)
                {
                    AadSyncMonitor.Default.StartMonitoring();
                }
                else
                {
                    AadSyncMonitor.Default.VerifyAADSync();
                }

                // Save settings
                Settings.Default.Save();

                // Refresh the token cache if the accounts changed
                if (_o365Account != null && _verifyAccount != null)
                {
                    if (_o365Account != txtO365_account.Text || _verifyAccount != txtverify_account.Text)
                    {
                        Settings.Default.UpdateTokenCache();
                    }
                }

            }
            else
            {
                // Only these four settings are restored. The update and expiration choices were
                // already saved by their own dialogs and stay as chosen.
                Settings.Default.TokenCacheGraph = _tokenCacheGraph;
                Settings.Default.TokenCacheExo = _tokenCacheExo;
                Settings.Default.SyncServer = _syncServer;
                Settings.Default.CloudVersion = _savedCloudVersion;

                // Save settings
                Settings.Default.Save();
                // Runs the server check again against the restored settings after saving.
                AadSyncMonitor.Default.VerifyAADSync();
            }
        }

        /// <summary>
        /// Matches the label's exact text against the known messages. The link covers the last
        /// three characters: for 30-character text, positions 27 to 29. Text that matches no case
        /// is left with no link after Links.Clear.
        /// </summary>
        public void SetLinkLabelSyncSrvError()
        {
            linklbl_SyncSrv_Connection.Links.Clear();
            switch (linklbl_SyncSrv_Connection.Text)
            {
                case Messages.LinkLabel_OetNotVerified:
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_NotVerified);
                    break;
                case Messages.LinkLabel_OetNoAccount:
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_NoAccount);
                    break;
                case Messages.LinkLabel_OetServerNameIsIp:
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_NoMatch);
                    break;
                case Messages.LinkLabel_OetSourceNotFound:
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_NoFound);
                    break;
                case Messages.LinkLabel_OetSourceNoModule: 
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_NoModule);
                    break;
                case Messages.LinkLabel_OetConnectFailed:
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_NoConnection);
                    break;
                case Messages.LinkLabel_OetNoScope:
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_NoScope);
                    break;
                case Messages.LinkLabel_OetHostNotFound:
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_Syntax);
                    break;
                case Messages.LinkLabel_OetWinRm:
                    linklbl_SyncSrv_Connection.Links.Add(linklbl_SyncSrv_Connection.Text.Length - 3, 3, Messages.hlnk_SyncSrv_WinRm);
                    break;

            }
            linklbl_SyncSrv_Connection.Update();
        }

        /// <summary>
        /// Text over 39 characters is cut to 38 plus "...", so 50 characters become 41; text of
        /// exactly 39 is kept. The suffix is added unless the text contains the
        /// cancel-authentication message. The switch then compares the final text, and unmatched
        /// text gets the default link over its last three characters.
        /// </summary>
        public void SetLinkLabelOfficeUserError()
        {
            if (linklbl_O365_Connection.Text == Messages.WindowSettings_VerificationNotVerified)
            {
                return;
            }
            linklbl_O365_Connection.Links.Clear();
            linklbl_O365_Connection.ForeColor = System.Drawing.Color.DarkRed;
            string reply = linklbl_O365_Connection.Text;

            // Trim the information to 38 chars
            if (reply.Length > 39)
            {
                reply = reply.Substring(0, Math.Min(reply.Length, 38)) + "...";
            }
            if (reply.IndexOf(Messages.Button_CancelAuthentication) < 0)
            {
                reply += Messages.WindowSettings_LinkSuffix;
            }
            linklbl_O365_Connection.Text = reply;
            switch (reply)
            {
                case Messages.hlnk_WindowSettings_Insufficient_licensing:
                    linklbl_O365_Connection.Links.Add(linklbl_O365_Connection.Text.Length - 3, 3, Messages.hlnk_IkbKB4583460);
                    break;
                case Messages.hlnk_WindowSettings_NotValidUser:
                    linklbl_O365_Connection.Links.Add(linklbl_O365_Connection.Text.Length - 3, 3, Messages.hlnk_IkbNotValidUser);
                    break; 
                case Messages.hlnk_WindowSettings_NoMailbox:
                    linklbl_O365_Connection.Links.Add(linklbl_O365_Connection.Text.Length - 3, 3, Messages.hlnk_IkbNoMailbox);
                    break;
                case Messages.hlnk_WindowSettings_GitHub:
                    linklbl_O365_Connection.Links.Add(linklbl_O365_Connection.Text.Length - 3, 3, Messages.hlnk_IkbGitHub); 
                    break; 
                case Messages.hlnk_WindowSettings_Consent:
                    linklbl_O365_Connection.Links.Add(linklbl_O365_Connection.Text.Length - 3, 3, Messages.hlnk_IkbConsent);
                    break;
                default:
                    linklbl_O365_Connection.Links.Add(linklbl_O365_Connection.Text.Length - 3, 3, Messages.hlnk_IkbKB4462015);
                    break;
            }
            linklbl_O365_Connection.Update();
        }

        #region Registry Functions

        /// <summary>
        /// A missing base key yields null, and the null-conditional operators skip both the work
        /// and the Close. Exceptions, including one thrown from AddProgramRegistryKey, are logged
        /// by message only, so the constructor carries on.
        /// </summary>
        private void SetupOfflineProgramRegistry()
        {
            try
            {
                RegistryKey programKey = Registry.CurrentUser.OpenSubKey(Constants.UIBASEKEY, true);
                if (programKey?.SubKeyCount > 0)
                {
                    AddProgramRegistryKey(programKey, Constants.UIKEYENABLEDCHECKEXTENSIONS);
                    AddProgramRegistryKey(programKey, Constants.UIKEYHARDENED);
                    AddProgramRegistryKey(programKey, Constants.UIKEYSHAREPOINTKNOWNEXTENSIONS);
                    AddProgramRegistryKey(programKey, Constants.UIKEYSPDNLOADDISABLED);
                    AddProgramRegistryKey(programKey, Constants.UIKEYSHAREPOINTINFORMATION);
                    AddProgramRegistryKey(programKey, Constants.UIKEYTEAMSINSTALLED);
                    AddProgramRegistryKey(programKey, Constants.UIKEYTEAMINCEPTIONWINDOWSIZE);
                    AddProgramRegistryKey(programKey, Constants.UIKEYLICENSING);
                    AddProgramRegistryKey(programKey, Constants.UIKEYDEVELOPERKEYSDK);
                    AddProgramRegistryKey(programKey, Constants.UIKEYDEVELOPERKEY);
                }
                programKey?.Close();
            }
            catch (Exception ex)
            {
                ErrorReporter.LogMessage("Set up of offline program registry keys: " + ex.Message);
            }
        }

        /// <summary>
        /// Opens or creates each level in turn and closes every handle. For "A\B\C" that is "A",
        /// then "A\B", then "A\B\C" beneath baseKey. The value is then opened relative to
        /// HKEY_CURRENT_USER with UIKEYTENANTSELECTIONBASE as prefix. An int argument writes a
        /// DWORD. If that open returns null, the call throws, and the caller's catch skips the
        /// remaining paths.
        /// </summary>
        private void AddProgramRegistryKey(RegistryKey baseKey, string keyPath)
        {
            string[] parts = keyPath.Split('\\');

            // Create each key part seperate
            string subKeyPath = parts[0];
            for (int i = 0; i < parts.Length; i++)
            {
                subKeyPath = (i == 0 ? parts[i] : subKeyPath + "\\" + parts[i]);
                (baseKey.OpenSubKey(subKeyPath) ?? baseKey.CreateSubKey(subKeyPath)).Close();
            }

            //Add the correct value
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.UIKEYTENANTSELECTIONBASE + keyPath, true))
                key.SetValue(Constants.UIKEYTENANTSELECTIONREGISTRY, 2);
        }

        #endregion

        /// <summary>
        /// Wired to Load in the designer but does nothing; setup happens in the constructor and in
        /// the Shown handler.
        /// </summary>
        private void frmSettings_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Compares enum values through their names. DisabledThisUpdate skips the latest version,
        /// DisabledAnyUpdate stores UPDATEREVISION, and Enabled resets both fields to the none
        /// message. Any other choice saves unchanged. Everything is saved at once, so a later
        /// Cancel on this dialog doesn't undo it.
        /// </summary>
        private void LinkMicrosoftAuthN_Click(object sender, EventArgs e)
        {
            try
            {
                Forms.FormUpdateSettingsPopup updateSettingsPopup = new Forms.FormUpdateSettingsPopup(true);
                if (updateSettingsPopup.ShowDialog() == DialogResult.OK)
                {
                    if (updateSettingsPopup.SelectedUpdateSetting.ToString() == UpdateSetting.DisabledThisUpdate.ToString())
                    {
                        Settings.Default.VersionSkip = Settings.Default.VersionLatest;
                    }
                    else if (updateSettingsPopup.SelectedUpdateSetting.ToString() == UpdateSetting.DisabledAnyUpdate.ToString())
                    {
                        Settings.Default.VersionSkip = Constants.UPDATEREVISION;
                    }
                    else if (updateSettingsPopup.SelectedUpdateSetting.ToString() == UpdateSetting.Enabled.ToString())
                    {
                        Settings.Default.VersionSkip = Messages.WindowSettings_VersionSkipNone;
                        Settings.Default.UpdateNotification = Messages.WindowSettings_VersionSkipNone;
                    }
                    Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }

        /// <summary>
        /// Designer-wired to the Clear button. Enabled stores the none message. Disabled stores the
        /// parsed skip date as an eight-digit year-month-day string. The result is saved at once,
        /// like the update choice.
        /// </summary>
        private void CmdLicensingDetails_Click(object sender, EventArgs e)
        {
            try
            {
                UI.Office365ExpirationForm frmNotice = new UI.Office365ExpirationForm(true);
                if (frmNotice.ShowDialog() == DialogResult.OK)
                {
                    if (frmNotice.SelectedSetting.ToString() == ExpirationSetting.Enabled.ToString())
                        Settings.Default.ExpirationNotification = Messages.WindowSettings_VersionSkipNone;
                    else if (frmNotice.SelectedSetting.ToString() == ExpirationSetting.Disabled.ToString())
                        Settings.Default.ExpirationNotification = Utility.ParseDate(Constants.EXPIRATIONDAYSNOTIFYSKIP, true).ToString("yyyyMMdd");
                    Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, false);
            }
        }

        /// <summary>
        /// Stores the enum name as text, so selecting gccHigh writes "gccHigh". After construction,
        /// SelectedIndexChanged also raises this handler. A failed cast, such as no selection, is
        /// swallowed and both values stay as they were.
        /// </summary>
        private void cboOfficeVersion_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                SelectedCloudVersion = new CloudVersion?(((KeyValuePair<string, CloudVersion>)cboOfficeVersion.SelectedItem).Value);
                Settings.Default.CloudVersion = SelectedCloudVersion.ToString();
            }
            catch(Exception)
            {
            }
        }
    }
}
