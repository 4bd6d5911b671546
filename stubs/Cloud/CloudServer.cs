// Stand-in for Microsoft 365: one small HTTP server on 127.0.0.1 whose state is a tenant seeded from a
// JSON file. Requests carry the sign-in stand-in's bearer token ("stub." + Base64(UTF8(upn))); each area
// (graph, exo, sync, licence) lives in its own file of this partial class and registers its route.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DorneTra.Stubs.Cloud
{
    // A handler of one area: path is the rest of the URL path after "area/" (unescaped, no query);
    // user is the UPN of the bearer token, or null when the area takes requests without one.
    public delegate void CloudRoute(HttpListenerContext context, string path, string user);

    public partial class CloudServer : IDisposable
    {
        private readonly Dictionary<string, CloudRoute> routes = new Dictionary<string, CloudRoute>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> anonymousAreas = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly object sync = new object();
        private HttpListener listener;
        private Thread thread;

        // The tenant's state; handlers read and change it under the server's lock (they run under it).
        protected JObject Tenant { get; }

        public string BaseUrl { get; private set; }

        public CloudServer(string seedJsonPath)
        {
            Tenant = JObject.Parse(File.ReadAllText(seedJsonPath));
            RegisterGraph();
            RegisterExo();
            RegisterSync();
            RegisterLicence();
        }

        partial void RegisterGraph();
        partial void RegisterExo();
        partial void RegisterSync();
        partial void RegisterLicence();

        // Adds the handler of one area (the first path segment); an anonymous area checks its own callers.
        protected void AddRoute(string area, CloudRoute handler, bool anonymous = false)
        {
            routes[area] = handler;
            if (anonymous)
                anonymousAreas.Add(area);
        }

        // Listens on the given port of 127.0.0.1, or on a free one.
        public void Start(int fixedPort = 0)
        {
            for (int attempt = 0; ; attempt++)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, fixedPort);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                HttpListener candidate = new HttpListener();
                candidate.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    candidate.Start();
                }
                catch (HttpListenerException) when (attempt < 10)
                {
                    continue;
                }
                listener = candidate;
                BaseUrl = "http://127.0.0.1:" + port + "/";
                break;
            }
            thread = new Thread(Serve) { IsBackground = true, Name = "CloudServer" };
            thread.Start();
        }

        private void Serve()
        {
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
                int slash = path.IndexOf('/');
                string area = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? "" : path.Substring(slash + 1);

                if (!routes.TryGetValue(area, out CloudRoute route))
                {
                    WriteError(context, 404, "Request_ResourceNotFound", "No such service: " + area);
                    return;
                }

                string user = UserOf(context.Request);
                if (user == null && !anonymousAreas.Contains(area))
                {
                    WriteError(context, 401, "InvalidAuthenticationToken", "Access token is empty or not valid.");
                    return;
                }

                lock (sync)
                    route(context, rest, user);
            }
            catch (Exception exception)
            {
                try { WriteError(context, 500, "InternalServerError", exception.Message); } catch (Exception) { }
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }

        // The UPN of a valid bearer token of a tenant user, else null.
        protected string UserOf(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            const string prefix = "Bearer stub.";
            if (header == null || !header.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return null;
            string upn;
            try
            {
                upn = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(prefix.Length).Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
            return FindUser(upn) == null ? null : upn;
        }

        // A tenant user by id or user principal name.
        protected JObject FindUser(string idOrUpn)
        {
            return ((JArray)Tenant["users"]).OfType<JObject>().FirstOrDefault(u =>
                string.Equals((string)u["id"], idOrUpn, StringComparison.OrdinalIgnoreCase) ||
                string.Equals((string)u["userPrincipalName"], idOrUpn, StringComparison.OrdinalIgnoreCase));
        }

        // The name/value pairs of a query string or form body. System.Web's HttpUtility is not used: under
        // Mono it starts System.Web's configuration, after which the process's appSettings read as empty.
        protected static NameValueCollection ParseQuery(string query)
        {
            NameValueCollection values = new NameValueCollection();
            foreach (string pair in (query ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string name = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? "" : pair.Substring(equals + 1);
                values.Add(Uri.UnescapeDataString(name.Replace('+', ' ')), Uri.UnescapeDataString(value.Replace('+', ' ')));
            }
            return values;
        }

        protected static string ReadBody(HttpListenerContext context)
        {
            using (StreamReader reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding ?? Encoding.UTF8))
                return reader.ReadToEnd();
        }

        protected static byte[] ReadBytes(HttpListenerContext context)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        protected static void WriteBytes(HttpListenerContext context, int status, byte[] bytes, string contentType)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        protected static void WriteJson(HttpListenerContext context, int status, JToken json)
        {
            WriteBytes(context, status, Encoding.UTF8.GetBytes(json.ToString(Formatting.None)), "application/json; charset=utf-8");
        }

        protected static void WriteNoContent(HttpListenerContext context)
        {
            context.Response.StatusCode = 204;
        }

        // An error body as Microsoft Graph writes it.
        protected static void WriteError(HttpListenerContext context, int status, string code, string message)
        {
            WriteJson(context, status, new JObject
            {
                ["error"] = new JObject
                {
                    ["code"] = code,
                    ["message"] = message,
                    ["innerError"] = new JObject { ["date"] = DateTime.UtcNow.ToString("s"), ["request-id"] = Guid.NewGuid().ToString() }
                }
            });
        }

        public void Dispose()
        {
            HttpListener current = listener;
            listener = null;
            if (current != null)
            {
                try { current.Stop(); current.Close(); } catch (Exception) { }
            }
        }

        public static void Main(string[] args)
        {
            string seed = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json");
            using (CloudServer server = new CloudServer(seed))
            {
                server.Start(args.Length > 1 ? int.Parse(args[1]) : 0);
                Console.WriteLine(server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
