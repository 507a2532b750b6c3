/// <summary>
/// Between reading a lock's packet data (LockStatusSync) and building and registering its hard
/// packet (ProfileFetchOperation): only when the settings call for the packet does the run go on,
/// and then the programming key that encrypts it must be connected first.
/// </summary>
/// <param name="settings">Feature settings that LockStatusSync filled in.</param>
/// <param name="appContext">Session of the programming key.</param>
/// <param name="events">Event source the key check reports to.</param>
internal sealed class WriteStep(
    FeatureSettings settings,
    IDeviceSession appContext,
    IClientEvents events)
    : IConnectionChecker
{
    /// <summary>
    /// Ends the chain for this lock when the feature is off; otherwise waits for the programming key.
    /// </summary>
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        if (!settings.IsEnabled)
            return false;

        return await new FinishStep(appContext, events, false).CheckAsync(cancellationToken);
    }
}
