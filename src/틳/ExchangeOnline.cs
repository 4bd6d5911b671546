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
                ExchangeOnlineService<ExchangeOnline>.SetAccessToken((string)null);
                return false;
            }
            var res = await TokenProvider.Default.GetExoToken(false);
            if (res.ErrorMessage != null)
            {
                ExchangeOnlineService<ExchangeOnline>.SetAccessToken((string)null);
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

        private static Collection<PSObject> ParseOutput(string rso)
        {
            if (rso == null)
            {
                return new Collection<PSObject>();
            }

            var results = JObject.Parse(rso);

            try
            {
                var serialized = (string)results[a.hz.틝튜()][0][a.hz.틝튬()][a.hz.튟()];
                var deserialize = typeof(PSSerializer).GetMethod(a.hz.틝틄(), new[] { typeof(string) });
                var br = deserialize.Invoke(null, new object[] { serialized }) as PSObject;

                var result = ((ArrayList)br.ImmediateBaseObject).Cast<PSObject>().ToArray();

                return new Collection<PSObject>(result);
            }
            catch (Exception ex)
            {
                global::틳.ErrorReporter.Report(a.hz.틝튍() + ex.Message, false);
                return new Collection<PSObject>();
            }
        }

        internal static async Task<PSObject> GetRecipientByObjectIdAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟틨());
                lsc.Parameters.Add(a.hz.튟튵(), a.hz.튟튪() + tdi + a.hz.튟튭());
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetMailboxByObjectIdAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟튾());
                lsc.Parameters.Add(a.hz.튟튵(), a.hz.튟튪() + tdi + a.hz.튟튭());
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetMailboxAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟튾());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetCalendarProcessingAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟튏());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetAutoReplyConfigurationAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟튑());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetPlaceAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟틸());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetMailboxStatisticsAsync(string tdi, bool includeExtra = false)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟팇());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                if (includeExtra)
                {
                    lsc.Parameters.Add(a.hz.튟튢(), true);
                }
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetDistributionGroupByObjectIdAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi))
            {
                var lsc = new Command(a.hz.튟튋());
                lsc.Parameters.Add(a.hz.튟튵(), a.hz.튟튪() + tdi + a.hz.튟튭());
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<PSObject> GetMailContactAsync(string tdi)
        {
            if (tdi != null)
            {
                var lsc = new Command(a.hz.튟틜());
                lsc.Parameters.Add(a.hz.튟튵(), a.hz.튟틂() + tdi + a.hz.튟튭());
                lsc.Parameters.Add(a.hz.틯틲(), a.hz.튟틁());
                var results = await InvokeCommandAsync(lsc);

                return results is { Count: 1 } ? results[0] : null;
            }

            return null;
        }

        internal static async Task<Collection<PSObject>> GetRecipientPermissionsAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟튫());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);

                return await InvokeCommandAsync(lsc);
            }

            return null;
        }

        internal static async Task<Collection<PSObject>> GetMailboxPermissionsAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟팅());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);

                return await InvokeCommandAsync(lsc);
            }

            return null;
        }

        internal static async Task<Collection<PSObject>> GetCalendarFolderStatisticsAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟틗());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                lsc.Parameters.Add(a.hz.튟틅(), a.hz.튟팃());

                return await InvokeCommandAsync(lsc);
            }

            return null;
        }

        internal static async Task<Collection<PSObject>> GetMailboxFolderPermissionsAsync(string tdi)
        {
            if (!string.IsNullOrEmpty(tdi))
            {
                var lsc = new Command(a.hz.튟틻());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);

                return await InvokeCommandAsync(lsc);
            }

            return null;
        }

        internal static async Task SetMailboxAsync(string tdi, Action<CommandParameterCollection> ap)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟튚());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                ap(lsc.Parameters);

                await InvokeCommandAsync(lsc);
            }
        }

        internal static async Task SetCalendarProcessingAsync(string tdi, Action<CommandParameterCollection> ap)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟틈());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                ap(lsc.Parameters);

                await InvokeCommandAsync(lsc);
            }
        }

        internal static async Task SetPlaceAsync(string tdi, Action<CommandParameterCollection> ap)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟틇());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                ap(lsc.Parameters);

                await InvokeCommandAsync(lsc);
            }
        }

        internal static async Task SetAutoReplyConfigurationAsync(string emailAddress, string db, DateTime isd, DateTime ied, string raw, string rpn, string cip)
        {
            if (!string.IsNullOrEmpty(emailAddress) && emailAddress != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟튎());
                lsc.Parameters.Add(a.hz.튟튺(), emailAddress);
                lsc.Parameters.Add(a.hz.튊틫(), db);
                lsc.Parameters.Add(a.hz.튊튿(), isd.ToString(a.hz.튟튦()));
                lsc.Parameters.Add(a.hz.튊틑(), ied.ToString(a.hz.튟튦()));
                lsc.Parameters.Add(a.hz.튊튠(), raw);
                lsc.Parameters.Add(a.hz.튊틭(), rpn);
                lsc.Parameters.Add(a.hz.튊튥(), cip);

                await InvokeCommandAsync(lsc);
            }
        }

        internal static async Task SetUserPhotoAsync(string tdi, byte[] data)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString())
            {
                var lsc = new Command(a.hz.튟티());
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                lsc.Parameters.Add(a.hz.튟틫(), data);

                await InvokeCommandAsync(lsc);
            }
        }

        internal static async Task<PSObject> CreateMailboxAsync(string displayName, string emailAddress, string geography, string switchParameter)
        {
            var lsc = new Command(a.hz.튟튯());
            lsc.Parameters.Add(a.hz.틎틊(), displayName);
            lsc.Parameters.Add(a.hz.틯틉(), emailAddress.Split('@')[0].ToLower());
            lsc.Parameters.Add(a.hz.튟튘(), geography);
            lsc.Parameters.Add(a.hz.트튐(), emailAddress);
            lsc.Parameters.Add(switchParameter);

            return (await InvokeCommandAsync(lsc))[0];
        }

        internal static async Task AddSendAsPermissionAsync(string tdi, string value)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString() && !string.IsNullOrEmpty(value) && value.ToUpper() != a.hz.튟틐())
            {
                await InvokeSendAsPermissionCommandAsync(a.hz.튟틛(), tdi, value);
            }
        }

        internal static async Task RemoveSendAsPermissionAsync(string tdi, string value)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString() && !string.IsNullOrEmpty(value) && value.ToUpper() != a.hz.튟틐())
            {
                await InvokeSendAsPermissionCommandAsync(a.hz.튟틾(), tdi, value);
            }
        }

        internal static async Task AddFullAccessPermissionAsync(string tdi, string value, bool enabled)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString() && !string.IsNullOrEmpty(value) && value.ToUpper() != a.hz.튟틐())
            {
                await InvokeFullAccessPermissionCommandAsync(a.hz.튟튽(), tdi, value, (bool?)enabled);
            }
        }

        internal static async Task RemoveFullAccessPermissionAsync(string tdi, string value)
        {
            if (!string.IsNullOrEmpty(tdi) && tdi != Guid.Empty.ToString() && !string.IsNullOrEmpty(value) && value.ToUpper() != a.hz.튟틐())
            {
                await InvokeFullAccessPermissionCommandAsync(a.hz.튟틴(), tdi, value, (bool?)null);
            }
        }

        private static async Task InvokeSendAsPermissionCommandAsync(string commandName, string tdi, string value)
        {
            var lsc = new Command(commandName);
            lsc.Parameters.Add(a.hz.튟튺(), tdi);
            lsc.Parameters.Add(a.hz.튟팂(), a.hz.튟틡());
            lsc.Parameters.Add(a.hz.튟튻(), value);
            lsc.Parameters.Add(a.hz.튟틊(), false);

            await InvokeCommandAsync(lsc);
        }

        private static async Task InvokeFullAccessPermissionCommandAsync(string commandName, string tdi, string value, bool? enabled = default)
        {
            var lsc = new Command(commandName);
            lsc.Parameters.Add(a.hz.튟튺(), tdi);
            lsc.Parameters.Add(a.hz.트틓(), value);
            lsc.Parameters.Add(a.hz.튟팂(), a.hz.튟튨());
            lsc.Parameters.Add(a.hz.튟틥(), a.hz.튊틘());
            lsc.Parameters.Add(a.hz.튟틊(), false);
            if (enabled.HasValue)
            {
                lsc.Parameters.Add(a.hz.튟틢(), enabled);
            }

            await InvokeCommandAsync(lsc);
        }

        internal static async Task InvokeFolderPermissionCommandAsync(string commandName, string tdi, string value, string accessRights = null, string extra = null)
        {
            if (!string.IsNullOrEmpty(tdi))
            {
                var lsc = new Command(commandName);
                lsc.Parameters.Add(a.hz.튟튺(), tdi);
                lsc.Parameters.Add(a.hz.트틓(), value);
                if (accessRights != null)
                {
                    lsc.Parameters.Add(a.hz.튟팂(), accessRights);
                    if (accessRights.ToLower() == a.hz.튊틽() && extra != null)
                    {
                        lsc.Parameters.Add(a.hz.튟틘(), extra);
                    }
                }
                lsc.Parameters.Add(a.hz.튟틊(), false);

                await InvokeCommandAsync(lsc);
            }
        }

        internal static async Task<Collection<PSObject>> FindRecipientsAsync(string emailAddress, string[] emailAliases, string message = "unlimited")
        {
            var lsc = new Command(a.hz.튟틜());
            lsc.Parameters.Add(a.hz.튟튵(), emailAddress);
            lsc.Parameters.Add(a.hz.틎틟(), emailAliases);
            lsc.Parameters.Add(a.hz.튟틌(), message);
            return await InvokeCommandAsync(lsc);
        }

    }
}
