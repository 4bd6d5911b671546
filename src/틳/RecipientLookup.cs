using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Threading.Tasks;
using DorneTra.Mailbox;
using Pririza.DorneTra.Office365;

namespace 틳
{
    // The recipient items of a list of names, such as the Send As trustees of a recipient.
    internal static class RecipientLookup
    {
        // Each name as the recipient Exchange Online knows by it, or as a bare name when it knows none.
        internal static async Task<RecipientItem[]> ResolveAsync(string[] names)
        {
            List<RecipientItem> items = new List<RecipientItem>();
            foreach (string name in names ?? new string[0])
            {
                PSObject recipient = await ExchangeOnline.GetMailboxAsync(name);
                items.Add(recipient != null ? new RecipientItem(recipient) : new RecipientItem(name));
            }
            return items.ToArray();
        }

        internal static RecipientItem[] ToUnresolvedItems(string[] names)
        {
            return (names ?? new string[0]).Select(name => new RecipientItem(name)).ToArray();
        }
    }

    // A synchronized group in Microsoft Graph, found by its security identifier.
    internal static class SynchronizedGroupLookup
    {
        internal static async Task<PSObject> FindBySidAsync(string sid)
        {
            if (string.IsNullOrEmpty(sid))
                return null;

            var groups = await MsGraph.InvokeRequestAsync("v1.0/groups?$filter=onPremisesSecurityIdentifier eq '" + sid + "'");
            return groups?.Count == 1 ? groups[0] : null;
        }
    }
}
