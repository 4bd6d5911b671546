using System;
using System.IO;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorneTra.Core;
using DorneTra.Stubs.Cloud;
using Pririza.DorneTra.Properties;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // Azure AD Connect: the sync server's verification and the sync cycles, against the sync server's stand-in.
    public class SyncTests : IDisposable
    {
        private readonly string savedSyncServer = Settings.Default.SyncServer;
        private readonly string savedServerUrl = WSManConnectionInfo.ServerUrl;
        private readonly string seed = Path.GetTempFileName();
        private readonly CloudServer cloud;

        public SyncTests()
        {
            // The monitor checks the named server once when first used: make that check before a server is named.
            Settings.Default.SyncServer = "";
            _ = AadSyncMonitor.Default;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            cloud = new CloudServer(seed);
            cloud.Start();
            WSManConnectionInfo.ServerUrl = cloud.BaseUrl + "sync/";
            Settings.Default.SyncServer = "localhost";
        }

        public void Dispose()
        {
            // The monitor is left as the other tests find it: no sync server verified.
            Settings.Default.SyncServer = "";
            Task.Run(() => AadSyncMonitor.Default.VerifyAADSync()).Wait();
            cloud.Dispose();
            File.Delete(seed);
            Settings.Default.SyncServer = savedSyncServer;
            WSManConnectionInfo.ServerUrl = savedServerUrl;
        }

        private static async Task<bool> WaitFor(Func<Task<bool>> condition, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; await Task.Delay(200))
            {
                if (await condition())
                    return true;
            }
            return false;
        }

        [Fact]
        public async Task SyncServerIsVerified()
        {
            AadSyncMonitor monitor = AadSyncMonitor.Default;
            Assert.True(await monitor.VerifyAADSync(), monitor.Error);
            Assert.True(monitor.Ready);
            Assert.False(monitor.Erroneous);

            foreach (var (server, error) in new[] {
                ("", "Connector server name not specified"),
                ("192.0.2.10", "Connector server name must be specified, not IP"),
                ("nosuchhost.invalid", "Connector server name could not be resolved") })
            {
                Settings.Default.SyncServer = server;
                Assert.False(await monitor.VerifyAADSync());
                Assert.False(monitor.Ready);
                Assert.Equal(error, monitor.Error);
            }

            Settings.Default.SyncServer = "localhost";
            cloud.AdSyncInstalled = false;
            Assert.False(await monitor.VerifyAADSync());
            Assert.Equal("AD Sync is not installed for localhost", monitor.Error);
        }

        [Fact]
        public async Task DeltaSyncCycleIsFollowedToItsEnd()
        {
            cloud.SyncCycleDuration = TimeSpan.FromSeconds(12);
            AadSyncMonitor monitor = AadSyncMonitor.Default;
            Assert.True(await monitor.VerifyAADSync(), monitor.Error);
            int changes = 0;
            EventHandler onChange = (s, e) => changes++;
            monitor.StatusChanged += onChange;
            try
            {
                monitor.StartAADCSync();
                Assert.False(monitor.Ready);
                Assert.True(await WaitFor(async () => await 튲.GetADSyncConnectorRunStatus() == "Busy", 10));
                Assert.True(await WaitFor(() => Task.FromResult(monitor.Ready), 30));
                Assert.Null(await 튲.GetADSyncConnectorRunStatus());
                Assert.Equal(2, changes);
                Assert.False(monitor.Erroneous);
            }
            finally
            {
                monitor.StatusChanged -= onChange;
            }
        }

        [Fact]
        public async Task FinalSyncRunsBeforeTheLastSheetReleasesTheServer()
        {
            AadSyncMonitor.Default.FinalSync();
            Data.Data<튲>.Release(true);

            Assert.False(Data.Data<튲>.IsAuthenticated);
            Assert.Equal("Busy", await 튲.GetADSyncConnectorRunStatus());
        }

        [Fact]
        public void ConfirmPromptAnswerIsKeptWithDoNotAskAgain()
        {
            using (new Dialogs(DialogResult.Yes, form => ((CheckBox)form.Controls["optionCheckBox"]).Checked = true))
            {
                Ui.Run(() =>
                {
                    using (ConfirmPrompt prompt = new ConfirmPrompt())
                    {
                        Assert.Equal(DialogResult.Yes, prompt.ShowDialog());
                        Assert.True(prompt.IsOptionChecked());
                    }
                });
            }
        }
    }
}
