using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using System.Threading.Tasks;
using Pririza.DorneTra;
using Pririza.DorneTra.Operation_Pages;
using Pririza.DorneTra.Properties;
using Xunit;
using 틳;
using static DorneTra.Tests.Ui;

namespace DorneTra.Tests
{
    // Sign-in to Microsoft Graph and Exchange Online, and the settings dialog that starts it.
    public class SignInTests : IDisposable
    {
        private const string Account = "admin@contoso.com";
        private readonly SavedSettings saved = new SavedSettings("TokenCacheGraph", "TokenCacheExo", "CloudVersion", "SyncServer", "ExchangeEndpoint", "ExchangeGovernmentEndpoint");

        public SignInTests()
        {
            Settings.Default.TokenCacheGraph = null;
            Settings.Default.TokenCacheExo = null;
            Settings.Default.CloudVersion = "standard";
            Settings.Default.SyncServer = "localhost";
            // The objects of earlier tests' pages stay subscribed to the token change (nothing unsubscribes them) and
            // would refresh against their stopped stand-ins: the dialog starts without them, as in a new console.
            typeof(Settings).GetField(nameof(Settings.TokenChanged), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Settings.Default, null);
        }

        public void Dispose() => saved.Dispose();

        // The account that the sign-in stand-in signs in, as the program's .config names it: the test's
        // App.config names one; a domain of its own runs the program with a .config that names none.
        private static void WithoutSignInAccount(CrossAppDomainDelegate run)
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings /></configuration>");
            AppDomain domain = AppDomain.CreateDomain("NoSignInAccount", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                domain.DoCallBack(run);
                foreach (string name in new[] { "Username", "Error", "TokenCacheGraph" })
                    AppDomain.CurrentDomain.SetData(name, domain.GetData(name));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        // Shows the settings dialog as the program does, takes each step once the dialog has settled (the
        // other dialogs that open on the way are closed), then answers it and returns it.
        private static frmSettings ShowSettings(DialogResult answer, params Action<frmSettings>[] steps)
        {
            frmSettings shown = null;
            Exception error = null;
            Ui.Run(() =>
            {
                var pending = new Queue<Action<frmSettings>>(steps);
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => !(f is frmSettings) && !f.InvokeRequired).ToList())
                        other.Close();
                    shown = Application.OpenForms.OfType<frmSettings>().FirstOrDefault();
                    if (shown == null || shown.Cursor != Cursors.Default)
                        return;
                    if (pending.Count > 0)
                        pending.Dequeue()(shown);
                    else
                    {
                        timer.Stop();
                        ((Button)(answer == DialogResult.OK ? shown.AcceptButton : shown.CancelButton)).PerformClick();
                    }
                };
                timer.Start();
                try
                {
                    Assert.Equal(answer, frmSettings.Execute());
                }
                catch (Exception e)
                {
                    error = e;
                }
                timer.Dispose();
            });
            Assert.Null(error);
            return shown;
        }

        // What a user's click or choice from a list raises.
        private static void Raise(Control control, string method) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });

        private static void ChooseCloud(frmSettings form, int index)
        {
            ComboBox clouds = Find<ComboBox>(form, "cboOfficeVersion");
            clouds.SelectedIndex = index;
            Raise(clouds, "OnDropDownClosed");
        }

        private static string CachedExo() => Encoding.UTF8.GetString(Common.MsalCacheGetProtectedData(Common.MsalCacheType.Exo));

        [Fact]
        public async Task SilentCallWithAnEmptyCacheReturnsTheErrorText()
        {
            TokenResult result = await TokenProvider.Default.GetGraphToken(false);

            Assert.Null(result.AccessToken);
            Assert.Equal("Not signed in", result.ErrorMessage);
            Assert.Equal(result.ErrorMessage, TokenProvider.Default.Error);
            Assert.True(string.IsNullOrEmpty(Settings.Default.TokenCacheGraph));
        }

        [Fact]
        public async Task ExchangeOnlineSignInLandsInItsOwnProtectedCache()
        {
            TokenResult result = await TokenProvider.Default.GetExoToken(true);

            Assert.Equal(Account, result.Username);
            Assert.Equal("contoso.com", result.TenantId);
            Assert.DoesNotContain(Account, Encoding.UTF8.GetString(Convert.FromBase64String(Settings.Default.TokenCacheExo)));
            Assert.Contains(Account, CachedExo());
            Assert.True(string.IsNullOrEmpty(Settings.Default.TokenCacheGraph));
        }

        [Fact]
        public void SettingsDialogShowsTheSettingsAndTheSignInPrompts()
        {
            Settings.Default.SyncServer = "";

            frmSettings form = ShowSettings(DialogResult.Cancel);

            Assert.Equal(typeof(frmSettings).Assembly.GetName().Version.ToString(), Find<TextBox>(form, "txtVersion").Text);
            Assert.Equal(3, Find<ComboBox>(form, "cboOfficeVersion").Items.Count);
            Assert.Equal(Pririza.DorneTra.Office365.CloudVersion.standard, Find<ComboBox>(form, "cboOfficeVersion").SelectedValue);
            Assert.Equal(Environment.MachineName, Find<TextBox>(form, "txtLogLocation").Text);
            Assert.Equal("<select to attach>", Find<TextBox>(form, "txtO365_account").Text);
            Assert.Equal("<select to attach>", Find<TextBox>(form, "txtverify_account").Text);
            Assert.Same(Pririza.DorneTra.Properties.Resources.Icon_Symbol_Warning, Find<PictureBox>(form, "img_valid_graph").Image);
            Assert.Same(Pririza.DorneTra.Properties.Resources.Icon_Symbol_Warning, Find<PictureBox>(form, "img_valid_verify").Image);
        }

        [Fact]
        public void ClickingTheGraphAccountSignsInAndOkRaisesTokenChanged()
        {
            int tokenChanged = 0;
            System.ComponentModel.PropertyChangedEventHandler count = (s, e) => tokenChanged++;
            Settings.Default.TokenChanged += count;
            try
            {
                frmSettings form = ShowSettings(DialogResult.OK, f => Raise(Find<TextBox>(f, "txtO365_account"), "OnClick"));

                Assert.Equal(Account, Find<TextBox>(form, "txtO365_account").Text);
                Assert.Same(Pririza.DorneTra.Properties.Resources.Icon_Symbol_Valid, Find<PictureBox>(form, "img_valid_graph").Image);
            }
            finally
            {
                Settings.Default.TokenChanged -= count;
            }
            Assert.Equal(1, tokenChanged);
            Assert.DoesNotContain(Account, Encoding.UTF8.GetString(Convert.FromBase64String(Settings.Default.TokenCacheGraph)));
            Assert.Contains(Account, Encoding.UTF8.GetString(Common.MsalCacheGetProtectedData(Common.MsalCacheType.Graph)));
        }

        [Fact]
        public void ChoosingGccHighMovesSignInAndExchangeOnlineToItsCloud()
        {
            ShowSettings(DialogResult.OK, f => Raise(Find<TextBox>(f, "txtverify_account"), "OnClick"), f => ChooseCloud(f, 2));
            frmSettings reopened = ShowSettings(DialogResult.OK);
            string silent = Find<TextBox>(reopened, "txtverify_account").Text;
            ShowSettings(DialogResult.OK, f => Raise(Find<TextBox>(f, "txtverify_account"), "OnClick"));

            Assert.Equal("gccHigh", Settings.Default.CloudVersion);
            Assert.Equal("<select to attach>", silent);
            string seed = Path.GetTempFileName();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            using (var cloud = new DorneTra.Stubs.Cloud.CloudServer(seed))
            {
                cloud.Start();
                Settings.Default.ExchangeGovernmentEndpoint = cloud.BaseUrl + "exo/";
                Settings.Default.ExchangeEndpoint = "http://127.0.0.1:9/exo/";
                ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
                Assert.Equal("Adele Vance", ExchangeOnline.GetMailboxAsync("adele@contoso.com").Result.Members["DisplayName"].Value);
                ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            }
            File.Delete(seed);
        }

        [Fact]
        public void CancelRestoresTheSettingsOfItsStart()
        {
            string changedServer = null;

            ShowSettings(DialogResult.Cancel,
                f => Raise(Find<TextBox>(f, "txtO365_account"), "OnClick"),
                f => Raise(Find<TextBox>(f, "txtverify_account"), "OnClick"),
                f =>
                {
                    ChooseCloud(f, 1);
                    Find<TextBox>(f, "txtLogLocation").Text = "aadc01";
                    changedServer = Settings.Default.SyncServer;
                });

            Assert.Equal("aadc01", changedServer);
            Assert.True(string.IsNullOrEmpty(Settings.Default.TokenCacheGraph));
            Assert.True(string.IsNullOrEmpty(Settings.Default.TokenCacheExo));
            Assert.Equal("standard", Settings.Default.CloudVersion);
            Assert.Equal("localhost", Settings.Default.SyncServer);
        }

        [Fact]
        public void StatusLinesFollowTheSignInsAndTheSyncServerCheck()
        {
            string notSignedIn = null, signedIn = null, syncServer = null;

            ShowSettings(DialogResult.Cancel,
                f => notSignedIn = Find<LinkLabel>(f, "linklbl_O365_Connection").Text,
                f => Raise(Find<TextBox>(f, "txtO365_account"), "OnClick"),
                f => Raise(Find<TextBox>(f, "txtverify_account"), "OnClick"),
                f =>
                {
                    signedIn = Find<LinkLabel>(f, "linklbl_O365_Connection").Text;
                    Find<TextBox>(f, "txtLogLocation").Text = "nosuchhost.invalid";
                    Raise(Find<TextBox>(f, "txtLogLocation"), "OnValidated");
                    syncServer = Find<LinkLabel>(f, "linklbl_SyncSrv_Connection").Text;
                });

            Assert.Equal("Not signed in (?)", notSignedIn);
            Assert.Equal("", signedIn);
            Assert.Equal("Connector server name could not be resolved", syncServer);
        }

        [Fact]
        public void RefusedSignInLeavesTheCacheEmpty()
        {
            WithoutSignInAccount(() =>
            {
                Settings.Default.TokenCacheGraph = null;
                TokenResult result = TokenProvider.Default.GetGraphToken(true).Result;
                AppDomain.CurrentDomain.SetData("Username", result.Username);
                AppDomain.CurrentDomain.SetData("Error", result.ErrorMessage);
                AppDomain.CurrentDomain.SetData("TokenCacheGraph", Settings.Default.TokenCacheGraph);
            });

            Assert.Null(AppDomain.CurrentDomain.GetData("Username"));
            Assert.Equal("Sign-in was canceled", AppDomain.CurrentDomain.GetData("Error"));
            Assert.True(string.IsNullOrEmpty((string)AppDomain.CurrentDomain.GetData("TokenCacheGraph")));
        }
    }
}
