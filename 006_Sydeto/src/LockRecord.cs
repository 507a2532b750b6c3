/*
 * Decodes a hex-text readout from a lock into header fields and a list of log entries, then
 * renders both as a plain-text report appended to the record's identifier. CreateCryptSlot reads
 * the fixed-position header fields into this object's state, while GetPlainOffset and GetSlotCount
 * find where the variable-length header ends and size the audit section from it. ProcessRecord
 * turns each record into a KeyAckEntry, numbering entries downward from the lock counter, and
 * WriteEntry prints them as tables. Finish writes the header summary, and its device-type, task
 * and setting checks read values that CreateCryptSlot must already have stored.
 */
using Sydeto.P10if;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;

/// <summary>
/// Every offset used below counts hex characters, not bytes, so a one-byte field spans two
/// characters of the input string.
/// </summary>
public class LockRecord : KeyAckRecord
{
    /// <summary>
    /// Character count of the header before the audit records: 208 fixed characters, a
    /// ten-character block per unit of the count at offset 208, two characters for that count and
    /// four for the audit count. It stays zero until GetPlainOffset or GetSlotCount sets it, so
    /// GetKeyLength returns zero before then.
    /// </summary>
    private int headerLength;

    /// <summary>
    /// 16-bit flag word from offset 148: bit 0 clear means the lock has a clock, bit 1 marks a
    /// clock error, bit 2 summer time, and bit 0x10 is reported as MF for device types 0x26, 0x28
    /// and 0x2B.
    /// </summary>
    private int setting;

    private string packetType;

    private string packetVariant;

    private string pcbCode;

    private string zoneId;

    private string task;

    private string programmingStatus;

    private string state;

    private string coreType;

    /// <summary>
    /// Held as "0xNN : name" text; later code tests its prefix with StartsWith, so the uppercase X2
    /// formatting from CreateCryptSlot is what lets "0x2B" match.
    /// </summary>
    private string deviceType;

    [NonSerialized]
    internal string SoftwareVersion;

    public LockRecord(string data)
        : base(data)
    {
    }

    protected override int GetEntryCount()
    {
        return 32;
    }

    protected override int GetKeyLength()
    {
        return headerLength;
    }

    /// <summary>
    /// 136 is 0x88, task 8 with the high bit set; Finish masks that bit off with 0x7F when choosing
    /// which count to report.
    /// </summary>
    protected override bool CanAcknowledge()
    {
        return GetTaskCode() == 136;
    }

    /// <summary>
    /// 147 is 0x93, task 19 with the high bit set, the same task for which Finish reports the error
    /// count.
    /// </summary>
    protected override bool IsKeyReady()
    {
        return GetTaskCode() == 147;
    }

    protected override PortKind CreateResult()
    {
        return PortKind.Value11;
    }

    /// <summary>
    /// Reads only stored state, so its text is meaningful only after CreateCryptSlot has filled the
    /// header fields; the report is appended to the existing identifier rather than replacing it.
    /// </summary>
    protected override void Finish()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine($"Device Type: {GetDeviceType()}");
        stringBuilder.AppendLine($"ProgrammingStatus: 0x{GetProgrammingStatus()}");
        // Only the state codes 82 and 86 have names; any other two-character code prints as
        // Unknown.
        stringBuilder.AppendLine($"State: 0x{GetState()} : {(GetState() == "82" ? "Factory" : GetState() == "86" ? "Programmed" : "Unknown")}");
        stringBuilder.AppendLine($"Task: 0x{GetTask()}");
        stringBuilder.AppendLine($"PacketType: 0x{GetPacketType()}");
        int num2 = GetPacketVersion();
        stringBuilder.AppendLine($"PacketTypeVersion: 0x{num2:X02}");
        stringBuilder.AppendLine($"DataVersionHard/Soft: {GetDataVersionHard()}/{GetDataVersionSoft()}");
        stringBuilder.AppendLine($"BlackListVersion: {GetBlacklistVersion()}");
        stringBuilder.AppendLine($"SerialNumber: {GetValue()}");
        stringBuilder.AppendLine($"ZoneID: 0x{GetZoneId()}");
        stringBuilder.AppendLine($"DST Version: {GetDstVersion()}");
        stringBuilder.AppendLine($"TaskId: {GetTaskId()}");
        stringBuilder.AppendLine($"LockCounter: {GetCounter()}");
        stringBuilder.AppendLine($"SW: {GetSoftwareVersion()}");
        stringBuilder.AppendLine($"PCBVersion: E{GetPcbVersion()}{ParseCode(GetPcbCode())}");
        stringBuilder.AppendLine($"CoreType: 0x{GetCoreType()}");
        stringBuilder.AppendLine($"LatestTime: {GetLatestTime()}");
        // A count of 255 is shown as All rather than as a number.
        stringBuilder.AppendLine($"TimeProfilecount: {(GetTimeProfileCount() == byte.MaxValue ? "All" : GetTimeProfileCount().ToString())}");
        stringBuilder.AppendLine($"Number of hard/soft access rights: {GetHardAccessRightCount()}/{GetSoftAccessRightCount()}");
        stringBuilder.AppendLine($"Number of blacklisted keys: {GetBlacklistedKeyCount()} / tokens {GetBlacklistedTokenCount()}");
        stringBuilder.AppendLine($"Setting: 0x{GetSetting():X04}");
        if (GetDeviceType().StartsWith("0x26") || GetDeviceType().StartsWith("0x28") || GetDeviceType().StartsWith("0x2B"))
        {
            stringBuilder.AppendLine($"MF detected {((GetSetting() & 0x10) == 16 ? "Yes" : "No")}");
        }
        stringBuilder.AppendLine($"LockHasClock: {HasClock()}");
        if (HasClock())
        {
            stringBuilder.AppendLine($"ClockInErrorState: {IsClockError()}");
        }
        stringBuilder.AppendLine($"SummerTime: {IsSummerTime()}");
        // Clearing bit 7 lets the plain and high-bit forms of a task share one branch, e.g. 0x88
        // and 0x08 both give 8; tasks other than 8, 9 and 19 add no count line.
        int num = GetTaskCode() & 0x7F;
        if (num == 8 || num == 9)
        {
            stringBuilder.AppendLine($"AuditTrailCount: {GetAuditTrailCount()}");
        }
        else if (num == 19)
        {
            stringBuilder.AppendLine($"Error count: {GetErrorCount()}");
        }
        base.SetIdentifier(base.GetIdentifier() + stringBuilder.ToString());
    }

    protected override void ProcessRecord(string record)
    {
        // Record layout: characters 0-2 hold the index flags, 2-10 the timestamp, 10-16 a code,
        // and kind-specific fields start at 16.
        KeyAckEntry entry = new KeyAckEntry();
        entry.SetIndex(Convert.ToInt32(record.Substring(0, 2), 16));
        // This flag comes from the packet type rather than from the record, so every entry in one
        // read gets the same value.
        entry.SetAcknowledged((GetPacketTypeId() & 0x40) == 64);
        // Bit 3 adds 1 and bit 4 adds 2, and only the sums 1 and 3 mark an entry expired, so the
        // result follows bit 3 alone; e.g. index 0x19 gives 3, expired, and kind 1.
        int num = 0;
        if ((entry.GetIndex() & 8) == 8)
        {
            num++;
        }
        if ((entry.GetIndex() & 0x10) == 16)
        {
            num += 2;
        }
        entry.SetExpired(num == 1 || num == 3);
        string timeText = record.Substring(2, 8);
        entry.SetValue(ParseTimestamp(timeText).ToString());
        entry.SetTimestamp(ParseTimestamp(timeText));
        entry.SetCode(Convert.ToInt32(record.Substring(10, 6), 16));
        // Entries are numbered downward from the lock counter that CreateCryptSlot stored as the
        // version: with counter 100 the first record gets priority 100, the next 99.
        int version = GetVersion();
        SetVersion(version - 1);
        entry.SetPriority(version);
        // The low three bits choose the layout; kinds other than 0 and 1 keep only the common
        // fields set above.
        int kind = entry.GetIndex() & 7;
        if (kind == 0)
        {
            ParseEventEntry(record, entry);
        }
        else if (kind == 1)
        {
            ParseStatusEntry(record, entry);
        }
        Entries.Add(PairFactory.Create<int, KeyAckEntry>(entry.GetIndex(), entry));
    }

    protected override void WriteEntry(int flags, KeyAckEntry entry)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine();
        // Bit 0x20 adds an extra line carrying the current version counter before the row.
        if ((flags & 0x20) > 0)
        {
            stringBuilder.AppendLine($"Keskeneräinen rivi Counterilla {GetVersion()}");
        }
        // Index remembers which table's header was written last, so a header is printed only when
        // the kind changes and consecutive rows of one kind share it; other kinds add only the
        // blank line.
        int index = flags & 7;
        if (index == 0)
        {
            if (Index != 0)
            {
                stringBuilder.AppendLine();
                stringBuilder.Append(TextFormatter.Center("Counter |", 1));
                stringBuilder.Append(TextFormatter.Center("Type |", 5));
                stringBuilder.Append(TextFormatter.Center("Time |", 28));
                stringBuilder.Append(TextFormatter.Center("KeyId |", 7));
                stringBuilder.Append(TextFormatter.Center("Status |", 2));
                stringBuilder.Append(TextFormatter.Center("KeyCounter |", 6));
                stringBuilder.Append(TextFormatter.Center("LockTemperature |", 5));
                // Voltage columns appear only for the three device types whose entries
                // ParseEventEntry fills with voltages, keeping header and rows aligned.
                if (GetDeviceType().StartsWith("0x26") || GetDeviceType().StartsWith("0x28") || GetDeviceType().StartsWith("0x2B"))
                {
                    stringBuilder.Append(TextFormatter.Center("Voltage1 |", 5));
                    stringBuilder.Append(TextFormatter.Center("Voltage2 |", 5));
                    stringBuilder.Append(TextFormatter.Center("Voltage3 |", 5));
                }
                stringBuilder.Append(TextFormatter.Center("IsLatestTime", 5));
                stringBuilder.AppendLine();
                Index = 0;
            }
            stringBuilder.Append($"{TextFormatter.Center(entry.GetPriority().ToString(), 13)} | ");
            stringBuilder.Append($"{TextFormatter.Center("0", 10)} | ");
            stringBuilder.Append($"{entry.GetTimestamp().ToString("dd.MM.yyyy.HH.mm.ss")} | ");
            stringBuilder.Append($"{entry.GetCode()} | ");
            stringBuilder.Append($"{entry.GetComment()} | ");
            stringBuilder.Append($"{TextFormatter.Center(entry.GetRetries().ToString(), 22)} | ");
            stringBuilder.Append($"{TextFormatter.Center(entry.GetKey(), 15)} ");
            if (GetDeviceType().StartsWith("0x26") || GetDeviceType().StartsWith("0x28") || GetDeviceType().StartsWith("0x2B"))
            {
                stringBuilder.Append($"| {TextFormatter.Center(entry.GetRemark() ?? "", 15)} |");
                stringBuilder.Append($"{TextFormatter.Center(entry.GetDetail() ?? "", 15)} |");
                stringBuilder.Append($"{TextFormatter.Center(entry.GetHint() ?? "", 15)} |");
            }
            stringBuilder.Append($"{TruncateTo(entry.GetExpired().ToString(), 20)} ");
        }
        else if (index == 1)
        {
            if (Index != 1)
            {
                stringBuilder.AppendLine();
                stringBuilder.Append(TextFormatter.Center("Counter |", 7));
                stringBuilder.Append(TextFormatter.Center("Type |", 5));
                stringBuilder.Append(TextFormatter.Center("Time |", 21));
                stringBuilder.Append(TextFormatter.Center("KeyId |", 8));
                stringBuilder.Append(TextFormatter.Center("TaskId |", 14));
                stringBuilder.Append(TextFormatter.Center("DstVersion |", 5));
                stringBuilder.Append(TextFormatter.Center("DataVersionSoft |", 5));
                stringBuilder.Append(TextFormatter.Center("DataVersionHard |", 5));
                stringBuilder.Append(TextFormatter.Center("BlackListVersion ", 5));
                stringBuilder.Append(TextFormatter.Center("IsLatestTime", 5));
                stringBuilder.AppendLine();
                Index = 1;
            }
            stringBuilder.Append($"{TextFormatter.Center(entry.GetPriority().ToString(), 13)} | ");
            stringBuilder.Append($"{TextFormatter.Center("1", 10)} | ");
            // Status rows print the entry value, which ProcessRecord set to the timestamp text,
            // whereas event rows format the timestamp directly.
            stringBuilder.Append($"{entry.GetValue()} | ");
            stringBuilder.Append($"{entry.GetCode()} | ");
            stringBuilder.Append($"{TruncateTo(entry.GetSequence().ToString("X2"), 20)} | ");
            stringBuilder.Append($"{TruncateTo(entry.GetAttempts().ToString(), 20)} | ");
            stringBuilder.Append($"{TruncateTo(entry.GetRank().ToString(), 28)} | ");
            stringBuilder.Append($"{TruncateTo(entry.GetWeight().ToString(), 27)} | ");
            stringBuilder.Append($"{TruncateTo(entry.GetBatch().ToString(), 20)} ");
            stringBuilder.Append($"{TruncateTo(entry.GetExpired().ToString(), 20)} ");
        }
        base.SetIdentifier(base.GetIdentifier() + stringBuilder.ToString());
    }

    protected override int GetPlainOffset(string data)
    {
        // Character 208 holds a two-hex-digit count of ten-character blocks; e.g. 03 gives 30, a
        // header length of 208+30+2+4 = 244, and the audit count read from characters 240-244,
        // which is both stored and returned.
        int num = Convert.ToInt32(data.Substring(208, 2), 16) * 10;
        headerLength = 208 + num + 2 + 4;
        int offset = Convert.ToInt32(data.Substring(208 + num + 2, 4), 16);
        SetAuditTrailCount(offset);
        return offset;
    }

    protected override int GetCryptOffset(string data)
    {
        // The error count sits at a fixed position, independent of the variable header length.
        int offset = Convert.ToInt32(data.Substring(210, 4), 16);
        SetErrorCount(offset);
        return offset;
    }

    protected override int GetSlotCount()
    {
        // Recomputes the header length from SourceKey with the same formula when GetPlainOffset
        // has not yet set it.
        if (headerLength == 0)
        {
            int num = Convert.ToInt32(SourceKey.Substring(208, 2), 16) * 10;
            headerLength = 208 + num + 2 + 4;
        }
        // Each audit record is 32 characters. For example, a header of 244 with 5 audit rows gives
        // 244 + 160 = 404.
        return headerLength + 32 * GetAuditTrailCount();
    }

    protected override KeyAckSlot CreatePlainSlot(string data)
    {
        // The values kept come from offsets 0, 4, 50 and 64; the slot length comes from the packet
        // version that CreateCryptSlot stores, not from this data.
        int start = Convert.ToInt32(data.Substring(0, 2), 16);
        Convert.ToInt32(data.Substring(2, 2), 16);
        int position = Convert.ToInt32(data.Substring(4, 2), 16);
        Convert.ToInt32(data.Substring(6, 8), 16);
        int cursor = Convert.ToInt32(data.Substring(50, 8), 16);
        Convert.ToInt32(data.Substring(58, 6), 16);
        int total = Convert.ToInt32(data.Substring(64, 4), 16);
        KeyAckSlot slot = new KeyAckSlot();
        slot.SetStart(start);
        slot.SetLength(GetPacketVersion());
        slot.SetPosition(position);
        slot.SetCursor(cursor);
        slot.SetTotal(total);
        return slot;
    }

    protected override KeyAckSlot CreateCryptSlot(string data)
    {
        // Each field is read from a fixed character offset, mostly as hex, and several are kept
        // both as text for the report and as the parsed number.
        SetPacketType(data.Substring(76, 2));
        SetPacketTypeId(Convert.ToInt32(GetPacketType(), 16));
        SetPacketVariant(data.Substring(78, 2));
        SetPacketVersion(Convert.ToInt32(GetPacketVariant(), 16));
        SetTask(data.Substring(80, 2));
        SetTaskCode(Convert.ToInt32(GetTask(), 16));
        SetTaskId(Convert.ToInt32(data.Substring(82, 8), 16));
        SetCounter(Convert.ToInt32(data.Substring(90, 8), 16));
        // Seeds the version with the lock counter; ProcessRecord then decrements it once per
        // record.
        SetVersion(GetCounter());
        SetBlacklistVersion(Convert.ToInt32(data.Substring(98, 4), 16));
        SetSoftwareVersion(Convert.ToInt32(data.Substring(106, 4), 16));
        SetPcbVersion(Convert.ToInt32(data.Substring(110, 4), 16));
        SetPcbCode(data.Substring(114, 2));
        SetPcbRevision(Convert.ToInt32(GetPcbCode(), 16));
        SetCoreType(data.Substring(116, 2));
        SetMode(ConfigMode.Value4);
        SetValue(Convert.ToInt32(data.Substring(136, 8), 16));
        SetZoneId(data.Substring(178, 4));
        SetZoneNumber(Convert.ToInt32(GetZoneId(), 16));
        SetDataVersionHard(Convert.ToInt32(data.Substring(144, 4), 16));
        SetSetting(Convert.ToInt32(data.Substring(148, 4), 16));
        // Example: setting 0x0006 gives a clock (bit 0 clear), a clock error and summer time, all
        // true.
        SetHasClock((GetSetting() & 1) != 1);
        SetClockError((GetSetting() & 2) == 2);
        SetSummerTime((GetSetting() & 4) == 4);
        SetDataVersionSoft(Convert.ToInt32(data.Substring(152, 4), 16));
        // State is stored twice: the text feeds the report and the number goes to SetStateCode.
        SetState(data.Substring(126, 2));
        SetStateCode(Convert.ToInt32(data.Substring(126, 2), 16));
        SetProgrammingStatus(data.Substring(128, 4));
        SetProgrammingStatusCode(Convert.ToInt32(GetProgrammingStatus(), 16));
        SetDstVersion(Convert.ToInt32(data.Substring(132, 4), 16));
        SetHardAccessRightCount(Convert.ToInt32(data.Substring(156, 2), 16));
        SetSoftAccessRightCount(Convert.ToInt32(data.Substring(158, 2), 16));
        SetBlacklistedKeyCount(Convert.ToInt32(data.Substring(160, 4), 16));
        SetBlacklistedTokenCount(Convert.ToInt32(data.Substring(164, 4), 16));
        SetLatestTime(ParseTimestamp(data.Substring(182, 8)).ToString());
        SetTimeProfileCount(Convert.ToInt32(data.Substring(190, 2), 16));
        // An undefined device byte still keeps its hex code, with eFobType.None as the name.
        int num = Convert.ToInt32(data.Substring(168, 2), 16);
        if (Enum.IsDefined(typeof(eFobType), num))
        {
            eFobType fobType = (eFobType)num;
            SetDeviceType($"0x{num:X2} : {EnumAttributes.GetAttribute<DisplayAttribute>(fobType).Name}");
        }
        else
        {
            SetDeviceType($"0x{num:X2} : {eFobType.None}");
        }
        KeyAckSlot slot = new KeyAckSlot();
        // The returned slot carries parsed header values, its length taken from the packet version
        // set just above.
        slot.SetStart(GetPacketTypeId());
        slot.SetLength(GetPacketVersion());
        slot.SetPosition(GetTaskCode());
        slot.SetCursor(GetValue());
        slot.SetTotal(GetZoneNumber());
        return slot;
    }

    private void ParseEventEntry(string record, KeyAckEntry entry)
    {
        // A zero key code gives 0x0000; otherwise the first four characters of the device type
        // prefix it, e.g. 0x26 and 1A give 0x261A, or 00 when the device type is four characters
        // or shorter.
        string keyCode = record.Substring(16, 2);
        string prefix = GetDeviceType().Length > 4 ? GetDeviceType().Substring(0, 4) : "00";
        entry.SetComment(keyCode == "00" ? "0x0000" : prefix + keyCode);
        entry.SetRetries(Convert.ToInt32(record.Substring(18, 6), 16));
        // Temperature in half-degree steps from -45: a raw 0x8C (140) gives 25.
        entry.SetKey((-45.0 + Convert.ToInt32(record.Substring(24, 2), 16) * 0.5).ToString());
        // Voltages scale a byte to the range 0-7 and keep the first three characters of the text,
        // e.g. 0x80 gives about 3.51 and so 3.5 with a period separator; any exception ends this
        // block, leaves the remaining voltage fields unset and lets parsing continue.
        try
        {
            if (GetDeviceType().StartsWith("0x26") || GetDeviceType().StartsWith("0x28") || GetDeviceType().StartsWith("0x2B"))
            {
                entry.SetRemark(((decimal)Convert.ToInt32(record.Substring(26, 2), 16) / 255m * 7m).ToString().Substring(0, 3));
                entry.SetDetail(((decimal)Convert.ToInt32(record.Substring(28, 2), 16) / 255m * 7m).ToString().Substring(0, 3));
                entry.SetHint(((decimal)Convert.ToInt32(record.Substring(30, 2), 16) / 255m * 7m).ToString().Substring(0, 3));
            }
        }
        catch (Exception)
        {
        }
        // Event entries are marked Pending and status entries Sent.
        entry.SetStage(KeyAckEntry.KeyAckState.Pending);
    }

    private void ParseStatusEntry(string record, KeyAckEntry entry)
    {
        // Status fields: one-byte sequence and attempts, then two-byte rank, weight and batch,
        // ending at character 32.
        string sequence = record.Substring(16, 2);
        string attempts = record.Substring(18, 2);
        string rank = record.Substring(20, 4);
        string weight = record.Substring(24, 4);
        string batch = record.Substring(28, 4);
        entry.SetSequence(Convert.ToInt32(sequence, 16));
        entry.SetAttempts(Convert.ToInt32(attempts, 16));
        entry.SetRank(Convert.ToInt32(rank, 16));
        entry.SetWeight(Convert.ToInt32(weight, 16));
        entry.SetBatch(Convert.ToInt32(batch, 16));
        entry.SetStage(KeyAckEntry.KeyAckState.Sent);
    }

    private int GetSetting()
    {
        return setting;
    }

    private void SetSetting(int value)
    {
        setting = value;
    }

    private string GetPacketType()
    {
        return packetType;
    }

    private void SetPacketType(string value)
    {
        packetType = value;
    }

    private string GetPacketVariant()
    {
        return packetVariant;
    }

    private void SetPacketVariant(string value)
    {
        packetVariant = value;
    }

    private string GetPcbCode()
    {
        return pcbCode;
    }

    private void SetPcbCode(string value)
    {
        pcbCode = value;
    }

    private string GetZoneId()
    {
        return zoneId;
    }

    private void SetZoneId(string value)
    {
        zoneId = value;
    }

    private string GetTask()
    {
        return task;
    }

    private void SetTask(string value)
    {
        task = value;
    }

    private string GetProgrammingStatus()
    {
        return programmingStatus;
    }

    private void SetProgrammingStatus(string value)
    {
        programmingStatus = value;
    }

    private string GetState()
    {
        return state;
    }

    private void SetState(string value)
    {
        state = value;
    }

    private string GetCoreType()
    {
        return coreType;
    }

    private void SetCoreType(string value)
    {
        coreType = value;
    }

    private string GetDeviceType()
    {
        return deviceType;
    }

    private void SetDeviceType(string value)
    {
        deviceType = value;
    }
}
