/*
 * Loads the lock device configuration for the request's owner, session and kind into the shared
 * feature settings, then works out from it whether the feature is enabled; the check itself always
 * reports success.
 */
using JaldaTra.Shared.Locks;

internal sealed class LockStatusSync : IConnectionChecker
{
    private readonly LockRequest _deviceConfig;
    private readonly FeatureSettings _featureSettings;
    private readonly ILockQueryService _lockCatalog;

    public LockStatusSync(
        LockRequest deviceConfig,
        FeatureSettings featureSettings,
        ILockQueryService lockCatalog)
    {
        _deviceConfig = deviceConfig;
        _featureSettings = featureSettings;
        _lockCatalog = lockCatalog;
    }

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var featureSettings = _featureSettings;
        featureSettings.Configuration = await
            _lockCatalog
                .GetLockDevice(
                    _deviceConfig.OwnerId,
                    _deviceConfig.SessionId,
                    _deviceConfig.Kind);

        // An Unknown operation enables the feature whatever the loaded configuration says; for any
        // other operation the configuration's own flag decides.
        _featureSettings.IsEnabled =
            _deviceConfig.Operation == WorkType.Unknown ||
            _featureSettings.Configuration.IsEnabled;

        return true;
    }
}
