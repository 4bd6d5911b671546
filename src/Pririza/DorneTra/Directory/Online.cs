using System;
using System.Management.Automation;
using System.Threading.Tasks;
using Pririza.DorneTra.Office365;
using 틳;

namespace Pririza.DorneTra.Directory
{
    /// <summary>
    /// The cloud user of a directory user in Microsoft Graph.
    /// </summary>
    internal static class Online
    {
        internal static Task<PSObject> FindCloudUser(string userPrincipalName, byte[] immutableId)
        {
            return MsGraph.FindObjectAsync(userPrincipalName, immutableId);
        }

        internal static Task<PSObject> GetCloudUser(string identity)
        {
            return MsGraph.GetObjectAsync(string.IsNullOrEmpty(identity) ? null : "users/" + identity);
        }

        internal static Task<PSObject> NewMailbox(string userPrincipalName, string displayName, string immutableId, string region)
        {
            return ExchangeOnline.CreateMailboxAsync(displayName, userPrincipalName, region, immutableId);
        }
    }

    /// <summary>
    /// The Exchange Online recipients and mailboxes of the selected users.
    /// </summary>
    internal static class Recipients
    {
        internal static Task<PSObject> GetRecipient(string objectId)
        {
            return ExchangeOnline.GetRecipientByObjectIdAsync(objectId);
        }

        internal static Task<PSObject> GetMailboxByObjectId(string objectId)
        {
            return ExchangeOnline.GetMailboxByObjectIdAsync(objectId);
        }

        internal static Task<PSObject> GetMailbox(string identity)
        {
            return ExchangeOnline.GetMailboxAsync(identity);
        }

        internal static Task<PSObject> NewMailbox(string displayName, string immutableId, string userPrincipalName, string mailboxType)
        {
            return ExchangeOnline.CreateMailboxAsync(displayName, userPrincipalName, null, mailboxType);
        }
    }

    /// <summary>
    /// An Exchange Online object loaded from its cmdlet result.
    /// </summary>
    internal interface ExchangeObject
    {
        Task Load(PSObject data);
    }
}
