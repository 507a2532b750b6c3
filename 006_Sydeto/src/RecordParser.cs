/*
 * Parses a string of hex-encoded, fixed-width records into three lists: content records, event
 * records (codes 0B and 17) and dimension entries (code DC). A header at the front sets the public
 * size, offset, limit, flag and mode fields. Each following record names its type in characters
 * 4-5, and that code sets how many characters the record takes and which Add method reads it. The
 * query methods hand back results of the content list's filter methods. Timestamps travel as 8 hex
 * digits counting seconds from a fixed epoch that ParseTimestamp and FormatTimestamp share.
 */
using System;

public class RecordParser : IDisposable
{
    /// <summary>
    /// Holds every record whose code goes to AddShortRecord or AddLongRecord; most public query
    /// methods read only this list.
    /// </summary>
    private RecordList2 contentRecords;

    /// <summary>
    /// Header characters 8-11, read as a signed 16-bit hex value like the other header fields.
    /// </summary>
    public int FirstSize;

    public int Origin;

    public int SecondSize;

    /// <summary>
    /// Header characters 16-19; a value above 7FFF comes out negative, because ParseHeaderRecord
    /// uses Convert.ToInt16.
    /// </summary>
    public int TotalSize;

    public int Offset;

    public int ThirdOffset;

    public int FourthOffset;

    /// <summary>
    /// Taken from header characters 28-31, but never less than FirstSize + SecondSize; a
    /// 20-character header sets it to FirstSize.
    /// </summary>
    public int Limit;

    /// <summary>
    /// Header characters 32-33 (0 to 255), or 255 when the header is too short to carry it.
    /// </summary>
    public int Flags;

    public int Mode;

    /// <summary>
    /// Records with code 0B or 17, each holding an id, an integer value and a timestamp.
    /// </summary>
    private RecordList eventRecords;

    /// <summary>
    /// DC records, each holding five small hex integers.
    /// </summary>
    private EntryList2 dimensionEntries;

    private BulkWriter bulkWriter;

    /// <summary>
    /// Set by ReleaseResources so that a second dispose does nothing.
    /// </summary>
    private bool disposed;

    public RecordList2 RootEntries()
    {
        return contentRecords.CopyValid();
    }

    /// <summary>
    /// ActiveEntries and DeletedEntries call the same list method, with false and true
    /// respectively.
    /// </summary>
    public RecordList2 ActiveEntries()
    {
        return contentRecords.CopyActiveByFlag(false);
    }

    public RecordList2 ClosedEntries()
    {
        // ClosedEntries passes false to CopyByFlag; ClosedEntriesOnly passes true.
        return contentRecords.CopyByFlag(false);
    }

    public RecordList2 FindEntryByGuid(Guid identifier)
    {
        return contentRecords.CopyByGuid(identifier);
    }

    /// <summary>
    /// Leaves the three lists empty and every header field at zero, ready for LoadRecords or
    /// Import.
    /// </summary>
    public RecordParser()
    {
        eventRecords = new RecordList();
        contentRecords = new RecordList2();
        dimensionEntries = new EntryList2();
        TotalSize = 0;
        SecondSize = 0;
        FirstSize = 0;
        Offset = 0;
        Origin = 0;
        FourthOffset = 0;
        Limit = 0;
        ThirdOffset = 0;
        Flags = 0;
        Mode = 0;
    }

    public RecordParser(string data, int importMode = 0, int importOption = 0)
    {
        eventRecords = new RecordList();
        contentRecords = new RecordList2();
        dimensionEntries = new EntryList2();
        bulkWriter = new BulkWriter();
        // With a positive importMode, a second parser fills all three lists and the header
        // fields, which are then copied from it. Only this constructor creates bulkWriter.
        if (importMode > 0)
        {
            RecordParser importer = new RecordParser();
            importer.Import(data, importOption, eventRecords, contentRecords, dimensionEntries, bulkWriter);
            TotalSize = importer.TotalSize;
            SecondSize = importer.SecondSize;
            FirstSize = importer.FirstSize;
            Offset = importer.Offset;
            Origin = importer.Origin;
            FourthOffset = importer.FourthOffset;
            Limit = importer.Limit;
            ThirdOffset = importer.ThirdOffset;
            Flags = importer.Flags;
            Mode = importer.Mode;
            return;
        }
        Import(data, importOption, eventRecords, contentRecords, dimensionEntries, bulkWriter);
    }

    /// <summary>
    /// Reads a header and the records after it into the given lists, which this parser keeps.
    /// </summary>
    public void Import(string data, int importOption, RecordList events, RecordList2 contents, EntryList2 dimensions, BulkWriter writer)
    {
        eventRecords = events;
        contentRecords = contents;
        dimensionEntries = dimensions;
        bulkWriter = writer;
        // The first 36 characters are the header; at that length ParseHeaderRecord also reads
        // ThirdOffset, FourthOffset, Limit, Flags and Mode.
        ProcessRecord("00", data.Substring(0, 36));
        data = data.Substring(36);
        // Each pass reads the code in characters 4-5 and consumes that code's fixed length: 112
        // for F0-F5, 20 for 0B/17, 118 for 05/0C, 22 for DC and 102 for the other short codes. An
        // unknown code stops parsing and leaves the rest unread. A remainder shorter than its
        // code's length makes Substring throw ArgumentOutOfRangeException.
        while (data.Length > 0)
        {
            // For example, a record beginning "0001F1" has code F1, so 112 characters go to
            // AddLongRecord and the loop continues from character 112.
            switch (data.Substring(4, 2).ToUpper())
            {
                case "F1":
                case "F5":
                case "F0":
                case "F3":
                case "F2":
                case "F4":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 112));
                    data = data.Substring(112);
                    break;
                case "0B":
                case "17":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 20));
                    data = data.Substring(20);
                    break;
                case "05":
                case "0C":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 118));
                    data = data.Substring(118);
                    break;
                case "DC":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 22));
                    data = data.Substring(22);
                    break;
                case "0A":
                case "0D":
                case "0F":
                case "06":
                case "07":
                case "08":
                case "09":
                case "10":
                case "11":
                case "12":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 102));
                    data = data.Substring(102);
                    break;
                default:
                    return;
            }
        }
    }

    public void LoadRecords(string data)
    {
        // The header here is only 20 characters, so ParseHeaderRecord takes its short branch:
        // ThirdOffset and FourthOffset become 0, Limit becomes FirstSize, and Flags and Mode
        // become 255.
        ProcessRecord("00", data.Substring(0, 20));
        data = data.Substring(20);
        // The lists are cleared after the header is parsed and before any record is added, so they
        // end up holding only the records from this string, unlike Import, which adds to the lists
        // it is given.
        eventRecords.Clear();
        contentRecords.Clear();
        dimensionEntries.Clear();
        while (data.Length > 0)
        {
            switch (data.Substring(4, 2).ToUpper())
            {
                case "F1":
                case "F5":
                case "F0":
                case "F3":
                case "F2":
                case "F4":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 112));
                    data = data.Substring(112);
                    break;
                case "0B":
                case "17":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 20));
                    data = data.Substring(20);
                    break;
                case "05":
                case "0C":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 118));
                    data = data.Substring(118);
                    break;
                case "DC":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 22));
                    data = data.Substring(22);
                    break;
                case "0A":
                case "0D":
                case "0F":
                case "06":
                case "07":
                case "08":
                case "09":
                case "10":
                case "11":
                case "12":
                    ProcessRecord(data.Substring(4, 2), data.Substring(0, 102));
                    data = data.Substring(102);
                    break;
                default:
                    return;
            }
        }
    }

    public void RemoveRecords(string data)
    {
        // Needs more than 6 characters so that the code in characters 4-5 can be read.
        if (data == null || data.Length <= 6)
        {
            return;
        }
        // The leading record goes through ProcessRecord just as in Import, and is then cut off.
        // With an unknown code nothing is cut, and the whole string is used as the filter key
        // below.
        switch (data.Substring(4, 2).ToUpper())
        {
            case "F1":
            case "F5":
            case "F0":
            case "F3":
            case "F2":
            case "F4":
                ProcessRecord(data.Substring(4, 2), data.Substring(0, 112));
                data = data.Substring(112);
                break;
            case "0B":
            case "17":
                ProcessRecord(data.Substring(4, 2), data.Substring(0, 20));
                data = data.Substring(20);
                break;
            case "05":
            case "0C":
                ProcessRecord(data.Substring(4, 2), data.Substring(0, 118));
                data = data.Substring(118);
                break;
            case "DC":
                ProcessRecord(data.Substring(4, 2), data.Substring(0, 22));
                data = data.Substring(22);
                break;
            case "0A":
            case "0D":
            case "0F":
            case "06":
            case "07":
            case "08":
            case "09":
            case "10":
            case "11":
            case "12":
                ProcessRecord(data.Substring(4, 2), data.Substring(0, 102));
                data = data.Substring(102);
                break;
        }
        // Whatever follows the first record is the key; entries matching it are taken out of all
        // three lists.
        if (data.Length <= 6)
        {
            return;
        }
        // The matches are found in full before any Remove call, so removing inside the loop works
        // on the filter's result rather than on the list being changed.
        foreach (Record2 item in eventRecords.FilterByLabel(data))
        {
            eventRecords.Remove(item);
        }
        foreach (Entry2 item2 in dimensionEntries.FilterByLabel(data))
        {
            dimensionEntries.Remove(item2);
        }
        foreach (ContentRecord item3 in contentRecords.CopyByName(data))
        {
            contentRecords.Remove(item3);
        }
    }

    public RecordList2 FindEntries(string name)
    {
        return contentRecords.CopyByName(name);
    }

    public RecordList LinkIndex()
    {
        return eventRecords.Copy();
    }

    public RecordList2 AllEntries()
    {
        return contentRecords.CopyParsed();
    }

    public EntryList2 AliasIndex()
    {
        return dimensionEntries.Copy();
    }

    public RecordList2 OpenEntries()
    {
        return contentRecords.CopyWithB();
    }

    public RecordList2 ClosedEntriesOnly()
    {
        return contentRecords.CopyByFlag(true);
    }

    public RecordList2 PendingEntries()
    {
        return contentRecords.CopyActive();
    }

    public RecordList2 DeletedEntries()
    {
        return contentRecords.CopyActiveByFlag(true);
    }

    public void ApplyRecords(string header, string label)
    {
        // How much of the header is read depends on its length, as in ParseHeaderRecord; the same
        // label is then removed from all three lists.
        ProcessRecord("00", header);
        foreach (ContentRecord item in contentRecords.CopyByName(label))
        {
            contentRecords.Remove(item);
        }
        foreach (Record2 item2 in eventRecords.FilterByLabel(label))
        {
            eventRecords.Remove(item2);
        }
        foreach (Entry2 item3 in dimensionEntries.FilterByLabel(label))
        {
            dimensionEntries.Remove(item3);
        }
    }

    public RecordList2 RetiredEntries()
    {
        return contentRecords.CopyExcludingFlag(true);
    }

    private void ProcessRecord(string code, string record)
    {
        // An unrecognised code does nothing. Codes 13-16 are accepted here, but the length
        // switches in Import, LoadRecords and RemoveRecords have no case for them and stop when
        // they meet one.
        switch (code)
        {
            case "00":
                ParseHeaderRecord(record);
                break;
            case "0B":
                AddEventRecord(record);
                break;
            case "17":
                AddStatusRecord(record);
                break;
            case "DC":
                AddDimensionRecord(record);
                break;
            case "F1":
            case "F5":
            case "F0":
            case "F3":
                AddLongRecord(code, record);
                break;
            case "F2":
            case "F4":
                AddLongRecord(code, record);
                break;
            case "05":
            case "06":
            case "07":
            case "08":
            case "09":
            case "0A":
            case "0C":
            case "0D":
            case "0F":
            case "10":
            case "11":
            case "12":
            case "13":
            case "14":
            case "15":
            case "16":
                AddShortRecord(code, record);
                break;
        }
    }

    /// <summary>
    /// Short layout: 0-3 hex id, 4-5 code, 6-11 hex number stored as a decimal string, 12-83 the
    /// identifier, 84-91 created, 92-99 updated, and 100-101 "01" for enabled. For example,
    /// "00000A" in characters 6-11 becomes the title "10".
    /// </summary>
    private void AddShortRecord(string code, string record)
    {
        // The 72 hex characters decode to 36 bytes. Each byte is taken as one character, giving a
        // 36-character Guid string; if that text is not a valid Guid, the Guid constructor throws
        // FormatException.
        byte[] bytes = HexCodec.ParseHex(record.Substring(12, 72));
        string text = null;
        short num = 0;
        for (num = 0; num < 36; num++)
        {
            text += (char)bytes[num];
        }
        Guid identifier = new Guid(text);
        contentRecords.AddRecord(Convert.ToInt32(record.Substring(0, 4), 16), code, Convert.ToInt32(record.Substring(6, 6), 16).ToString(), identifier, ParseTimestamp(record.Substring(84, 8)), ParseTimestamp(record.Substring(92, 8)), record.Substring(100, 2) == "01", record);
    }

    /// <summary>
    /// Reads the same layout as AddShortRecord, but sets the fields of a record from NewRecord one
    /// at a time instead of going through AddRecord.
    /// </summary>
    public ContentRecord BuildEntry(string record)
    {
        byte[] bytes = HexCodec.ParseHex(record.Substring(12, 72));
        string text = null;
        for (int i = 0; i < 36; i++)
        {
            text += (char)bytes[i];
        }
        Guid identifier = new Guid(text);
        ContentRecord entry = contentRecords.NewRecord();
        ((EntityBase)entry).SetId(Convert.ToInt32(record.Substring(0, 4), 16));
        ((EntityBase)entry).SetTitle(record.Substring(4, 2));
        entry.Title = Convert.ToInt32(record.Substring(6, 6), 16).ToString();
        entry.Identifier = identifier;
        entry.CreatedAt = ParseTimestamp(record.Substring(84, 8));
        entry.UpdatedAt = ParseTimestamp(record.Substring(92, 8));
        entry.IsEnabled = record.Substring(100, 2) == "01";
        ((EntityBase)entry).SetLabel(record);
        return entry;
    }

    /// <summary>
    /// Despite its name, reads the 112-character layout used by AddLongRecord: a 16-character raw
    /// title in 6-21, the identifier in 22-93, timestamps in 94-109 and the enabled flag in
    /// 110-111.
    /// </summary>
    public ContentRecord BuildShortEntry(string record)
    {
        byte[] bytes = HexCodec.ParseHex(record.Substring(22, 72));
        string text = null;
        for (int i = 0; i < 36; i++)
        {
            text += (char)bytes[i];
        }
        Guid identifier = new Guid(text);
        ContentRecord entry = contentRecords.NewRecord();
        ((EntityBase)entry).SetId(Convert.ToInt32(record.Substring(0, 4), 16));
        ((EntityBase)entry).SetTitle(record.Substring(4, 2));
        entry.Title = record.Substring(6, 16);
        entry.Identifier = identifier;
        entry.CreatedAt = ParseTimestamp(record.Substring(94, 8));
        entry.UpdatedAt = ParseTimestamp(record.Substring(102, 8));
        entry.IsEnabled = record.Substring(110, 2) == "01";
        ((EntityBase)entry).SetLabel(record);
        return entry;
    }

    /// <summary>
    /// Used for F0-F5. Unlike the short layout, characters 6-21 are kept as text rather than read
    /// as a number, which shifts every later field ten characters to the right.
    /// </summary>
    private void AddLongRecord(string code, string record)
    {
        byte[] bytes = HexCodec.ParseHex(record.Substring(22, 72));
        string text = null;
        for (int i = 0; i < 36; i++)
        {
            text += (char)bytes[i];
        }
        Guid identifier = new Guid(text);
        contentRecords.AddRecord(Convert.ToInt32(record.Substring(0, 4), 16), code, record.Substring(6, 16), identifier, ParseTimestamp(record.Substring(94, 8)), ParseTimestamp(record.Substring(102, 8)), record.Substring(110, 2) == "01", record);
    }

    /// <summary>
    /// Reads 0-3 as the id, 6-11 as a hex integer and 12-19 as a timestamp, 20 characters in all;
    /// AddStatusRecord differs only in the code it stores.
    /// </summary>
    private void AddEventRecord(string record)
    {
        eventRecords.AddRecord(Convert.ToInt32(record.Substring(0, 4), 16), "0B", Convert.ToInt32(record.Substring(6, 6), 16), ParseTimestamp(record.Substring(12, 8)), record);
    }

    private void AddStatusRecord(string record)
    {
        eventRecords.AddRecord(Convert.ToInt32(record.Substring(0, 4), 16), "17", Convert.ToInt32(record.Substring(6, 6), 16), ParseTimestamp(record.Substring(12, 8)), record);
    }

    private void AddDimensionRecord(string record)
    {
        // Reads a 22-character layout: id in 0-3, then hex fields at 8-11, 12-13, 14-15, 16-17 and
        // 18-21. Characters 4-7 are not read as numbers.
        dimensionEntries.AddEntry(Convert.ToInt32(record.Substring(0, 4), 16), "DC", Convert.ToInt32(record.Substring(8, 4), 16), Convert.ToInt32(record.Substring(12, 2), 16), Convert.ToInt32(record.Substring(14, 2), 16), Convert.ToInt32(record.Substring(16, 2), 16), Convert.ToInt32(record.Substring(18, 4), 16), record);
    }

    private void ParseHeaderRecord(string header)
    {
        // Convert.ToInt16 with base 16 reads four hex digits as a signed value, so "7FFF" gives
        // 32767 and "FFFF" gives -1. A header shorter than 20 characters throws.
        Origin = Convert.ToInt16(header.Substring(0, 4), 16);
        Offset = Convert.ToInt16(header.Substring(4, 4), 16);
        FirstSize = Convert.ToInt16(header.Substring(8, 4), 16);
        SecondSize = Convert.ToInt16(header.Substring(12, 4), 16);
        TotalSize = Convert.ToInt16(header.Substring(16, 4), 16);
        // Only a header of at least 36 characters, as Import passes, carries the extended fields.
        if (header.Length > 35)
        {
            ThirdOffset = Convert.ToInt16(header.Substring(20, 4), 16);
            FourthOffset = Convert.ToInt16(header.Substring(24, 4), 16);
            Limit = Convert.ToInt16(header.Substring(28, 4), 16);
            // Keeps Limit no lower than the two sizes together. For example, FirstSize 0x10 (16),
            // SecondSize 0x20 (32) and Limit 0x28 (40) give a Limit of 48.
            Limit = ((Limit >= FirstSize + SecondSize) ? Limit : (FirstSize + SecondSize));
            Flags = Convert.ToInt16(header.Substring(32, 2), 16);
            Mode = Convert.ToInt16(header.Substring(34, 2), 16);
        }
        else
        {
            ThirdOffset = 0;
            FourthOffset = 0;
            Limit = FirstSize;
            Flags = 255;
            Mode = 255;
        }
    }

    /// <summary>
    /// Reads 8 hex digits as whole seconds after the epoch built below and converts them to ticks
    /// at 10,000,000 per second. For example, "00015180" is 86400 seconds, one day after the epoch.
    /// Convert.ToInt32 makes digits from 80000000 upward negative, which gives dates before the
    /// epoch.
    /// </summary>
    internal DateTime ParseTimestamp(string value)
    {
        long num = 0L;
        num = Convert.ToInt32(value, 16);
        num *= 10000000;
        num += new DateTime(2007, 1, 1).Ticks;
        return new DateTime(num);
    }

    /// <summary>
    /// The inverse of ParseTimestamp: one day after the epoch gives 86400, which is "15180", padded
    /// to "00015180". Hex digits come out lowercase, and any fraction of a second is dropped by
    /// integer division.
    /// </summary>
    internal string FormatTimestamp(DateTime value)
    {
        long num = 0L;
        long num2 = 10000000L;
        DateTime dateTime = new DateTime(2007, 1, 1);
        // Only a value after the epoch is made relative to it; any other value keeps its full tick
        // count, and dividing that by 10,000,000 can give more than 8 hex digits.
        if ((value > dateTime) ? true : false)
        {
            num = value.Ticks - dateTime.Ticks;
        }
        else
        {
            num = value.Ticks;
        }
        num /= num2;
        // When the hex text is longer than 8 digits, Substring keeps the leading, most significant
        // eight.
        return Convert.ToString(num, 16).PadLeft(8, '0').Substring(0, 8);
    }

    /// <summary>
    /// Drops the three lists only when called from Dispose, and then marks the parser disposed; any
    /// later query or parse call that touches a list will throw NullReferenceException.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                eventRecords = null;
                contentRecords = null;
                dimensionEntries = null;
            }
        }
        disposed = true;
    }

    public void Dispose()
    {
        ReleaseResources(disposing: true);
        GC.SuppressFinalize(this);
    }
}
