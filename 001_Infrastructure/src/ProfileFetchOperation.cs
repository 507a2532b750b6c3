/// <summary>
/// Fetches the data of the configured profile into the page index.
/// </summary>
/// <param name="config">Device configuration that identifies the lock.</param>
/// <param name="settings">Feature settings that hold the configuration.</param>
/// <param name="lockSession">Session of the connected lock, which builds the key.</param>
/// <param name="pageIndex">Index that loads the data.</param>
/// <param name="events">Event source notified when fetching starts.</param>
internal sealed class ProfileFetchOperation(
    LockRequest config,
    FeatureSettings settings,
    ILockDeviceSession lockSession,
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
        // Without a configuration nothing is fetched and no start is reported.
        if (settings.Configuration is null)
            return false;

        events.OnNetworkModuleProgrammingStarted();
        // The key stays empty unless the configuration is enabled, and it is registered either way.
        var key = string.Empty;
        if (settings.Configuration.IsEnabled)
            key = lockSession.BuildDeviceKey(settings.Configuration, config.Kind);

        // Cancellation is checked only here, after the start has already been reported and the key
        // resolved.
        cancellationToken.ThrowIfCancellationRequested();
        await pageIndex.RegisterDevice(config.OwnerId, config.Kind, config.SessionId, key, settings.Configuration.Note);
        return true;
    }
}
