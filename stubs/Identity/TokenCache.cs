// Stand-in for the token cache of Microsoft.Identity.Client (MSAL.NET): each signed-in account with its cloud,
// access token and expiry, kept as JSON, with the before/after access callbacks that let the application
// persist it.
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
        internal Account(string username)
        {
            Username = username;
        }

        public string Username { get; }
    }

    // The accounts by user name: { "upn": { "environment": ..., "token": ..., "expires_on": unix seconds } }.
    internal sealed class TokenCache : ITokenCache, ITokenCacheSerializer
    {
        private JObject accounts = new JObject();
        private TokenCacheCallback beforeAccess, afterAccess;
        private bool changed;

        public void SetBeforeAccess(TokenCacheCallback beforeAccess) => this.beforeAccess = beforeAccess;

        public void SetAfterAccess(TokenCacheCallback afterAccess) => this.afterAccess = afterAccess;

        public byte[] SerializeMsalV3() => Encoding.UTF8.GetBytes(accounts.ToString(Formatting.None));

        public void DeserializeMsalV3(byte[] msalV3State, bool shouldClearExistingCache = false)
        {
            if (shouldClearExistingCache)
                accounts = new JObject();
            if (msalV3State != null && msalV3State.Length > 0)
                accounts.Merge(JObject.Parse(Encoding.UTF8.GetString(msalV3State)));
        }

        internal T Access<T>(string clientId, Func<T> operation)
        {
            lock (this)
            {
                beforeAccess?.Invoke(new TokenCacheNotificationArgs(this, clientId, false, accounts.HasValues));
                changed = false;
                try
                {
                    return operation();
                }
                finally
                {
                    afterAccess?.Invoke(new TokenCacheNotificationArgs(this, clientId, changed, accounts.HasValues));
                }
            }
        }

        internal IEnumerable<IAccount> Accounts(string environment)
        {
            return accounts.Properties().Where(a => (string)a.Value["environment"] == environment).Select(a => (IAccount)new Account(a.Name)).ToList();
        }

        // The cached token of the account in the cloud while it has more than five minutes left.
        internal AuthenticationResult Find(string environment, string username)
        {
            JToken entry = accounts[username];
            if (entry == null || (string)entry["environment"] != environment || (long)entry["expires_on"] < DateTimeOffset.UtcNow.AddMinutes(5).ToUnixTimeSeconds())
                return null;
            return new AuthenticationResult((string)entry["token"], DateTimeOffset.FromUnixTimeSeconds((long)entry["expires_on"]), new Account(username));
        }

        // What the sign-in service answers: the account with an access token for one hour.
        internal AuthenticationResult Issue(string environment, string username)
        {
            accounts[username] = new JObject(new JProperty("environment", environment),
                new JProperty("token", "stub." + Convert.ToBase64String(Encoding.UTF8.GetBytes(username))),
                new JProperty("expires_on", DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()));
            changed = true;
            return Find(environment, username);
        }

        internal bool Remove(string username)
        {
            changed = accounts.Remove(username);
            return changed;
        }
    }
}
