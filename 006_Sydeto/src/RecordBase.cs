/// <summary>
/// Common state of the device records that decode one reply line (Record64, Record84, HexRecord,
/// ShortRecord, LongRecord and the key acknowledgement records).
/// </summary>
public abstract class RecordBase : PortBase
{
}
