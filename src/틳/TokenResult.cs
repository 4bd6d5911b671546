using System;
using Microsoft.Identity.Client;

namespace 틳;

public class TokenResult
{
    internal string Username { get; private set; }
    internal string TenantId { get; private set; }
    internal string AccessToken { get; private set; }
    internal string ErrorMessage { get; private set; }
    internal DateTime ExpiresOn { get; private set; }

    public TokenResult(AuthenticationResult tokenCache)
    {
        Username = tokenCache.Account.Username;
        TenantId = tokenCache.TenantId;
        AccessToken = tokenCache.AccessToken;
        ErrorMessage = null;
        ExpiresOn = tokenCache.ExpiresOn.UtcDateTime;
    }
    
    public TokenResult(string errorMsg)
    {
        Username = null;
        AccessToken = null;
        ErrorMessage = errorMsg;
    }

}
