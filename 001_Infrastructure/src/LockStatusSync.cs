using JaldaTra.Shared.Locks;

internal sealed class LockStatusSync : IConnectionChecker
{
    private readonly LockRequest _deviceConfig;
    private readonly FeatureSettings _featureSettings;
    private readonly LockCatalog _lockCatalog;

    public LockStatusSync(
        LockRequest deviceConfig,
        FeatureSettings featureSettings,
        LockCatalog lockCatalog)
    {
        _deviceConfig = deviceConfig;
        _featureSettings = featureSettings;
        _lockCatalog = lockCatalog;
    }

    /// <summary>
    /// Returns true or throws, so the result carries no status.
    /// </summary>
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var featureSettings = _featureSettings;
        featureSettings.Configuration = await
            _lockCatalog
                .GetCommandRequestAsync(
                    _deviceConfig.S50Version,
                    _deviceConfig.CurrentWorkItemId,
                    _deviceConfig.EscapingPoint);

        // An Unknown work type enables the feature whatever the fetched configuration says. The
        // configuration is still loaded and stored first.
        _featureSettings.IsEnabled =
            _deviceConfig.WorkType == WorkType.Unknown ||
            _featureSettings.Configuration.IsActive;

        return true;
    }
}
