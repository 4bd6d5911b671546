// Stand-in for the remote runspaces of System.Management.Automation (Windows PowerShell 5.1 and its WinRM
// remoting are not available under Mono): a runspace on a WSMan connection runs each command on the server by
// an HTTP POST of the command's name and parameters; the server answers with the output objects as CLIXML, or
// with the message of the error the command ended with. The appSettings key SyncServerUrl (or the static
// WSManConnectionInfo.ServerUrl) names the server's address that stands in for the WinRM endpoint.
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;

namespace System.Management.Automation.Runspaces
{
    public abstract class RunspaceConnectionInfo
    {
    }

    public sealed class WSManConnectionInfo : RunspaceConnectionInfo
    {
        public WSManConnectionInfo(Uri uri)
        {
            ConnectionUri = uri;
        }

        public Uri ConnectionUri { get; }

        public static string ServerUrl { get; set; } = ConfigurationManager.AppSettings["SyncServerUrl"];

        internal string Endpoint => string.IsNullOrEmpty(ServerUrl) ? ConnectionUri.ToString().TrimEnd('/') + "/" : ServerUrl.TrimEnd('/') + "/";
    }

    public enum RunspaceState
    {
        BeforeOpen, Opened, Closed
    }

    public sealed class RunspaceStateInfo
    {
        internal RunspaceStateInfo(RunspaceState state)
        {
            State = state;
        }

        public RunspaceState State { get; }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(RunspaceConnectionInfo connectionInfo)
        {
            return new Runspace((WSManConnectionInfo)connectionInfo);
        }
    }

    public class Runspace : IDisposable
    {
        internal Runspace(WSManConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
        }

        public RunspaceConnectionInfo ConnectionInfo { get; }

        public RunspaceStateInfo RunspaceStateInfo { get; private set; } = new RunspaceStateInfo(RunspaceState.BeforeOpen);

        public void Open()
        {
            if (RunspaceStateInfo.State != RunspaceState.BeforeOpen)
                throw new InvalidOperationException("The runspace cannot be opened in its state " + RunspaceStateInfo.State + ".");
            RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.Opened);
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline(this);
        }

        public void Dispose()
        {
            RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.Closed);
        }

        // Runs one command on the server and returns its output objects.
        internal Collection<PSObject> Invoke(Command command)
        {
            if (RunspaceStateInfo.State != RunspaceState.Opened)
                throw new InvalidOperationException("The runspace is not open.");

            string body = string.Join("&", command.Parameters.Select(p => Uri.EscapeDataString(p.Name) + "=" + Uri.EscapeDataString(Convert.ToString(p.Value))));
            var request = (HttpWebRequest)WebRequest.Create(((WSManConnectionInfo)ConnectionInfo).Endpoint + Uri.EscapeDataString(command.CommandText));
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            using (var writer = new StreamWriter(request.GetRequestStream()))
                writer.Write(body);

            try
            {
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var output = new Collection<PSObject>();
                    object result = PSSerializer.Deserialize(reader.ReadToEnd());
                    foreach (object item in result is object[] items ? items : result == null ? new object[0] : new[] { result })
                        output.Add(item as PSObject ?? new PSObject(item));
                    return output;
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.InternalServerError)
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                    throw new RemoteException(reader.ReadToEnd());
            }
        }
    }

    public class Pipeline : IDisposable
    {
        private readonly Runspace runspace;

        internal Pipeline(Runspace runspace)
        {
            this.runspace = runspace;
        }

        public CommandCollection Commands { get; } = new CommandCollection();

        public Collection<PSObject> Invoke()
        {
            return runspace.Invoke(Commands.Single());
        }

        public void Dispose()
        {
        }
    }

    public sealed class CommandCollection : Collection<Command>
    {
    }
}

namespace System.Management.Automation
{
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }

    public class RemoteException : RuntimeException
    {
        public RemoteException(string message) : base(message) { }
    }
}
