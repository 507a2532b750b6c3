namespace dalbeNia.wpf.Common;

/// <summary>
/// Implements IDisposable, so whoever creates one through the factory owns its disposal.
/// </summary>
public interface IDebouncer : IDisposable
{
    /// <summary>
    /// Debounces <paramref name="action"/>.
    /// </summary>
    void Debounce(Action action);

    /// <summary>
    /// Debounces <paramref name="action"/>.
    /// </summary>
    Task DebounceAsync(Func<Task> action);
}
