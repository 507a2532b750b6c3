/// <summary>
/// Tells whether an application update is available and installs it; implemented by
/// Infrastructure's AppUpdater.
/// </summary>
public interface IUpdateProvider
{
    event EventHandler<string>? StatusChanged;

    bool HasUpdate { get; }

    Task InstallUpdateAsync(bool restart = false);
}
