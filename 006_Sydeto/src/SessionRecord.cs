/// <summary>
/// Packet type 10 of the reader's packet chain: a lock acknowledgement.
/// </summary>
public class SessionRecord : DeviceMessageBase
{
    public string Reason { get; set; }

    public int Priority { get; set; }

    public string Detail { get; set; }

    public string Status { get; set; }
}
