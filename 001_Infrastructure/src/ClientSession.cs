/*
 * Lazily builds and caches two REST API clients behind one lock: one addressed by the session
 * state's label, the other by its credential's host name. Session-state change events point the
 * cached clients at new addresses. Every client gets a 200-second timeout and a version header.
 * The explicit interface method builds a plain HttpClient with the same settings and does not
 * cache it.
 */
using System;
using System.Net.Http;
using System.Threading;

internal class ClientSession : IEndpointClientProvider
{
    private const string VersionHeaderName = "X-App-Version";

    private readonly JaldaTra.Infrastructure.AWS.SessionState _sessionState;
    private readonly IDeviceConnection _deviceConnection;

    private RestApiClient? _cachedAccessClient;
    private RestApiClient? _cachedRefreshClient;
    /// <summary>
    /// One lock guards both cached clients, so two threads cannot each build a client for the same
    /// endpoint.
    /// </summary>
    readonly Lock _lock = new();

    public ClientSession(JaldaTra.Infrastructure.AWS.SessionState sessionState, IDeviceConnection deviceConnection)
    {
        _sessionState = sessionState;
        _deviceConnection = deviceConnection;
        _sessionState.LabelChanged += OnUpdate;
        _sessionState.CredentialChanged += OnBackupUpdate;
    }

    public RestApiClient GetPrimaryEndpoint()
    {
        lock (_lock)
        {
            if (_cachedAccessClient != null)
                return _cachedAccessClient;

            var url = _sessionState.Label
                ?? throw new InvalidOperationException("The primary endpoint address is not set.");

            _cachedAccessClient = CreateApiClient(url);

            return _cachedAccessClient;
        }
    }

    public RestApiClient GetBackupEndpoint()
    {
        lock (_lock)
        {
            if (_cachedRefreshClient != null)
                return _cachedRefreshClient;

            // A missing credential and a credential without a host name both end in the exception.
            var url = _sessionState.Credential?.HostName
                ?? throw new InvalidOperationException("The backup endpoint address is not set.");

            _cachedRefreshClient = CreateApiClient(url);

            return _cachedRefreshClient;
        }
    }

    /// <summary>
    /// If no backup client exists yet, it is first built from the current credential host name,
    /// which throws when that is null, and then gets the event's address.
    /// </summary>
    private void OnBackupUpdate(object? sender, string e)
    {
        GetBackupEndpoint().BaseAddress = e;
    }

    private void OnUpdate(object? sender, string e)
    {
        GetPrimaryEndpoint().BaseAddress = e;
    }

    private RestApiClient CreateApiClient(string url)
    {
        return new RestApiClient(url, _sessionState, BuildHandler(), _deviceConnection)
        {
            Timeout = TimeSpan.FromSeconds(200),
            DefaultRequestHeaders = { { VersionHeaderName, AppVersionInfo.GetVersionInfo() } }
        };
    }

    private HttpClientHandler BuildHandler()
    {
        return new HttpClientHandler();
    }

    /// <summary>
    /// Each call returns a new client, and new Uri throws on a malformed or relative address.
    /// </summary>
    HttpClient IEndpointClientProvider.CreateClient(string url)
    {
        return new HttpClient
        {
            BaseAddress = new Uri(url),
            Timeout = TimeSpan.FromSeconds(200),
            DefaultRequestHeaders = { { VersionHeaderName, AppVersionInfo.GetVersionInfo() } }
        };
    }
}
