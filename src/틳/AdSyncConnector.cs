using System;
using System.Globalization;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;

namespace 틳
{
    public class AdSyncConnector : Data.Data<AdSyncConnector>
    {
        public AdSyncConnector()
        {
            // Handle property changed event for this client type
            Pririza.DorneTra.Properties.Settings.Default.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == a.hz.튊틱())
                {
                    Release(false);
                }
            };
        }

        protected override Runspace CreateRunspace()
        {
            // Determine URI of WS runspace
            string syncServer = Pririza.DorneTra.Properties.Settings.Default.SyncServer;

            if (string.IsNullOrEmpty(syncServer))
            {
                return null;
            }

            Data.Data<AdSyncConnector>.AccessToken = a.hz.튊틐();
            Data.Data<AdSyncConnector>.ExpiresOn = DateTime.ParseExact(a.hz.튊튽(), a.hz.튊틛(), CultureInfo.InvariantCulture);

            var connectionInfo = new WSManConnectionInfo(new Uri(a.hz.튊튏() + syncServer + a.hz.튊튺()));

            return RunspaceFactory.CreateRunspace(connectionInfo);
        }

        public static async Task<bool> IsADSyncInstalled()
        {
            try
            {
                return await Run(new Command(a.hz.튒틧()), false) != null;
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(a.hz.튒튣() + ex.Message, false);
            }

            return false;
        }

        public static async Task<string> GetUnavailableReason()
        {
            try
            {
                var result = await Run(new Command(a.hz.튒틧()), false);

                // If sync server exists, return null
                return result != null ? null : a.hz.튒튈();
            }
            catch (RemoteException ex)
            {
                return ex.Message?.IndexOf(a.hz.튒틧()) >= 0 ? a.hz.튒틔() : a.hz.튒틞();
            }
            catch (Exception ex)
            {
                return ex.Message.Trim('.');
            }
        }

        public static async Task StartADSyncSyncCycle()
        {
            var command = new Command(a.hz.튒틱());

            command.Parameters.Add(a.hz.튒튛(), a.hz.튒틕());

            await Run(command, false);
        }

        public static async Task<string> GetADSyncConnectorRunStatus()
        {
            var result = await Run(new Command(a.hz.튒튱()), false);
            return result?.Count > 0 ? (string)result[0].Members[a.hz.튒틿()].Value : null;
        }
    }
}
