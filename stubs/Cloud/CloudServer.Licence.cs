// Stand-in for the product's licence service (licence/...): it takes the tenant that the snap-in posts and,
// as no tenant holds a licence here, refuses it as the real service refuses an unknown tenant (404).
// The service has no Microsoft 365 sign-in, so this area takes requests without a bearer token.
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DorneTra.Stubs.Cloud
{
    public partial class CloudServer
    {
        partial void RegisterLicence()
        {
            AddRoute("licence", HandleLicence, anonymous: true);
        }

        private void HandleLicence(HttpListenerContext context, string path, string user)
        {
            if (context.Request.HttpMethod != "POST")
            {
                WriteError(context, 405, "MethodNotAllowed", "Method not allowed.");
                return;
            }
            string tenant;
            try
            {
                tenant = (string)JObject.Parse(ReadBody(context))["Tenant"];
            }
            catch (JsonException)
            {
                tenant = null;
            }
            if (string.IsNullOrEmpty(tenant))
            {
                WriteError(context, 400, "BadRequest", "The request names no tenant.");
                return;
            }
            WriteError(context, 404, "TenantNotFound", "Tenant not found: " + tenant);
        }
    }
}
