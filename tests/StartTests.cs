using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorneTra.Core;
using DorneTra.Stubs.Cloud;
using Microsoft.ManagementConsole.Advanced;
using Pririza.DorneTra;
using Pririza.DorneTra.Licensing;
using Pririza.DorneTra.Operation_Pages;
using Pririza.DorneTra.Properties;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // The three sheet extensions as MMC opens them for the objects that Active Directory Users and Computers selected,
    // over a temporary copy of the seed directory and the Microsoft 365 stand-in.
    [Collection("Settings")]
    public class StartTests : IDisposable
    {
        private const string Contact = "5cb41ed0-0e4c-11d0-a286-00aa003049e2";
        private const string Notice = "Licence expiry";
        private readonly string directory = Path.GetTempFileName();
        private readonly string seed = Path.GetTempFileName();
        private readonly SavedSettings saved = new SavedSettings("GraphEndpoint", "ExchangeEndpoint", "LicenseServiceUrl", "LoggingUrl", "Expires", "AutoUpdateProxyAddresses",
            "TokenCacheGraph", "TokenCacheExo", "SyncServer", "CloudVersion", "ExpirationNotification");
        private readonly string syncServerUrl = WSManConnectionInfo.ServerUrl;
        private readonly CloudServer cloud;

        public StartTests()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.json"), directory, true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            DirectoryStore.FilePath = directory;
            DirectoryStore.CurrentAccount = "admin";
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
            Settings.Default.ExchangeEndpoint = cloud.BaseUrl + "exo/";
            Settings.Default.LicenseServiceUrl = cloud.BaseUrl + "licence/license";
            Settings.Default.LoggingUrl = cloud.BaseUrl + "licence/logging";
            Settings.Default.Expires = "";
            Settings.Default.AutoUpdateProxyAddresses = "Never";
            Settings.Default.SyncServer = "localhost";
            TokenProvider.Default.GetGraphToken().Wait();
            TokenProvider.Default.GetExoToken().Wait();
        }

        public void Dispose()
        {
            cloud.Dispose();
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            saved.Dispose();
            WSManConnectionInfo.ServerUrl = syncServerUrl;
            File.Delete(directory);
            File.Delete(seed);
        }

        // Opens the sheet of the extension registered for the node type, as MMC does, and closes it again.
        private static string[] Open(string nodeType, params string[] names)
        {
            var data = new Dictionary<string, byte[]> { { "DsObjectNames", DsObjectNames.Of(names).GetData() } };
            using (new Dialogs())
            {
                return Ui.Run(() =>
                {
                    PropertySheet sheet = PropertySheet.Open(typeof(UserSheetExtension).Assembly, new Guid(nodeType), "Properties", data);
                    string[] tabs = sheet.Pages.Select(p => p.Title + (p.Control.Enabled ? "" : " (disabled)")).ToArray();
                    sheet.Close();
                    sheet.Dispose();
                    return tabs;
                });
            }
        }

        [Fact]
        public void SheetsOpenWithTheirTabsAndThePagesDisabledWithoutALicence()
        {
            Assert.Equal(new[] { "Office 365 (disabled)", "Mailbox (disabled)" }, Open("bf967aba-0de6-11d0-a285-00aa003049e2", "Adele Vance"));
            Assert.Equal(new[] { "Office 365 (disabled)", "Mailbox (disabled)" }, Open("bf967aba-0de6-11d0-a285-00aa003049e2", "Adele Vance", "Alex Wilber"));
            Assert.Equal(new[] { "Office 365 (disabled)" }, Open("bf967a9c-0de6-11d0-a285-00aa003049e2", "Marketing"));
            Assert.Equal(new[] { "Office 365 (disabled)" }, Open("5cb41ed0-0e4c-11d0-a286-00aa003049e2", "Patti Fernandez"));
            Assert.Equal(0, UserSheetExtension.InstanceCount + GroupSheetExtension.InstanceCount + ContactSheetExtension.InstanceCount);
        }

        [Fact]
        public void AMessageFromBackgroundWorkIsShownOnTheThreadOfTheSheet()
        {
            Open(Contact, "Patti Fernandez");
            Thread shownOn = null;
            using (new Dialogs(DialogResult.OK, box => shownOn = Thread.CurrentThread))
                Task.Run(() => ErrorReporter.Report("Not signed in.", false)).Wait();
            Assert.Same(Ui.Run(() => Thread.CurrentThread), shownOn);
        }

        // Shows the sheet as MMC does, which activates its first tab.
        private static PropertySheet Show(string nodeType, params string[] names)
        {
            var data = new Dictionary<string, byte[]> { { "DsObjectNames", DsObjectNames.Of(names).GetData() } };
            return Ui.Run(() =>
            {
                PropertySheet sheet = PropertySheet.Open(typeof(UserSheetExtension).Assembly, new Guid(nodeType), "Properties", data);
                sheet.Show();
                return sheet;
            });
        }

        private static string Alias(string name) => (string)new DirectoryEntry("LDAP://dc01.contoso.com/CN=" + name + ",OU=Contoso,DC=contoso,DC=com").Properties["mailNickname"].Value;

        // Signs in both accounts of the settings dialog as a user does, by clicking them once the dialog has settled.
        private static void SignIn(Form form)
        {
            if (!(form is frmSettings))
                return;
            Func<string, object> field = name => typeof(frmSettings).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            Func<Func<bool>, bool> pump = done => SpinWait.SpinUntil(() => { Application.DoEvents(); return form.Cursor == Cursors.Default && done(); }, 20000);
            Assert.True(pump(() => field("_o365Account") != null && field("_verifyAccount") != null));
            foreach (TextBox account in new[] { "txtO365_account", "txtverify_account" }.Select(name => Ui.Find<TextBox>(form, name)))
            {
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(account, new object[] { EventArgs.Empty });
                Assert.True(pump(() => account.Text == "admin@contoso.com"));
            }
        }

        [Fact]
        public void WithoutTokenCacheTheFirstTabAsksForSignInThenLoadsTheObject()
        {
            Settings.Default.TokenCacheGraph = Settings.Default.TokenCacheExo = "";
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            // The objects of earlier tests' pages stay subscribed to the token change: the sheet starts without them, as in a new console.
            typeof(Settings).GetField(nameof(Settings.TokenChanged), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Settings.Default, null);
            using (var dialogs = new Dialogs(DialogResult.OK, SignIn))
            {
                PropertySheet sheet = Show(Contact, "Patti Fernandez");
                Assert.True(Ui.WaitFor(() => Ui.Find<Label>(sheet.Pages[0].Control, "labelName").Text == "patti@fabrikam.com"));
                Ui.Run(sheet.Close);
                Assert.Equal("Configure authentication", dialogs.Shown.First());
            }
            Assert.False(string.IsNullOrEmpty(Settings.Default.TokenCacheExo));
        }

        [Fact]
        public void WithTheLicenceRefusedThePageIsDisabledAndApplyShowsTheExpiryNoticeAndSavesNothing()
        {
            using (var dialogs = new Dialogs())
            {
                PropertySheet sheet = Show(Contact, "Patti Fernandez");
                TextBox alias = Ui.Find<TextBox>(sheet.Pages[0].Control, "textBoxAlias");
                Assert.True(Ui.WaitFor(() => alias.Text == "patti.fabrikam" && License.IsInvalid));
                Ui.Run(() => alias.Text = "patti.f");
                Assert.True(Ui.WaitFor(() => sheet.ApplyButton.Enabled));
                int shown = dialogs.Shown.Count;
                Ui.Run(sheet.ApplyButton.PerformClick);
                Assert.Equal(Notice, dialogs.Shown.ElementAtOrDefault(shown));
                Assert.False(Ui.Run(() => sheet.Pages[0].Control.Enabled || sheet.ApplyButton.Enabled));
                Ui.Run(sheet.Close);
            }
            Assert.Equal("patti.fabrikam", Alias("Patti Fernandez"));
        }

        [Fact]
        public void SelectionSavesTheChangedPageCancelSavesNothingAndTheLastSheetReleasesTheSyncRunspace()
        {
            // The sync monitor checks the named server once when first used: that check is made before the server answers.
            _ = AadSyncMonitor.Default;
            ((Task)typeof(AadSyncMonitor).GetField("monitorTask", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.Wait();
            WSManConnectionInfo.ServerUrl = cloud.BaseUrl + "sync/";
            using (new Dialogs())
            {
                PropertySheet patti = Show(Contact, "Patti Fernandez"), nestor = Show(Contact, "Nestor Wilke");
                Assert.True(Task.Run(() => AdSyncConnector.IsADSyncInstalled()).Result && Data.Data<AdSyncConnector>.IsAuthenticated);

                var page = (ContactPageControl)patti.Pages[0].Control;
                Assert.True(Ui.WaitFor(() => Ui.Find<TextBox>(page, "textBoxAlias").Text == "patti.fabrikam"));
                Ui.Run(() => Ui.Find<TextBox>(page, "textBoxAlias").Text = "patti.f");
                Assert.True(Ui.WaitFor(() => patti.ApplyButton.Enabled));
                // Behind the licence check: what Apply and OK do once it passes, on the selection that the extension made.
                Task.Run(() => page.Contacts.CommitChangesAsync(false)).Wait();
                Ui.Run(patti.OKButton.PerformClick);
                Assert.Equal("patti.f", Alias("Patti Fernandez"));
                Assert.True(Data.Data<AdSyncConnector>.IsAuthenticated);

                Button mailEnable = Ui.Find<Button>(nestor.Pages[0].Control, "buttonApply");
                Assert.True(Ui.WaitFor(() => mailEnable.Visible));
                Ui.Run(mailEnable.PerformClick);
                Assert.True(Ui.WaitFor(() => nestor.ApplyButton.Enabled));
                Ui.Run(nestor.CancelButtonOfSheet.PerformClick);
                Assert.True(Ui.Run(() => patti.IsDisposed && nestor.IsDisposed));
            }
            Assert.Null(Alias("Nestor Wilke"));
            Assert.False(Data.Data<AdSyncConnector>.IsAuthenticated);
        }
    }
}
