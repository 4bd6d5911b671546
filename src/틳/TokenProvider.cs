using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Pririza.DorneTra.Properties;
using Microsoft.Identity.Client;

namespace 틳;

public class TokenProvider : INotifyPropertyChanged
{
    private static readonly string[] GraphScopes = [a.hz.틝튯(), a.hz.틝튘(), a.hz.틝틶(), a.hz.틝튞(), a.hz.틝튵()];
    private static TokenProvider instance = null;
    private static readonly object instanceLock = new();

    static string[] ExoScopes => Settings.Default.CloudVersion?.ToLower() != a.hz.틝튑() ? [a.hz.틝틜(), a.hz.틝튵()] : new[] { a.hz.틝틂(), a.hz.틝튵() };
    static String GraphAuthority => Settings.Default.CloudVersion?.ToLower() != a.hz.틝튑() ? a.hz.틝튭() : a.hz.틝틁();
    static String ExoAuthority => Settings.Default.CloudVersion?.ToLower() != a.hz.틝튑() ? a.hz.틝튋() : a.hz.틝튪();
    static String GraphRedirectUri
    {
        get
        {
            return Settings.Default.CloudVersion?.ToLower() != a.hz.틝튑() ? a.hz.틝팅() : a.hz.틝팅();
        }
    }

    static String ExoRedirectUri => Settings.Default.CloudVersion?.ToLower() != a.hz.틝튑() ? a.hz.틝튾() : a.hz.틝팇();

    public event PropertyChangedEventHandler PropertyChanged;

    private string ExoError { get; set; }

    private string GraphError { get; set; }

    [System.ComponentModel.Bindable(true)]
    public string Error
    {
        get
        {
            if (!String.IsNullOrEmpty(GraphError))
                return GraphError;
            else
                return ExoError;
        }
    }

    [System.ComponentModel.Bindable(true)]
    public bool Erroneous 
    {
        get
        {
            return !String.IsNullOrEmpty(Error);
        }
    }

    public static TokenProvider Default
    {
        get
        {
            lock(instanceLock)
            {
                return instance ?? (instance = new TokenProvider());
            }
        }
    }

    internal async Task<TokenResult> GetGraphToken(bool? interactive = null)
    {
        AuthenticationResult result;
        try
        {
            if (interactive == true)
                await RemoveAccounts(CreateGraphApp());
            result = await AcquireToken(CreateGraphApp(), GraphScopes, interactive);
            if (result != null)
            {
                GraphError = null;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(a.hz.튊틗()));
                return new TokenResult(result);
            }
            else
                Settings.Default.TokenCacheGraph = null;
        }
        catch (Exception e)
        {
            GraphError = TranslateError(e.Message);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(a.hz.튊틗()));
            global::틳.ErrorReporter.Report(a.hz.튟팆() + e.Message, true);
            return new TokenResult(GraphError);
        }

        GraphError = a.hz.튟틮();
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(a.hz.튊틗()));
        return new TokenResult(GraphError);
    }

    internal async Task<TokenResult> GetExoToken(bool? interactive = null)
    {
        AuthenticationResult result;
        try
        {
            if (interactive == true)
                await RemoveAccounts(CreateExoApp());
            result = await AcquireToken(CreateExoApp(), ExoScopes, interactive);
            if (result != null)
            {
                ExoError = null;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(a.hz.튊틗()));
                return new TokenResult(result);
            }
            else
                Settings.Default.TokenCacheExo = null;
        }
        catch (Exception e)
        {
            ExoError = TranslateError(e.Message);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(a.hz.튊틗()));
            global::틳.ErrorReporter.Report(a.hz.튟튗() + e.Message, true);
            return new TokenResult(ExoError);
        }

        ExoError = a.hz.튟틮();
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(a.hz.튊틗()));
        return new TokenResult(ExoError);
    }

    async Task<AuthenticationResult> AcquireToken(IPublicClientApplication app, string[] scopes, bool? interactive)
    {
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        AuthenticationResult result = null;
        try
        {
            if (interactive == true)
                throw new MsalUiRequiredException(a.hz.튟틙(), a.hz.튟틙());

            IAccount account = (await app.GetAccountsAsync()).FirstOrDefault();
            result = await app.AcquireTokenSilent(scopes, account).ExecuteAsync();
        }
        catch (MsalUiRequiredException)
        {
            if (interactive != false)
                result = await app.AcquireTokenInteractive(scopes).ExecuteAsync();
        }
        return result;
    }

    static IPublicClientApplication CreateGraphApp()
    {
        IPublicClientApplication app = PublicClientApplicationBuilder.Create(a.hz.틝팃())
            .WithAuthority(GraphAuthority, true)
            .WithRedirectUri(GraphRedirectUri)
            .Build();
        new Pririza.DorneTra.MsalCachePersister().Initialize(app.UserTokenCache);
        return app;
    }

    static IPublicClientApplication CreateExoApp()
    {
        IPublicClientApplication app = PublicClientApplicationBuilder.Create(a.hz.틝틻())
            .WithAuthority(ExoAuthority, true)
            .WithRedirectUri(ExoRedirectUri)
            .Build();
        new Pririza.DorneTra.MsalCachePersister().Initialize(app.UserTokenCache);
        return app;
    }

    static async Task RemoveAccounts(IPublicClientApplication app)
    {
        foreach (IAccount account in await app.GetAccountsAsync())
            await app.RemoveAsync(account);
    }

    string TranslateError(string message)
    {
        if (message.ToLower().IndexOf(a.hz.틝튢()) >= 0)
            return a.hz.틝틸();
        else if (message.ToLower().IndexOf(a.hz.틝튫()) >= 0 && message.ToLower().IndexOf(a.hz.틝틌()) >= 0)
            return a.hz.틝틨();
        else
            return message;
    }
}
