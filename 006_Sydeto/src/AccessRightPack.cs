/// <summary>
/// Packet type 01 of the reader's packet chain: the access right of one key.
/// </summary>
public class AccessRightPack : DeviceMessageBase
{
    public int SerialNumber { get; set; }

    public int TaskId { get; set; }

    public string ZoneId { get; set; }

    public int DataVersionHard { get; set; }

    public int DataVersionSoft { get; set; }
}
