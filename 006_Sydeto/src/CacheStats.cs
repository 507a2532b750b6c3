/// <summary>
/// SerialLink's registration notifier (RegisterDevice, ResolveId). How a ticket or an authority is
/// registered is not in this code, so both calls are unsupported, as SerialLink's Reject methods
/// are.
/// </summary>
public class CacheStats
{
    public ValueErrorScope<string> RegisterTicket(string ticketKey)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        result.Error.Report(-1, "Not supported");
        return result;
    }

    public ValueErrorScope<string> RegisterAuthority(string authority)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        result.Error.Report(-1, "Not supported");
        return result;
    }
}
