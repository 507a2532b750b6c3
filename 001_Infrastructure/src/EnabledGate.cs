/// <summary>
/// Formatter whose IsSuspended check reports true while a manual override is set, and otherwise
/// defers to the entry provider's IsActive result.
/// </summary>
public class EnabledGate : Formatter
{
    private readonly IEntryProvider entryProvider;
    private bool enabledOverride;

    public EnabledGate(IEntryProvider entryProvider)
    {
        this.entryProvider = entryProvider;
    }

    public bool IsEnabled
    {
        get
        {
            // After SetEnabled(true) the provider is not consulted until SetEnabled(false) clears
            // the override.
            if (enabledOverride)
            {
                return true;
            }

            return entryProvider.IsActive();
        }
    }

    public override bool IsSuspended() => IsEnabled;

    public void SetEnabled(bool enabled)
    {
        enabledOverride = enabled;
    }

    // Hidden strings stay hidden: this hands back its first argument and decodes nothing.
    public static string DecodeString(string value, int seed, string key)
    {
        return value;
    }
}
