/// <summary>
/// Fetches the data of the configured profile into the page index.
/// </summary>
/// <param name="config">Device configuration that identifies the lock.</param>
/// <param name="settings">Feature settings that hold the configuration.</param>
/// <param name="cacheOptions">Cached settings used to resolve the key.</param>
/// <param name="pageIndex">Index that loads the data.</param>
/// <param name="events">Event source notified when fetching starts.</param>
internal sealed class ProfileFetchOperation(
    LockRequest config,
    FeatureSettings settings,
    IDeviceSession2 cacheOptions,
    IDeviceRegistrationService pageIndex,
    IClientEvents events)
    : IConnectionChecker
{
    /// <summary>
    /// Fetches the profile data when a configuration is present.
    /// </summary>
    /// <param name="cancellationToken">Token used to stop execution.</param>
    /// <returns><see langword="true"/> when the data was fetched; otherwise <see langword="false"/>.</returns>
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        // Without a configuration nothing is fetched and hc is not raised.
        if (settings.Configuration is null)
            return false;

        events.hc();
        // The key stays empty unless m() holds, and it is passed to so either way.
        var key = string.Empty;
        if (settings.Configuration.m())
            key = cacheOptions.ki(settings.Configuration, config.f());

        // Cancellation is checked only here, after hc has already been raised and the key
        // resolved.
        cancellationToken.ThrowIfCancellationRequested();
        await pageIndex.so(config.h(), config.f(), config.e(), key, settings.Configuration.k());
        return true;
    }
}
