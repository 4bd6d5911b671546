using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorneTra.Stubs.Cloud;
using Pririza.DorneTra;
using Pririza.DorneTra.Forms;
using Pririza.DorneTra.Licensing;
using Pririza.DorneTra.Operation_Pages;
using Pririza.DorneTra.Office365;
using Pririza.DorneTra.Properties;
using Pririza.DorneTra.UI;
using Xunit;

namespace DorneTra.Tests
{
    // The product licence check against the licence service's stand-in, and the expiry and update notices.
    public class LicenceTests : IDisposable
    {
        private static readonly string[] touched = { "LicenseServiceUrl", "LoggingUrl", "Tenant", "Registrant", "Expires", "GracePeriod",
            "GracePeriodSignature", "ExpirationNotification", "UpdateNotification", "Version", "VersionLatest", "VersionSkip" };

        private readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        private readonly string seed = Path.GetTempFileName();
        private readonly CloudServer cloud;

        public LicenceTests()
        {
            foreach (string name in touched)
                saved[name] = Settings.Default[name];
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.LicenseServiceUrl = cloud.BaseUrl + "licence/license";
            Settings.Default.LoggingUrl = cloud.BaseUrl + "licence/logging";
        }

        public void Dispose()
        {
            cloud.Dispose();
            File.Delete(seed);
            foreach (string name in touched)
                Settings.Default[name] = saved[name];
            Settings.Default.Save();
        }

        private static string Day(int days) => DateTime.Now.Date.AddDays(days).ToString("yyyyMMdd");

        [Fact]
        public async Task RefusedTenantLeavesTheLicenceInvalidAndDisablesThePages()
        {
            Settings.Default.Expires = Day(100);
            int disabled = 0;
            EventHandler onDisable = (s, e) => disabled++;
            License.DisablePropertyPage += onDisable;
            try
            {
                await License.Verify("contoso", true);
            }
            finally
            {
                License.DisablePropertyPage -= onDisable;
            }

            Assert.True(License.IsInvalid);
            Assert.Contains("contoso", License.Current.SupportMessage);
            Assert.Equal(string.Empty, Settings.Default.Expires);
            Assert.Equal(1, disabled);
        }

        [Fact]
        public async Task GracePeriodWhoseSignatureDoesNotVerifyIsRefusedAndCleared()
        {
            // Signed with a key made here: no signature verifies against the shipped certificate.
            Settings.Default.GracePeriod = "29991231";
            Settings.Default.GracePeriodSignature = Convert.ToBase64String(RSA.Create().SignData(Encoding.ASCII.GetBytes("contoso|29991231"), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            await License.Verify("contoso", true);
            Assert.True(License.IsInvalid);
            Assert.Null(Settings.Default.GracePeriod);
            Assert.Null(Settings.Default.GracePeriodSignature);
        }

        [Fact]
        public void ExpiryNoticeShowsWithinThirtyDaysAndTheReminderMovesIt()
        {
            Settings.Default.Expires = Day(10);
            var expected = new Dictionary<ExpirationSetting, string> { [ExpirationSetting.Tomorrow] = Day(1), [ExpirationSetting.OneWeek] = Day(7), [ExpirationSetting.Disabled] = "29991231" };
            foreach (var choice in expected)
            {
                Settings.Default.ExpirationNotification = string.Empty;
                using (var dialogs = new Dialogs(DialogResult.OK, f => ((Office365ExpirationForm)f).SelectedSetting = choice.Key))
                {
                    Ui.Run(() => Expiration.Check());
                    Assert.Single(dialogs.Shown);
                }
                Assert.Equal(choice.Value, Settings.Default.ExpirationNotification);
            }
        }

        [Fact]
        public void ExpiryNoticeWaitsForTheReminderAndTheLastThirtyDays()
        {
            Settings.Default.Expires = Day(10);
            Settings.Default.ExpirationNotification = Day(1);
            using (var dialogs = new Dialogs(DialogResult.Cancel))
            {
                Ui.Run(() => Expiration.Check());
                Settings.Default.Expires = Day(40);
                Settings.Default.ExpirationNotification = string.Empty;
                Ui.Run(() => Expiration.Check());
                Assert.Empty(dialogs.Shown);
            }
        }

        [Fact]
        public void ExpirySettingsOfTheSettingsDialogShowTheSavedChoiceOnReopening()
        {
            // The settings dialog's button that opens the expiry settings, clicked twice.
            Settings.Default.ExpirationNotification = string.Empty;
            var shown = new List<ExpirationSetting?>();
            Action<Form> chooseDisabled = f => { shown.Add(((Office365ExpirationForm)f).SelectedSetting); ((Office365ExpirationForm)f).SelectedSetting = ExpirationSetting.Disabled; };
            using (new Dialogs(DialogResult.OK, chooseDisabled))
            {
                Ui.Run(() =>
                {
                    using (var settings = new frmSettings())
                    {
                        Button button = Ui.Find<Button>(settings, "cmdRefreshRefresTokenCommand");
                        MethodInfo click = typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                        click.Invoke(button, new object[] { EventArgs.Empty });
                        click.Invoke(button, new object[] { EventArgs.Empty });
                    }
                });
            }
            Assert.Equal(new ExpirationSetting?[] { ExpirationSetting.Enabled, ExpirationSetting.Disabled }, shown);
        }

        [Fact]
        public void UpdateNoticeShowsForANewerVersionAndTheChoiceMovesIt()
        {
            Settings.Default.Version = "1.0.0.0";
            Settings.Default.VersionLatest = "1.2.0.0";
            var expected = new Dictionary<UpdateSetting, (string Notification, string Skip)>
            {
                [UpdateSetting.OneMonth] = (Day(30), string.Empty),
                [UpdateSetting.DisabledThisUpdate] = ("20991231", "1.2.0.0"),
                [UpdateSetting.DisabledAnyUpdate] = ("20991231", "2.0.0.0"),
            };
            foreach (var choice in expected)
            {
                Settings.Default.UpdateNotification = string.Empty;
                Settings.Default.VersionSkip = string.Empty;
                using (var dialogs = new Dialogs(DialogResult.OK, f => ((FormUpdateSettingsPopup)f).SelectedUpdateSetting = choice.Key))
                {
                    Ui.Run(() => Update.Check());
                    Assert.Single(dialogs.Shown);
                }
                Assert.Equal(choice.Value, (Settings.Default.UpdateNotification, Settings.Default.VersionSkip));
            }
        }

        [Fact]
        public void UpdateNoticeStaysQuietForASkippedVersion()
        {
            Settings.Default.Version = "1.0.0.0";
            Settings.Default.VersionLatest = "1.2.0.0";
            Settings.Default.VersionSkip = "1.2.0.0";
            Settings.Default.UpdateNotification = string.Empty;
            using (var dialogs = new Dialogs(DialogResult.Cancel))
            {
                Ui.Run(() => Update.Check());
                Assert.Empty(dialogs.Shown);
            }
        }

        [Fact]
        public void UpdateChoiceMadeWithoutOpeningTheListIsKept()
        {
            Settings.Default.Version = "1.0.0.0";
            Settings.Default.VersionLatest = "1.2.0.0";
            Settings.Default.VersionSkip = string.Empty;
            Settings.Default.UpdateNotification = string.Empty;
            // The arrow keys move the selection without opening the list.
            using (new Dialogs(DialogResult.OK, f => Ui.Find<ComboBox>(f, "comboBoxUpdateSetting").SelectedIndex = 4))
                Ui.Run(() => Update.Check());
            Assert.Equal("2.0.0.0", Settings.Default.VersionSkip);
        }
    }
}
