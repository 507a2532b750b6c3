/// <summary>
/// The outcome a device session reports after reading or sending key data: None when nothing
/// was pending or it went through, Error when sending failed, NoData when there was no data to
/// read, ReadFailed when reading it failed.
/// </summary>
public enum DeviceStatusCode
{
    None,
    Error,
    NoData,
    ReadFailed
}
