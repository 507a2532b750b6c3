/// <summary>
/// Packet type 11 of the reader's packet chain: a key acknowledgement.
/// </summary>
public class DeviceNameRecord : DeviceMessageBase
{
    public string Value { get; set; }

    public string Label { get; set; }

    public string Tag { get; set; }

    public string Title { get; set; }
}
