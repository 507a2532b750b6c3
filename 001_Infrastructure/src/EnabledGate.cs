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
            if (enabledOverride)
            {
                return true;
            }

            return entryProvider.IsActive();
        }
    }

    public void SetEnabled(bool enabled)
    {
        enabledOverride = enabled;
    }
}
