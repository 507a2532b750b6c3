/// <summary>
/// Looks for an application update, tells whether one is available and installs it; implemented by
/// Infrastructure's AppUpdater.
/// </summary>
public interface IUpdateProvider
{
    event EventHandler<string>? StatusChanged;

    bool HasUpdate { get; }

    Task<string?> CheckForUpdateAsync();

    Task InstallUpdateAsync(bool restart = false);
}
