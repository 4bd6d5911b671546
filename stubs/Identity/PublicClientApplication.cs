// Stand-in for Microsoft.Identity.Client (MSAL.NET): the real library loads under Mono, but its interactive
// sign-in needs IEFRAME.dll or a system browser and the sign-in service, none of which can be had here.
// Interactive sign-in signs in the account named by the appSettings key "SignInAccount" of the running
// program's .config, with the access token "stub." + Base64(UTF8(upn)) that expires one hour later; with
// none named it fails as a cancelled sign-in does. Silent calls answer only from the token cache, and each
// cloud (the authority's host) keeps its own accounts there.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;

namespace Microsoft.Identity.Client
{
    public interface IAccount
    {
        string Username { get; }
    }

    public interface IPublicClientApplication
    {
        ITokenCache UserTokenCache { get; }
        Task<IEnumerable<IAccount>> GetAccountsAsync();
        AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account);
        AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes);
        Task RemoveAsync(IAccount account);
    }

    public sealed class PublicClientApplicationBuilder
    {
        private string clientId;
        private string authority = "https://login.microsoftonline.com/common";

        public static PublicClientApplicationBuilder Create(string clientId)
        {
            return new PublicClientApplicationBuilder { clientId = clientId };
        }

        public PublicClientApplicationBuilder WithAuthority(string authorityUri, bool validateAuthority = true)
        {
            authority = authorityUri;
            return this;
        }

        public PublicClientApplicationBuilder WithRedirectUri(string redirectUri)
        {
            return this;
        }

        public IPublicClientApplication Build()
        {
            return new PublicClientApplication(clientId, new Uri(authority).Host);
        }
    }

    public abstract class AbstractAcquireTokenParameterBuilder
    {
        private readonly Func<AuthenticationResult> acquire;

        internal AbstractAcquireTokenParameterBuilder(Func<AuthenticationResult> acquire)
        {
            this.acquire = acquire;
        }

        public Task<AuthenticationResult> ExecuteAsync()
        {
            return Task.Run(acquire);
        }
    }

    public sealed class AcquireTokenSilentParameterBuilder : AbstractAcquireTokenParameterBuilder
    {
        internal AcquireTokenSilentParameterBuilder(Func<AuthenticationResult> acquire) : base(acquire) { }
    }

    public sealed class AcquireTokenInteractiveParameterBuilder : AbstractAcquireTokenParameterBuilder
    {
        internal AcquireTokenInteractiveParameterBuilder(Func<AuthenticationResult> acquire) : base(acquire) { }
    }

    public class AuthenticationResult
    {
        internal AuthenticationResult(string accessToken, DateTimeOffset expiresOn, IAccount account)
        {
            AccessToken = accessToken;
            ExpiresOn = expiresOn;
            Account = account;
            TenantId = account.Username.Substring(account.Username.IndexOf('@') + 1);
        }

        public string AccessToken { get; }
        public DateTimeOffset ExpiresOn { get; }
        public string TenantId { get; }
        public IAccount Account { get; }
    }

    public class MsalException : Exception
    {
        public MsalException(string errorCode, string errorMessage) : base(errorMessage) { }
    }

    public class MsalUiRequiredException : MsalException
    {
        public MsalUiRequiredException(string errorCode, string errorMessage) : base(errorCode, errorMessage) { }
    }

    internal sealed class PublicClientApplication : IPublicClientApplication
    {
        private readonly string clientId;
        private readonly string environment;
        private readonly TokenCache cache = new TokenCache();

        internal PublicClientApplication(string clientId, string environment)
        {
            this.clientId = clientId;
            this.environment = environment;
        }

        public ITokenCache UserTokenCache => cache;

        public Task<IEnumerable<IAccount>> GetAccountsAsync()
        {
            return Task.Run(() => cache.Access(clientId, () => cache.Accounts(environment)));
        }

        public AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account)
        {
            return new AcquireTokenSilentParameterBuilder(() => cache.Access(clientId, () =>
                (account == null ? null : cache.Find(environment, account.Username))
                    ?? throw new MsalUiRequiredException("no_tokens_found", "No token found in the cache.")));
        }

        public AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes)
        {
            return new AcquireTokenInteractiveParameterBuilder(() =>
            {
                string upn = ConfigurationManager.AppSettings["SignInAccount"];
                if (string.IsNullOrEmpty(upn))
                    throw new MsalException("authentication_canceled", "User canceled authentication.");
                return cache.Access(clientId, () => cache.Issue(environment, upn));
            });
        }

        public Task RemoveAsync(IAccount account)
        {
            return Task.Run(() => cache.Access(clientId, () => cache.Remove(account.Username)));
        }
    }
}
