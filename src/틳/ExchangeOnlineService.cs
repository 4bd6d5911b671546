using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using MIMClasses;

namespace 틳
{
    // A service of the Exchange admin API: each cmdlet goes to the endpoint's InvokeCommand as a POST of its JSON
    // form, with the signed-in account's bearer token; an error reply is read by MMMResult and reported.
    public abstract class ExchangeOnlineService<T> where T : ExchangeOnlineService<T>, new()
    {
        private static readonly T instance = new T();
        private static string accessToken;
        private static DateTime expiresOn;
        private static string tenant;
        private static string endpoint;

        // Takes the token of the signed-in account and sets the endpoint; false when there is none.
        internal abstract Task<bool> RefreshTokenAsync();

        internal static void SetAccessToken(string token)
        {
            accessToken = token;
        }

        internal static void SetExpiresOn(DateTime expires)
        {
            expiresOn = expires;
        }

        internal static string GetTenant()
        {
            return tenant;
        }

        internal static void SetTenant(string tenantId)
        {
            tenant = tenantId;
        }

        protected void SetEndpoint(string address)
        {
            endpoint = address;
        }

        private static bool IsAuthenticated
        {
            get { return !string.IsNullOrEmpty(accessToken) && expiresOn.Subtract(DateTime.UtcNow).TotalMinutes >= 5; }
        }

        // Posts the command and returns the reply, or null when it failed (the failure is logged and shown).
        protected static async Task<string> SendAsync(Command command)
        {
            if (!IsAuthenticated && !await instance.RefreshTokenAsync().ConfigureAwait(false))
            {
                global::틳.ErrorReporter.LogMessage(command.CommandText + ": not signed in to Exchange Online.");
                return null;
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endpoint);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + accessToken;
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(new MMMCommand(command).ToString());
                using (Stream stream = await request.GetRequestStreamAsync().ConfigureAwait(false))
                {
                    await stream.WriteAsync(body, 0, body.Length).ConfigureAwait(false);
                }
                using (WebResponse response = await request.GetResponseAsync().ConfigureAwait(false))
                {
                    return Read(response);
                }
            }
            catch (WebException e)
            {
                global::틳.ErrorReporter.Report(command.CommandText + ": " + new MMMResult(e.Response == null ? null : Read(e.Response)), false);
                return null;
            }
        }

        private static string Read(WebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    public partial class ExchangeOnline
    {
        private static async Task<Collection<PSObject>> InvokeCommandAsync(Command command)
        {
            return ParseOutput(await SendAsync(command).ConfigureAwait(false));
        }
    }
}
