using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Pririza.DorneTra.Utils;
using 틳;
using Pririza.DorneTra.Properties;

namespace DorneTra.Core
{
    public class AadSyncMonitor : INotifyPropertyChanged
    {
        private static AadSyncMonitor instance = null;
        private static readonly object instanceLock = new object();
        public static AadSyncMonitor Default
        {
            get
            {
                lock (instanceLock) return instance ?? (instance = new AadSyncMonitor());
            }
        }

        public event EventHandler StatusChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        internal bool IsVerified { get; private set; }
        internal bool IsSyncRunning { get; private set; }
        private bool stopping = false;

        private Task syncTask;
        private static Task monitorTask;

        public bool Ready => !((IsVerified == false) || (IsSyncRunning == true));

        [Bindable(true)]
        public string Error { get; private set; } = null;

        [Bindable(true)]
        public bool Erroneous => !String.IsNullOrEmpty(Error);

        private AadSyncMonitor() => StartMonitoring();

        internal void StartMonitoring()
        {
            monitorTask?.Wait();

            monitorTask = Task.Run(MonitorAsync);
        }

        public async Task<bool> VerifyAADSync()
        {
            IsVerified = await Verify();
            RaiseStatusChanged();

            return IsVerified;
        }

        public void UpdateGui() => RaiseStatusChanged();

        public async Task<bool> Verify()
        {
            try
            {
                Error = null;

                var serverName = Settings.Default.SyncServer;
                if (String.IsNullOrEmpty(serverName))
                {
                    Error = "Connector server name not specified";
                    ResetVerified();

                    return false;
                }

                IPAddress serverIp;
                if (IPAddress.TryParse(serverName, out serverIp))
                {
                    Error = "Connector server name must be specified, not IP";
                    ResetVerified();

                    return false;
                }

                if (!IsLocalServer(serverName) && !CanConnect(serverName))
                {
                    Error = "Connector server name can not be resolved";
                    ResetVerified();

                    return false;
                }

                var error = await AdSyncConnector.GetUnavailableReason();
                if (error != null)
                {
                    Error = error + " for " + Settings.Default.SyncServer;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Error = "Can't verify connector settings";

                var win32 = (ex as Win32Exception) ?? ex.InnerException as Win32Exception;
                if (win32 != null)
                    switch (win32.ErrorCode)
                    {
                        case (int)SocketError.ConnectionRefused:
                        case (int)SocketError.TimedOut:
                            Error = "Connector server did not respond";
                            break;

                        case (int)SocketError.HostNotFound:
                            Error = "Connector server name could not be resolved";
                            break;
                    }

                return false;
            }
            finally
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Ready"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Error"));
            }
        }

        private void ResetVerified()
        {
            IsVerified = false;
            RaiseStatusChanged();
        }

        public void StartAADCSync()
        {
            if (!IsVerified || IsSyncRunning) return;

            Error = null;

            IsSyncRunning = true;
            RaiseStatusChanged();

            syncTask?.Wait();

            syncTask = Task.Run(RunSyncAsync);
        }

        public void FinalSync()
        {
            try
            {
                AdSyncConnector.StartADSyncSyncCycle().Wait();
            }
            catch (Exception ex)
            {
                ErrorReporter.LogMessage(ex.Message);
            }
        }

        // Starts the sync that a commit asked for once the server is ready: the final one when the sheet closes.
        internal bool StartAfterCommit(bool startSync, bool finalSync)
        {
            if (!startSync || !Ready) return false;

            if (finalSync)
                FinalSync();
            else
                StartAADCSync();
            return true;
        }

        async private Task<bool> IsConnectorRunning()
        {
            var runState = await AdSyncConnector.GetADSyncConnectorRunStatus();
            return runState == UiText.connectorRunning;
        }

        private void RaiseStatusChanged() => StatusChanged?.Invoke(null, EventArgs.Empty);

        private bool CanConnect(string serverName)
        {
            int serverPort = 5985;
            int connectionTimeoutMs = 2500;
            using var tcpClient = new TcpClient();  // here TcpClient(string, Int32) constructor is blocking!
            var speculativeConnectTask = tcpClient.ConnectAsync(serverName, serverPort).ContinueWith(t => t.IsFaulted ? null : tcpClient, TaskContinuationOptions.ExecuteSynchronously);
            var cancelOnTimeoutTask = Task.Delay(connectionTimeoutMs).ContinueWith<TcpClient>(_ => null, TaskContinuationOptions.ExecuteSynchronously);
            var connectWithTimeoutTask = Task.WhenAny(speculativeConnectTask, cancelOnTimeoutTask).Unwrap();

            connectWithTimeoutTask.Wait();
            return connectWithTimeoutTask.Result != null;
        }

        private bool IsLocalServer(string serverName)
        {
            if (serverName.ToLower() == "localhost" || serverName == Environment.MachineName || serverName == Environment.MachineName + "."+Environment.UserDomainName) { return true; }

            var localHostEntry = Dns.GetHostEntry(Dns.GetHostName());

            IPAddress serverAddress;
            if (IPAddress.TryParse(serverName, out serverAddress))  return localHostEntry.AddressList.Any(x => x.Equals(serverAddress));

            var syncServer = Dns.GetHostEntry(serverName);
            
            return localHostEntry.AddressList.Any(x =>
                syncServer.AddressList.Any(y => x.Equals( y)));
        }

        ~AadSyncMonitor()
        {
            stopping = true;
            monitorTask?.Wait(2000);

            syncTask?.Wait(2000);
        }

        private async Task MonitorAsync()
        {
            try
            {
                Error = null;
                await VerifyAADSync();

                if (IsVerified)
                {
                    IsSyncRunning = await IsConnectorRunning();
                   
                    if (IsSyncRunning)
                    {
                        RaiseStatusChanged();
                    }

                    while (!stopping && IsSyncRunning)
                    {
                        await Task.Delay(1000);

                        IsSyncRunning = await IsConnectorRunning();
                        if (!IsSyncRunning)
                            RaiseStatusChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                IsVerified = false;
                IsSyncRunning = false;
                Error = ex.Message;
                RaiseStatusChanged();
            }
        }

        private async Task RunSyncAsync()
        {
            try
            {
                while (!stopping && await IsConnectorRunning())
                {
                    await Task.Delay(1000);
                }

                await AdSyncConnector.StartADSyncSyncCycle();

                for (int i = 0; !stopping && i < 10; i++)
                {
                    await Task.Delay(1000);
                }

                while (!stopping && await IsConnectorRunning())
                {
                    await Task.Delay(1000);
                }

                IsSyncRunning = false;
                if (!stopping)
                {
                    RaiseStatusChanged();
                }
            }

            catch (Exception ex)
            {
                IsSyncRunning = false;
                RaiseStatusChanged();

                if (ex is OperationCanceledException) 
                {
                    ErrorReporter.LogMessage(ex.Message);
                }
                else
                {
                    ErrorReporter.Report(ex, true);
                }
            }
        }
    }
}
