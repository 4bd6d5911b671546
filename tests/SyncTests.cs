using System;
using System.DirectoryServices;
using System.IO;
using System.Management.Automation.Runspaces;
using System.Threading;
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
                Assert.True(await WaitFor(async () => await AdSyncConnector.GetADSyncConnectorRunStatus() == "Busy", 10));
                Assert.True(await WaitFor(() => Task.FromResult(monitor.Ready), 30));
                Assert.Null(await AdSyncConnector.GetADSyncConnectorRunStatus());
                Assert.Equal(2, changes);
                Assert.False(monitor.Erroneous);
            }
            finally
            {
                monitor.StatusChanged -= onChange;
            }
        }

        [Fact]
        public async Task AFailedSyncCycleLeavesTheServerReadyForTheNext()
        {
            AadSyncMonitor monitor = AadSyncMonitor.Default;
            Assert.True(await monitor.VerifyAADSync(), monitor.Error);
            cloud.AdSyncInstalled = false;
            monitor.StartAADCSync();
            Assert.True(await WaitFor(() => Task.FromResult(monitor.Ready), 10));
        }

        [Fact]
        public async Task ARunningSyncFoundByTheMonitorIsFollowedToItsEnd()
        {
            AadSyncMonitor monitor = AadSyncMonitor.Default;
            await AdSyncConnector.StartADSyncSyncCycle();
            int changes = 0;
            EventHandler onChange = (s, e) => changes++;
            monitor.StatusChanged += onChange;
            try
            {
                monitor.StartMonitoring();
                // Verified, running, finished.
                Assert.True(await WaitFor(() => Task.FromResult(changes == 3), 15));
                Assert.True(monitor.Ready);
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
            Data.Data<AdSyncConnector>.Release(true);

            Assert.False(Data.Data<AdSyncConnector>.IsAuthenticated);
            Assert.Equal("Busy", await AdSyncConnector.GetADSyncConnectorRunStatus());
        }

        [Fact]
        public void ChangedUsersAreAskedAboutOnceWhenTheAnswerIsKept()
        {
            string directory = Path.GetTempFileName();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.json"), directory, true);
            DirectoryStore.FilePath = directory;
            DirectoryStore.CurrentAccount = "admin";
            using (new SavedSettings("CloudVersion", "GraphEndpoint", "ExchangeEndpoint", "AutoUpdateProxyAddresses"))
            {
                Settings.Default.CloudVersion = "standard";
                Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
                Settings.Default.ExchangeEndpoint = cloud.BaseUrl + "exo/";
                Settings.Default.AutoUpdateProxyAddresses = "Ask";
                Task.Run(async () => { await TokenProvider.Default.GetGraphToken(true); await TokenProvider.Default.GetExoToken(true); }).Wait();
                ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                var users = new UserCollection(new 틳.DsObjectNames(DsObjectNames.Of("Alex Wilber")));
                Assert.True(SpinWait.SpinUntil(() => users[0].Licenses.IsLoaded && users[0].Mailbox.IsLoaded, 20000));

                // A new kind of mailbox asks whether to update the e-mail addresses; the kept answer is not asked again.
                using (var dialogs = new Dialogs(DialogResult.Yes, form => ((CheckBox)form.Controls["optionCheckBox"]).Checked = true))
                {
                    Ui.Run(() => users.CreateMailboxes("Shared"));
                    Assert.Equal("Always", Settings.Default.AutoUpdateProxyAddresses);
                    Ui.Run(() => users.CreateMailboxes("Shared"));
                    users.Release();
                    Assert.Equal(new[] { "Update e-mail addresses of changed users" }, dialogs.Shown);
                }
            }
            File.Delete(directory);
        }
    }
}
