// Stand-in for the Azure AD Connect server's remote PowerShell (WinRM on port 5985 of the sync server): the
// remote-runspace stand-in of System.Management.Automation posts each command to sync/<cmdlet name> with its
// parameters form-encoded; the answer is the output as CLIXML, or HTTP 500 with the error's message. The
// connector names come from the tenant's domains; a started sync cycle runs for a few seconds, then ends.
// WinRM authenticates with the Windows account, not a bearer token, so this area takes requests without one.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DorneTra.Stubs.Cloud
{
    public partial class CloudServer
    {
        // How long a started sync cycle runs.
        public TimeSpan SyncCycleDuration { get; set; } = TimeSpan.FromSeconds(3);

        // Whether the server has Azure AD Connect (its ADSync cmdlets) installed.
        public bool AdSyncInstalled { get; set; } = true;

        private DateTime syncCycleEnd = DateTime.MinValue;
        private string syncPolicyType = "Delta";

        private bool SyncCycleInProgress => DateTime.UtcNow < syncCycleEnd;

        partial void RegisterSync()
        {
            AddRoute("sync", HandleSync, anonymous: true);
        }

        private void HandleSync(HttpListenerContext context, string path, string user)
        {
            NameValueCollection parameters = ParseQuery(ReadBody(context));
            var output = new List<Dictionary<string, object>>();

            switch (AdSyncInstalled ? path.ToLowerInvariant() : null)
            {
                case "get-adsyncscheduler":
                    output.Add(new Dictionary<string, object>
                    {
                        ["SyncCycleEnabled"] = true,
                        ["SyncCycleInProgress"] = SyncCycleInProgress,
                        ["NextSyncCyclePolicyType"] = syncPolicyType,
                        ["StagingModeEnabled"] = false,
                        ["SchedulerSuspended"] = false,
                    });
                    break;

                case "start-adsyncsynccycle":
                    string policyType = parameters["PolicyType"] ?? "Delta";
                    if (!policyType.Equals("Delta", StringComparison.OrdinalIgnoreCase) && !policyType.Equals("Initial", StringComparison.OrdinalIgnoreCase))
                    {
                        WriteSyncError(context, "Cannot validate argument on parameter 'PolicyType'. The argument \"" + policyType + "\" does not belong to the set \"Delta,Initial\".");
                        return;
                    }
                    if (SyncCycleInProgress)
                    {
                        WriteSyncError(context, "System.InvalidOperationException: Sync is already running. Cannot start a new sync cycle while one is in progress.");
                        return;
                    }
                    syncPolicyType = policyType;
                    syncCycleEnd = DateTime.UtcNow + SyncCycleDuration;
                    output.Add(new Dictionary<string, object> { ["Result"] = "Success" });
                    break;

                case "get-adsyncconnectorrunstatus":
                    if (SyncCycleInProgress)
                    {
                        foreach (string connector in SyncConnectorNames())
                            output.Add(new Dictionary<string, object> { ["ConnectorName"] = connector, ["RunState"] = "Busy" });
                    }
                    break;

                default:
                    WriteSyncError(context, "The term '" + path + "' is not recognized as the name of a cmdlet, function, script file, or operable program. Check the spelling of the name, or if a path was included, verify that the path is correct and try again.");
                    return;
            }

            WriteBytes(context, 200, Encoding.UTF8.GetBytes(ToCliXml(output)), "application/xml; charset=utf-8");
        }

        // The Active Directory connector (named after the default domain) and the Azure AD connector.
        private IEnumerable<string> SyncConnectorNames()
        {
            JObject[] domains = ((JArray)Tenant["domains"]).OfType<JObject>().ToArray();
            yield return (string)domains.First(d => (bool)d["isDefault"])["id"];
            yield return (string)domains.First(d => (bool)d["isInitial"])["id"] + " - AAD";
        }

        private static void WriteSyncError(HttpListenerContext context, string message)
        {
            WriteBytes(context, 500, Encoding.UTF8.GetBytes(message), "text/plain; charset=utf-8");
        }

        private static string ToCliXml(IEnumerable<Dictionary<string, object>> objects)
        {
            var xml = new StringBuilder("<Objs Version=\"1.1.0.1\" xmlns=\"http://schemas.microsoft.com/powershell/2004/04\">");
            int refId = 0;
            foreach (Dictionary<string, object> properties in objects)
            {
                xml.Append("<Obj RefId=\"" + refId++ + "\"><MS>");
                foreach (KeyValuePair<string, object> property in properties)
                {
                    string tag = property.Value is bool ? "B" : "S";
                    string value = property.Value is bool b ? (b ? "true" : "false") : SecurityElement.Escape(Convert.ToString(property.Value));
                    xml.Append("<" + tag + " N=\"" + SecurityElement.Escape(property.Key) + "\">" + value + "</" + tag + ">");
                }
                xml.Append("</MS></Obj>");
            }
            return xml.Append("</Objs>").ToString();
        }
    }
}
