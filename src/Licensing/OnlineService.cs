using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pririza.DorneTra.Office365;

namespace Licensing
{
    internal static class OnlineService
    {
        internal static async Task<Collection<PSObject>> GetSubscribedSkus()
        {
            return await MsGraph.InvokeRequestAsync("v1.0/subscribedSkus");
        }

        internal static async Task SetUsageLocation(string userId, string usageLocation)
        {
            string json = JsonConvert.SerializeObject(new Dictionary<string, object> { { "usageLocation", usageLocation } });
            await MsGraph.InvokeRequestAsync("v1.0/users/" + userId, json, HttpMethod.PATCH);
        }

        internal static async Task AssignLicenses(string userId, object[] licenses, string[] removedSkus)
        {
            await MsGraph.AssignLicensesAsync("users/" + userId, licenses, removedSkus);
        }
    }
}
