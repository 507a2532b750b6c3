/// <summary>
/// SerialLink's loader, built over the link and its node cache. What it sends to the nodes is not in
/// this code, so it is never ready and sending is unsupported, as SerialLink's Reject methods are.
/// </summary>
public class FirmwareUpdater
{
    private SerialLink link;

    private RecordCache nodes;

    public FirmwareUpdater(SerialLink link, RecordCache nodes)
    {
        this.link = link;
        this.nodes = nodes;
    }

    public ValueErrorScope<bool> CheckReadiness()
    {
        return new ValueErrorScope<bool>
        {
            Value = false
        };
    }

    public ValueErrorScope<string> SendFirmwareToAllNodes()
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        result.Error.Report(-1, "Not supported");
        return result;
    }
}
