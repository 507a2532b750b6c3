/// <summary>
/// The writer that RecordParser's constructor creates and hands to Import with its lists; nothing
/// calls a member of it.
/// </summary>
public class BulkWriter
{
}
