/// <summary>
/// Gate that background key and packet syncing checks before it runs; implemented by EnabledGate.
/// </summary>
public abstract class Formatter
{
    /// <summary>True while syncing is to stand still.</summary>
    public abstract bool IsSuspended();

    public bool h() => IsSuspended();
}
