/// <summary>
/// Exposes a single read-only IsEnabled switch.
/// </summary>
public interface IFlagProvider
{
    bool IsEnabled { get; }
}
