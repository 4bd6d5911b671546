using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using Pririza.DorneTra.Properties;
using Newtonsoft.Json.Linq;

namespace 틳
{
    public partial class ExchangeOnline : ExchangeOnlineService<ExchangeOnline>
    {
        internal override async Task<bool> RefreshTokenAsync()
        {
            if (string.IsNullOrEmpty(Settings.Default.TokenCacheExo))
            {
                ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
                return false;
            }
            var res = await TokenProvider.Default.GetExoToken(false);
            if (res.ErrorMessage != null)
            {
                ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
                return false;
            }

            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(res.AccessToken);

            ExchangeOnlineService<ExchangeOnline>.SetExpiresOn(res.ExpiresOn);
            if (ExchangeOnlineService<ExchangeOnline>.GetTenant() == null)
            {
                ExchangeOnlineService<ExchangeOnline>.SetTenant(res.TenantId);
            }

            base.SetEndpoint(Settings.Default.CloudVersion?.ToLower() == a.hz.틝튑() ? $"{a.hz.튟튕()}{ExchangeOnlineService<ExchangeOnline>.GetTenant()}{a.hz.튟튞()}" : $"{a.hz.튟틶()}{ExchangeOnlineService<ExchangeOnline>.GetTenant()}{a.hz.튟튞()}");
            return true;
        }

        private static Collection<PSObject> ParseOutput(string reply)
        {
            if (reply == null)
            {
                return new Collection<PSObject>();
            }

            var results = JObject.Parse(reply);

            try
            {
                var serialized = (string)results[a.hz.틝튜()][0][a.hz.틝튬()][a.hz.튟()];
                var deserialize = typeof(PSSerializer).GetMethod(a.hz.틝틄(), new[] { typeof(string) });
                var output = deserialize.Invoke(null, new object[] { serialized }) as PSObject;

                var result = ((ArrayList)output.ImmediateBaseObject).Cast<PSObject>().ToArray();

                return new Collection<PSObject>(result);
            }
            catch (Exception ex)
            {
                global::틳.ErrorReporter.Report(a.hz.틝튍() + ex.Message, false);
                return new Collection<PSObject>();
            }
        }

        internal static async Task<PSObject> GetRecipientByObjectIdAsync(string objectId)
        {
            if (!string.IsNullOrEmpty(objectId) && objectId != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟틨());
                command.Parameters.Add(a.hz.튟튵(), a.hz.튟튪() + objectId + a.hz.튟튭());
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetMailboxByObjectIdAsync(string objectId)
        {
            if (!string.IsNullOrEmpty(objectId) && objectId != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟튾());
                command.Parameters.Add(a.hz.튟튵(), a.hz.튟튪() + objectId + a.hz.튟튭());
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetMailboxAsync(string identity)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟튾());
                command.Parameters.Add(a.hz.튟튺(), identity);
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetCalendarProcessingAsync(string identity)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟튏());
                command.Parameters.Add(a.hz.튟튺(), identity);
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetAutoReplyConfigurationAsync(string identity)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟튑());
                command.Parameters.Add(a.hz.튟튺(), identity);
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetPlaceAsync(string identity)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟틸());
                command.Parameters.Add(a.hz.튟튺(), identity);
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetMailboxStatisticsAsync(string identity, bool archive = false)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟팇());
                command.Parameters.Add(a.hz.튟튺(), identity);
                if (archive)
                {
                    command.Parameters.Add(a.hz.튟튢(), true);
                }
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetDistributionGroupByObjectIdAsync(string objectId)
        {
            if (!string.IsNullOrEmpty(objectId))
            {
                var command = new Command(a.hz.튟튋());
                command.Parameters.Add(a.hz.튟튵(), a.hz.튟튪() + objectId + a.hz.튟튭());
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetMailContactAsync(string address)
        {
            if (address != null)
            {
                var command = new Command(a.hz.튟틜());
                command.Parameters.Add(a.hz.튟튵(), a.hz.튟틂() + address + a.hz.튟튭());
                command.Parameters.Add(a.hz.틯틲(), a.hz.튟틁());
                var results = await InvokeCommandAsync(command);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<Collection<PSObject>> GetRecipientPermissionsAsync(string identity)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟튫());
                command.Parameters.Add(a.hz.튟튺(), identity);

                return await InvokeCommandAsync(command);
            }

            return null;
        }

        internal static async Task<Collection<PSObject>> GetMailboxPermissionsAsync(string identity)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟팅());
                command.Parameters.Add(a.hz.튟튺(), identity);

                return await InvokeCommandAsync(command);
            }

            return null;
        }

        internal static async Task<Collection<PSObject>> GetCalendarFolderStatisticsAsync(string identity)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟틗());
                command.Parameters.Add(a.hz.튟튺(), identity);
                command.Parameters.Add(a.hz.튟틅(), a.hz.튟팃());

                return await InvokeCommandAsync(command);
            }

            return null;
        }

        internal static async Task<Collection<PSObject>> GetMailboxFolderPermissionsAsync(string identity)
        {
            if (!string.IsNullOrEmpty(identity))
            {
                var command = new Command(a.hz.튟틻());
                command.Parameters.Add(a.hz.튟튺(), identity);

                return await InvokeCommandAsync(command);
            }

            return null;
        }

        internal static async Task SetMailboxAsync(string identity, Action<CommandParameterCollection> addParameters)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟튚());
                command.Parameters.Add(a.hz.튟튺(), identity);
                addParameters(command.Parameters);

                await InvokeCommandAsync(command);
            }
        }

        internal static async Task SetCalendarProcessingAsync(string identity, Action<CommandParameterCollection> addParameters)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟틈());
                command.Parameters.Add(a.hz.튟튺(), identity);
                addParameters(command.Parameters);

                await InvokeCommandAsync(command);
            }
        }

        internal static async Task SetPlaceAsync(string identity, Action<CommandParameterCollection> addParameters)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟틇());
                command.Parameters.Add(a.hz.튟튺(), identity);
                addParameters(command.Parameters);

                await InvokeCommandAsync(command);
            }
        }

        internal static async Task SetAutoReplyConfigurationAsync(string emailAddress, string autoReplyState, DateTime startTime, DateTime endTime, string internalMessage, string externalMessage, string externalAudience)
        {
            if (!string.IsNullOrEmpty(emailAddress) && emailAddress != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟튎());
                command.Parameters.Add(a.hz.튟튺(), emailAddress);
                command.Parameters.Add(a.hz.튊틫(), autoReplyState);
                command.Parameters.Add(a.hz.튊튿(), startTime.ToString(a.hz.튟튦()));
                command.Parameters.Add(a.hz.튊틑(), endTime.ToString(a.hz.튟튦()));
                command.Parameters.Add(a.hz.튊튠(), internalMessage);
                command.Parameters.Add(a.hz.튊틭(), externalMessage);
                command.Parameters.Add(a.hz.튊튥(), externalAudience);

                await InvokeCommandAsync(command);
            }
        }

        internal static async Task SetUserPhotoAsync(string identity, byte[] data)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString())
            {
                var command = new Command(a.hz.튟티());
                command.Parameters.Add(a.hz.튟튺(), identity);
                command.Parameters.Add(a.hz.튟틫(), data);

                await InvokeCommandAsync(command);
            }
        }

        internal static async Task<PSObject> CreateMailboxAsync(string displayName, string emailAddress, string mailboxRegion, string switchParameter)
        {
            var command = new Command(a.hz.튟튯());
            command.Parameters.Add(a.hz.틎틊(), displayName);
            command.Parameters.Add(a.hz.틯틉(), emailAddress.Split('@')[0].ToLower());
            command.Parameters.Add(a.hz.튟튘(), mailboxRegion);
            command.Parameters.Add(a.hz.트튐(), emailAddress);
            command.Parameters.Add(switchParameter);

            return (await InvokeCommandAsync(command))[0];
        }

        internal static async Task AddSendAsPermissionAsync(string identity, string trustee)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString() && !string.IsNullOrEmpty(trustee) && trustee.ToUpper() != a.hz.튟틐())
            {
                await InvokeSendAsPermissionCommandAsync(a.hz.튟틛(), identity, trustee);
            }
        }

        internal static async Task RemoveSendAsPermissionAsync(string identity, string trustee)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString() && !string.IsNullOrEmpty(trustee) && trustee.ToUpper() != a.hz.튟틐())
            {
                await InvokeSendAsPermissionCommandAsync(a.hz.튟틾(), identity, trustee);
            }
        }

        internal static async Task AddFullAccessPermissionAsync(string identity, string user, bool enabled)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString() && !string.IsNullOrEmpty(user) && user.ToUpper() != a.hz.튟틐())
            {
                await InvokeFullAccessPermissionCommandAsync(a.hz.튟튽(), identity, user, enabled);
            }
        }

        internal static async Task RemoveFullAccessPermissionAsync(string identity, string user)
        {
            if (!string.IsNullOrEmpty(identity) && identity != Guid.Empty.ToString() && !string.IsNullOrEmpty(user) && user.ToUpper() != a.hz.튟틐())
            {
                await InvokeFullAccessPermissionCommandAsync(a.hz.튟틴(), identity, user, null);
            }
        }

        private static async Task InvokeSendAsPermissionCommandAsync(string commandName, string identity, string trustee)
        {
            var command = new Command(commandName);
            command.Parameters.Add(a.hz.튟튺(), identity);
            command.Parameters.Add(a.hz.튟팂(), a.hz.튟틡());
            command.Parameters.Add(a.hz.튟튻(), trustee);
            command.Parameters.Add(a.hz.튟틊(), false);

            await InvokeCommandAsync(command);
        }

        private static async Task InvokeFullAccessPermissionCommandAsync(string commandName, string identity, string user, bool? enabled = default)
        {
            var command = new Command(commandName);
            command.Parameters.Add(a.hz.튟튺(), identity);
            command.Parameters.Add(a.hz.트틓(), user);
            command.Parameters.Add(a.hz.튟팂(), a.hz.튟튨());
            command.Parameters.Add(a.hz.튟틥(), a.hz.튊틘());
            command.Parameters.Add(a.hz.튟틊(), false);
            if (enabled.HasValue)
            {
                command.Parameters.Add(a.hz.튟틢(), enabled);
            }

            await InvokeCommandAsync(command);
        }

        internal static async Task InvokeFolderPermissionCommandAsync(string commandName, string identity, string user, string accessRights = null, string sharingPermissionFlags = null)
        {
            if (!string.IsNullOrEmpty(identity))
            {
                var command = new Command(commandName);
                command.Parameters.Add(a.hz.튟튺(), identity);
                command.Parameters.Add(a.hz.트틓(), user);
                if (accessRights != null)
                {
                    command.Parameters.Add(a.hz.튟팂(), accessRights);
                    if (accessRights.ToLower() == a.hz.튊틽() && sharingPermissionFlags != null)
                    {
                        command.Parameters.Add(a.hz.튟틘(), sharingPermissionFlags);
                    }
                }
                command.Parameters.Add(a.hz.튟틊(), false);

                await InvokeCommandAsync(command);
            }
        }

        internal static async Task<Collection<PSObject>> FindRecipientsAsync(string filter, string[] recipientTypeDetails, string resultSize = "unlimited")
        {
            var command = new Command(a.hz.튟틜());
            command.Parameters.Add(a.hz.튟튵(), filter);
            command.Parameters.Add(a.hz.틎틟(), recipientTypeDetails);
            command.Parameters.Add(a.hz.튟틌(), resultSize);
            return await InvokeCommandAsync(command);
        }

    }
}
