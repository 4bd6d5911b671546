// Stand-in for Microsoft.Identity.Client (MSAL.NET): the real library loads under Mono, but its interactive
// sign-in needs IEFRAME.dll or a system browser and the sign-in service, none of which can be had here.
// Interactive sign-in signs in the account named by the appSettings key "SignInAccount" of the running
// program's .config, with the access token "stub." + Base64(UTF8(upn)) that expires one hour later; with
// none named it fails as a cancelled sign-in does. Silent calls answer only from the token cache.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Identity.Client
{
    public interface IAccount
    {
        string Username { get; }
        string Environment { get; }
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
        internal AuthenticationResult(string accessToken, DateTimeOffset expiresOn, string tenantId, IAccount account, IEnumerable<string> scopes)
        {
            AccessToken = accessToken;
            ExpiresOn = expiresOn;
            TenantId = tenantId;
            Account = account;
            Scopes = scopes;
        }

        public string AccessToken { get; }
        public DateTimeOffset ExpiresOn { get; }
        public string TenantId { get; }
        public IAccount Account { get; }
        public IEnumerable<string> Scopes { get; }
    }

    public class MsalException : Exception
    {
        public MsalException(string errorCode, string errorMessage) : base(errorMessage)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; }
    }

    public class MsalClientException : MsalException
    {
        public MsalClientException(string errorCode, string errorMessage) : base(errorCode, errorMessage) { }
    }

    public class MsalServiceException : MsalException
    {
        public MsalServiceException(string errorCode, string errorMessage) : base(errorCode, errorMessage) { }
    }

    public class MsalUiRequiredException : MsalServiceException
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
            {
                if (account == null)
                    throw new MsalUiRequiredException("user_null", "No account or login hint was passed to the AcquireTokenSilent call.");
                return cache.FindToken(clientId, environment, account.Username, scopes)
                    ?? (cache.HasRefreshToken(clientId, environment, account.Username)
                        ? cache.Issue(clientId, environment, account.Username, scopes)
                        : throw new MsalUiRequiredException("no_tokens_found", "No Refresh Token found in the cache."));
            }));
        }

        public AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes)
        {
            return new AcquireTokenInteractiveParameterBuilder(() =>
            {
                string upn = ConfigurationManager.AppSettings["SignInAccount"];
                if (string.IsNullOrEmpty(upn))
                    throw new MsalClientException("authentication_canceled", "User canceled authentication.");
                return cache.Access(clientId, () => cache.Issue(clientId, environment, upn, scopes));
            });
        }

        public Task RemoveAsync(IAccount account)
        {
            return Task.Run(() => cache.Access(clientId, () => cache.Remove(account.Username, account.Environment)));
        }
    }
}
