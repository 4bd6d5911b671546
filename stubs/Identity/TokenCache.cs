// Stand-in for the token cache of Microsoft.Identity.Client (MSAL.NET): accounts, access tokens per scope set
// and refresh tokens, kept in MSAL's V3 JSON layout, with the before/after access callbacks that let the
// application persist it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Identity.Client
{
    public delegate void TokenCacheCallback(TokenCacheNotificationArgs args);

    public interface ITokenCacheSerializer
    {
        byte[] SerializeMsalV3();
        void DeserializeMsalV3(byte[] msalV3State, bool shouldClearExistingCache = false);
    }

    public interface ITokenCache
    {
        void SetBeforeAccess(TokenCacheCallback beforeAccess);
        void SetAfterAccess(TokenCacheCallback afterAccess);
    }

    public sealed class TokenCacheNotificationArgs
    {
        internal TokenCacheNotificationArgs(ITokenCacheSerializer tokenCache, string clientId, bool hasStateChanged, bool hasTokens)
        {
            TokenCache = tokenCache;
            ClientId = clientId;
            HasStateChanged = hasStateChanged;
            HasTokens = hasTokens;
        }

        public ITokenCacheSerializer TokenCache { get; }
        public string ClientId { get; }
        public bool HasStateChanged { get; }
        public bool HasTokens { get; }
    }

    internal sealed class Account : IAccount
    {
        internal Account(string username, string environment)
        {
            Username = username;
            Environment = environment;
        }

        public string Username { get; }
        public string Environment { get; }
    }

    internal sealed class TokenCache : ITokenCache, ITokenCacheSerializer
    {
        private static readonly string[] Sections = { "Account", "AccessToken", "RefreshToken" };
        private JObject state = Empty();
        private TokenCacheCallback beforeAccess, afterAccess;
        private bool changed;

        private static JObject Empty() => new JObject(Sections.Select(s => new JProperty(s, new JObject())));

        public void SetBeforeAccess(TokenCacheCallback beforeAccess) => this.beforeAccess = beforeAccess;

        public void SetAfterAccess(TokenCacheCallback afterAccess) => this.afterAccess = afterAccess;

        public byte[] SerializeMsalV3() => Encoding.UTF8.GetBytes(state.ToString(Formatting.None));

        public void DeserializeMsalV3(byte[] msalV3State, bool shouldClearExistingCache = false)
        {
            if (shouldClearExistingCache)
                state = Empty();
            if (msalV3State == null || msalV3State.Length == 0)
                return;
            JObject loaded = JObject.Parse(Encoding.UTF8.GetString(msalV3State));
            foreach (string section in Sections)
                foreach (JProperty entry in (loaded[section] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                    Section(section)[entry.Name] = entry.Value.DeepClone();
        }

        internal T Access<T>(string clientId, Func<T> operation)
        {
            lock (this)
            {
                beforeAccess?.Invoke(new TokenCacheNotificationArgs(this, clientId, false, HasTokens));
                changed = false;
                try
                {
                    return operation();
                }
                finally
                {
                    afterAccess?.Invoke(new TokenCacheNotificationArgs(this, clientId, changed, HasTokens));
                }
            }
        }

        internal IEnumerable<IAccount> Accounts(string environment)
        {
            return Entries("Account").Where(a => (string)a["environment"] == environment)
                .Select(a => (IAccount)new Account((string)a["username"], environment)).ToList();
        }

        internal AuthenticationResult FindToken(string clientId, string environment, string username, IEnumerable<string> scopes)
        {
            JToken token = Entries("AccessToken").FirstOrDefault(t => Belongs(t, clientId, environment, username)
                && !scopes.Except(Target(t), StringComparer.OrdinalIgnoreCase).Any()
                && DateTimeOffset.FromUnixTimeSeconds((long)t["expires_on"]) > DateTimeOffset.UtcNow.AddMinutes(5));
            return token == null ? null : Result(token, username);
        }

        internal bool HasRefreshToken(string clientId, string environment, string username)
        {
            return Entries("RefreshToken").Any(t => Belongs(t, clientId, environment, username));
        }

        // What the sign-in service answers: the account, an access token for the scopes and a refresh token.
        internal AuthenticationResult Issue(string clientId, string environment, string username, IEnumerable<string> scopes)
        {
            string home = username.ToLowerInvariant();
            string realm = home.Substring(home.IndexOf('@') + 1);
            string target = string.Join(" ", scopes);
            Section("Account")[$"{home}-{environment}-{realm}"] = new JObject(
                new JProperty("home_account_id", home), new JProperty("environment", environment),
                new JProperty("realm", realm), new JProperty("username", username), new JProperty("authority_type", "MSSTS"));
            JObject token = new JObject(
                new JProperty("home_account_id", home), new JProperty("environment", environment),
                new JProperty("client_id", clientId), new JProperty("realm", realm), new JProperty("target", target),
                new JProperty("credential_type", "AccessToken"),
                new JProperty("secret", "stub." + Convert.ToBase64String(Encoding.UTF8.GetBytes(username))),
                new JProperty("expires_on", DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()));
            Section("AccessToken")[$"{home}-{environment}-accesstoken-{clientId}-{realm}-{target}".ToLowerInvariant()] = token;
            Section("RefreshToken")[$"{home}-{environment}-refreshtoken-{clientId}--".ToLowerInvariant()] = new JObject(
                new JProperty("home_account_id", home), new JProperty("environment", environment),
                new JProperty("client_id", clientId), new JProperty("credential_type", "RefreshToken"),
                new JProperty("secret", Guid.NewGuid().ToString("N")));
            changed = true;
            return Result(token, username);
        }

        internal bool Remove(string username, string environment)
        {
            foreach (string section in Sections)
                foreach (JProperty entry in Section(section).Properties().ToList())
                    if ((string)entry.Value["home_account_id"] == username.ToLowerInvariant() && (string)entry.Value["environment"] == environment)
                    {
                        entry.Remove();
                        changed = true;
                    }
            return changed;
        }

        private bool HasTokens => Entries("AccessToken").Any() || Entries("RefreshToken").Any();

        private JObject Section(string name) => (JObject)state[name];

        private IEnumerable<JToken> Entries(string section) => Section(section).Properties().Select(p => p.Value);

        private static IEnumerable<string> Target(JToken token) => ((string)token["target"]).Split(' ');

        private static bool Belongs(JToken token, string clientId, string environment, string username)
        {
            return (string)token["client_id"] == clientId && (string)token["environment"] == environment
                && (string)token["home_account_id"] == username.ToLowerInvariant();
        }

        private static AuthenticationResult Result(JToken token, string username)
        {
            return new AuthenticationResult((string)token["secret"], DateTimeOffset.FromUnixTimeSeconds((long)token["expires_on"]),
                (string)token["realm"], new Account(username, (string)token["environment"]), Target(token));
        }
    }
}
