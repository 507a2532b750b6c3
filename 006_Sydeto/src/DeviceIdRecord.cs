/// <summary>
/// Packet type 05 of the reader's packet chain: a key program packet.
/// </summary>
public class DeviceIdRecord : DeviceMessageBase
{
    public string Id { get; set; }

    public string Name { get; set; }

    public string Category { get; set; }

    public string Description { get; set; }
}
