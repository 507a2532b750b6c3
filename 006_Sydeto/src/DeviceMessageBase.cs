/// <summary>
/// Common part of the records that the packet decoders read from a device frame: the packet's
/// sequence number and type code, and the body text the record was read from.
/// </summary>
public abstract class DeviceMessageBase
{
    public int SequenceNumber { get; set; }

    public int PacketType { get; set; }

    public string RawData { get; set; }

    public void SetSequence(int value) => SequenceNumber = value;
}
