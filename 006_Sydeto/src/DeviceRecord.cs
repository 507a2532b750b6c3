/*
 * Parses one hex-encoded device record into header values, a text summary and a list of log
 * entries, then renders them as text appended to the record's identifier. The constructor hands
 * the whole string to KeyAckRecord, and these overrides supply the layout. CreatePlainSlot and
 * CreateCryptSlot read header fields at fixed offsets and return a slot built from them.
 * GetPlainOffset and GetCryptOffset read the count at 156 that GetSlotCount uses, ProcessRecord
 * parses each entry, and WriteEntry prints it. CreateCryptSlot fills the private text properties
 * and seeds the running counter, so it has to run before Finish, ProcessRecord and WriteEntry,
 * which read them.
 */
using System;
using System.ComponentModel.DataAnnotations;

/// <summary>
/// Every field is read as hex with Convert.ToInt32(text, 16), which throws FormatException on a
/// non-hex character. Substring throws ArgumentOutOfRangeException when the string is too short for
/// an offset.
/// </summary>
public class DeviceRecord : KeyAckRecord
{
    [NonSerialized]
    internal string rawPayload;

    public DeviceRecord(string data) : base(data)
    {
    }

    /// <summary>
    /// Returns the same kind as GetKind.
    /// </summary>
    protected override PortBase.PortKind CreateResult()
    {
        return PortBase.PortKind.Value10;
    }

    protected override int GetSlotCount()
    {
        // The audit trail count takes precedence: the error count is only used when it is zero or
        // less. For example 3 audit rows give 164 + 40 * 3 = 284, 2 errors give 164 + 32 * 2 = 228,
        // and both zero give 164.
        if (GetAuditTrailCount() > 0)
        {
            return 164 + 40 * GetAuditTrailCount();
        }
        if (GetErrorCount() > 0)
        {
            return 164 + 32 * GetErrorCount();
        }
        return 164;
    }

    public override PortBase.PortKind GetKind()
    {
        return PortBase.PortKind.Value10;
    }

    /// <summary>
    /// 143 is 0x8F. The value is the task code stored by whichever slot parser ran last.
    /// </summary>
    protected override bool CanAcknowledge()
    {
        return ((RecordBase)this).GetTaskCode() == 143;
    }

    /// <summary>
    /// 148 is 0x94, the same value Finish tests as the text "94".
    /// </summary>
    protected override bool IsKeyReady()
    {
        return ((RecordBase)this).GetTaskCode() == 148;
    }

    protected override int GetKeyLength()
    {
        return 160;
    }

    protected override int GetEntryCount()
    {
        return 40;
    }

    /// <summary>
    /// Reads the four characters at 156 and also stores them as the audit trail count, for example
    /// "0003" gives 3. GetSlotCount only sees this count after this method has run.
    /// </summary>
    protected override int GetPlainOffset(string data)
    {
        int offset = System.Convert.ToInt32(data.Substring(156, 4), 16);
        SetAuditTrailCount(offset);
        return offset;
    }

    /// <summary>
    /// Reads the same four characters as GetPlainOffset but stores them as the error count. Which
    /// of the two counts GetSlotCount finds nonzero depends on which offset method ran.
    /// </summary>
    protected override int GetCryptOffset(string data)
    {
        int offset = System.Convert.ToInt32(data.Substring(156, 4), 16);
        SetErrorCount(offset);
        return offset;
    }

    protected override KeyAckRecord.KeyAckSlot CreatePlainSlot(string data)
    {
        // Plain layout: one byte each for packet type, version and task at 0, 2 and 4, then
        // six-character ids at 6 and 12, and the soft and hard data versions at 54 and 58.
        SetPacketTypeId(System.Convert.ToInt32(data.Substring(0, 2), 16));
        SetPacketVersion(System.Convert.ToInt32(data.Substring(2, 2), 16));
        SetTaskCode(System.Convert.ToInt32(data.Substring(4, 2), 16));
        SetKeyId(System.Convert.ToInt32(data.Substring(6, 6), 16));
        SetSecondaryId(System.Convert.ToInt32(data.Substring(12, 6), 16));
        SetDataVersionSoft(System.Convert.ToInt32(data.Substring(54, 4), 16));
        SetDataVersionHard(System.Convert.ToInt32(data.Substring(58, 4), 16));
        // The slot is filled from the getters, so the setters above must run first for it to carry
        // this string's values.
        KeyAckRecord.KeyAckSlot slot = new KeyAckRecord.KeyAckSlot();
        slot.SetStart(((RecordBase)this).GetPacketTypeId());
        slot.SetLength(((RecordBase)this).GetPacketVersion());
        slot.SetPosition(((RecordBase)this).GetTaskCode());
        slot.SetMark(GetKeyId());
        slot.SetSpan(GetSecondaryId());
        slot.SetStep(GetDataVersionSoft());
        slot.SetLimit(GetDataVersionHard());
        return slot;
    }

    protected override KeyAckRecord.KeyAckSlot CreateCryptSlot(string data)
    {
        // Encrypted layout: the same header fields start at 76. The raw text of several fields is
        // kept so Finish can print it exactly as received.
        PacketTypeText = data.Substring(76, 2);
        SetPacketTypeId(System.Convert.ToInt32(PacketTypeText, 16));
        SubTypeText = data.Substring(78, 2);
        SetPacketVersion(System.Convert.ToInt32(SubTypeText, 16));
        TaskText = data.Substring(80, 2);
        SetTaskCode(System.Convert.ToInt32(TaskText, 16));
        KeyIdText = data.Substring(82, 6);
        SetKeyId(System.Convert.ToInt32(KeyIdText, 16));
        SetSecondaryId(System.Convert.ToInt32(data.Substring(88, 6), 16));
        SetDataVersionSoft(System.Convert.ToInt32(data.Substring(94, 4), 16));
        SetDataVersionHard(System.Convert.ToInt32(data.Substring(98, 4), 16));
        ZoneIdText = data.Substring(102, 4);
        SetZoneNumber(System.Convert.ToInt32(ZoneIdText, 16));
        ((PortBase)this).SetValue(System.Convert.ToInt32(data.Substring(144, 8), 16));
        // DstVersionText holds the four characters at 114 that become the blacklist version. The
        // DST version itself is the single byte at 120.
        DstVersionText = data.Substring(114, 4);
        SetBlacklistVersion(System.Convert.ToInt32(DstVersionText, 16));
        SetDstVersion(System.Convert.ToInt32(data.Substring(120, 2), 16));
        SetCounter(System.Convert.ToInt32(data.Substring(122, 8), 16));
        CounterText = data.Substring(122, 8);
        // This seeds the running counter that ProcessRecord decrements per entry. CounterText and
        // the counter read the same eight characters at 122.
        SetVersion(System.Convert.ToInt32(data.Substring(122, 8), 16));
        FlagsText = data.Substring(130, 4);
        SetSoftwareVersion(System.Convert.ToInt32(FlagsText, 16));
        // The PCB revision and PcbRevisionText read the same byte at 138.
        SetPcbRevision(System.Convert.ToInt32(data.Substring(138, 2), 16));
        SetPcbVersion(System.Convert.ToInt32(data.Substring(134, 4), 16));
        PcbRevisionText = data.Substring(138, 2);
        StateText = data.Substring(142, 2);
        SetStateCode(System.Convert.ToInt32(data.Substring(142, 2), 16));
        SetProgrammingStatusCode(System.Convert.ToInt32(data.Substring(152, 4), 16));
        ProgrammingStatusText = data.Substring(152, 4);
        ((RecordBase)this).SetReference(data.Substring(134, 10));
        ((RecordBase)this).SetMode(RecordBase.ConfigMode.Value4);
        SetHasClock(true);
        SetDeleted(false);
        SetBlocked(false);
        SetAvailable(true);
        SetChanged(false);
        // The latest time is stored as text from DateTime.ToString, so its format follows the
        // current culture.
        System.DateTime now = base.ParseTimestamp(data.Substring(106, 8));
        ((RecordBase)this).SetLatestTime(now.ToString());
        ((RecordBase)this).SetTimeProfileCount(System.Convert.ToInt32(data.Substring(118, 2), 16));
        SetStatusFlags(0);
        SetUseCount(0);
        SetRetryCount(0);
        SetEventCount(0);

        // The byte at 140 names the device type.
        var statusCode = Convert.ToInt32(data.Substring(140, 2), 16);
        // Both branches start the text with the hex code, so the "0x11" checks in Finish and
        // ProcessRecord depend only on this byte. For example "11" gives "0x11 : " followed by the
        // display name, or None when the value isn't a defined eFobType.
        if (Enum.IsDefined(typeof(Sydeto.P10if.eFobType), statusCode))
        {
            var fobType = (Sydeto.P10if.eFobType)statusCode;
            DeviceTypeText = $"0x{statusCode.ToString("X2")} : {EnumAttributes.GetAttribute<DisplayAttribute>(fobType).Name}";
        }
        else
        {
            DeviceTypeText = $"0x{statusCode.ToString("X2")} : {Sydeto.P10if.eFobType.None.ToString()}";
        }

        KeyAckRecord.KeyAckSlot slot = new KeyAckRecord.KeyAckSlot();
        slot.SetStart(((RecordBase)this).GetPacketTypeId());
        slot.SetLength(((RecordBase)this).GetPacketVersion());
        slot.SetPosition(((RecordBase)this).GetTaskCode());
        slot.SetMark(GetKeyId());
        slot.SetSpan(GetSecondaryId());
        slot.SetStep(GetDataVersionSoft());
        slot.SetLimit(GetDataVersionHard());
        return slot;
    }

    /// <summary>
    /// Builds a multi-line summary from the fields CreateCryptSlot stored. If DeviceTypeText is
    /// still null, StartsWith throws.
    /// </summary>
    protected override void Finish()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // Device type 0x11 gives K55 when the packet type is 1 and K50 otherwise. Any other type
        // gives K5.
        if (DeviceTypeText.StartsWith("0x11"))
        {
            if (((RecordBase)this).GetPacketTypeId() == 1)
            {
                stringBuilder.AppendLine("K55 Key");
            }
            else
            {
                stringBuilder.AppendLine("K50 Key");
            }
        }
        else
        {
            stringBuilder.AppendLine("K5 Key");
        }

        string programmingStatus = $"0x{ProgrammingStatusText}";
        stringBuilder.AppendLine($"ProgrammingStatus: {programmingStatus}");
        stringBuilder.AppendLine($"State: 0x{StateText}");
        stringBuilder.AppendLine($"Task: 0x{TaskText}");
        stringBuilder.AppendLine($"PacketType: 0x{PacketTypeText}");
        // The packet version prints as two uppercase hex digits. The data versions below print in
        // decimal.
        stringBuilder.AppendLine($"packetTypeVersion: {((RecordBase)this).GetPacketVersion().ToString("X02")}");
        stringBuilder.AppendLine($"Dataversion Hard/Soft: {GetDataVersionHard().ToString()}/{GetDataVersionSoft().ToString()}");
        stringBuilder.AppendLine($"BlackListVersion: {GetBlacklistVersion().ToString()}");
        stringBuilder.AppendLine($"DstVersion: {GetDstVersion()}");
        stringBuilder.AppendLine($"SerialNumber: {((PortBase)this).GetValue()}");
        stringBuilder.AppendLine($"ZoneId: 0x{ZoneIdText}");
        stringBuilder.AppendLine($"keyId: 0x{KeyIdText}");
        // Prints "E", the decimal PCB version, and then ParseCode's rendering of the revision
        // byte.
        stringBuilder.AppendLine($"PCBVersion: E{GetPcbVersion()}{base.ParseCode(PcbRevisionText)}");
        stringBuilder.AppendLine($"Device type: {DeviceTypeText}");

        string logText = IsLoggingEnabled() ? "Tekee lokia" : "Ei tee lokia.";
        stringBuilder.AppendLine(string.Format("Bittivektorit: {0} {1}. {2 }", GetAttributes(), GetStatusFlags(), logText));
        stringBuilder.AppendLine($"SW: {GetSoftwareVersion()}");
        stringBuilder.AppendLine($"Counter: {GetCounter()}");
        stringBuilder.AppendLine($"LatestTime: {((RecordBase)this).GetLatestTime()}");

        // Compares the raw task text, which is equivalent to task code 148, the IsKeyReady value.
        // That case shows the error count instead of the time profile count.
        if (TaskText == "94")
        {
            stringBuilder.AppendLine($"Error count: {GetErrorCount()}");
        }
        else
        {
            stringBuilder.AppendLine($"TimeProfilecount: {((RecordBase)this).GetTimeProfileCount()}");
        }

        // Masking off the top bit matches both 0x0F and 0x8F: 143 & 0x7F = 15.
        if ((((RecordBase)this).GetTaskCode() & 0x7F) == 15)
        {
            stringBuilder.AppendLine($"AuditTrailCount {GetAuditTrailCount()}:");
        }

        // Appends to whatever the identifier already holds. WriteEntry appends the same way, so
        // calling it again adds the text again.
        base.SetIdentifier(base.GetIdentifier() + stringBuilder.ToString());
    }

    protected override void ProcessRecord(string data)
    {
        // Each entry string starts with one byte that serves as both the index and the flag bits.
        KeyAckRecord.KeyAckEntry entry = new KeyAckRecord.KeyAckEntry();
        entry.SetIndex(Convert.ToInt32(data.Substring(0, 2), 16));
        // The Entries key below is this whole byte, flag bits included, while the type is only its
        // low three bits.
        int flags = Convert.ToInt32(data.Substring(0, 2), 16);
        entry.SetAcknowledged((flags & 0x40) == 0x40);
        // Bit 0x08 adds 1 and bit 0x10 adds 2, and only totals of 2 or 3 count as expired, so the
        // result follows 0x10 alone. For example 0x18 gives 3, which is expired, and 0x08 gives 1,
        // which is not.
        int expiryBits = 0;
        if ((flags & 0x08) == 0x08)
        {
            expiryBits++;
        }
        if ((flags & 0x10) == 0x10)
        {
            expiryBits += 2;
        }
        entry.SetExpired(expiryBits == 2 || expiryBits == 3);

        // Bit 0x20 is only read from software version 119 for other devices, or from 2024 for type
        // 0x11. Below those versions SetVerified is not called.
        if ((!DeviceTypeText.StartsWith("0x11") && GetSoftwareVersion() >= 119) || (DeviceTypeText.StartsWith("0x11") && GetSoftwareVersion() >= 2024))
        {
            entry.SetVerified((flags & 0x20) == 0x20);
        }

        string timestampText = data.Substring(2, 8);
        entry.SetValue(base.ParseTimestamp(timestampText).ToString());
        entry.SetTimestamp(base.ParseTimestamp(timestampText));
        // The running counter comes from the value at 122 that CreateCryptSlot seeded. Each entry
        // gets the value before the decrement, so a seed of 100 gives 100, then 99, then 98.
        int counter = base.GetVersion();
        SetVersion(counter - 1);
        entry.SetRetries(counter);
        string rankText = data.Substring(14, 4);
        string weightText = data.Substring(18, 4);
        string batchText = data.Substring(22, 4);
        entry.SetRank(Convert.ToInt32(rankText, 16));
        entry.SetWeight(Convert.ToInt32(weightText, 16));
        entry.SetBatch(Convert.ToInt32(batchText, 16));
        // For types 0 and 1 the helper sets this again from the same six characters at 34.
        string priorityText = data.Substring(34, 6);
        entry.SetPriority(Convert.ToInt32(priorityText, 16));
        // Types 3 to 7 get no type-specific fields but are still added.
        switch (entry.GetIndex() & 7)
        {
            case 0:
                ParseKeyEntry(data, entry);
                break;
            case 1:
                ParseLockProgrammingEntry(data, entry);
                break;
            case 2:
                ParseKeyProgrammingEntry(data, entry);
                break;
        }

        Entries.Add(PairFactory.Create<int, KeyAckRecord.KeyAckEntry>(entry.GetIndex(), entry));
    }

    /// <summary>
    /// Prints one entry as a table row, chosen by kind &amp; 7. Index keeps the last type whose
    /// header was printed, so kinds 0, 0, 1 give header 0, two rows, header 1, one row. Kinds 3 to
    /// 7 add only the blank line and the optional marker.
    /// </summary>
    protected override void WriteEntry(int kind, KeyAckRecord.KeyAckEntry entry)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.AppendLine();

        // The marker shows the record's current running counter, not this entry's own counter
        // value.
        if (entry.GetAcknowledged())
        {
            sb.AppendLine($"Keskeneräinen rivi Counterilla {base.GetVersion()}");
        }

        switch (kind & 7)
        {
            case 0:
                if (Index != 0)
                {
                    sb.AppendLine();
                    sb.Append(TextFormatter.Center("Counter |", 1));
                    sb.Append(TextFormatter.Center("Type |", 2));
                    sb.Append(TextFormatter.Center("Status |", 11));
                    sb.Append(TextFormatter.Center("Lock Serial |", 6));
                    sb.Append(TextFormatter.Center("Lock Counter | ", 2));
                    sb.Append(TextFormatter.Center("Time | ", 18));
                    sb.Append(TextFormatter.Center("Dataver Soft | ", 2));
                    sb.Append(TextFormatter.Center("DataVer Hard | ", 2));
                    sb.Append(TextFormatter.Center("BlackList Version | ", 2));
                    sb.Append(TextFormatter.Center("Key Temperature |", 2));
                    sb.Append(TextFormatter.Center("Log disabled |", 2));
                    sb.Append(TextFormatter.Center("isLatestTime", 2));
                    sb.AppendLine();
                    Index = 0;
                }

                // The values fill the header columns in order: rank under Dataver Soft, weight
                // under DataVer Hard, batch under BlackList Version, the key text under Key
                // Temperature, verified under Log disabled and expired under isLatestTime.
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetRetries().ToString(), 10)));
                sb.Append(string.Format("{0}", TextFormatter.Center("Key |", 5)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetComment(), 10)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetSlot().ToString(), 10)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetPriority().ToString(), 25)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetValue(), 2)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetRank().ToString(), 25)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetWeight().ToString(), 25)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetBatch().ToString(), 30)));
                sb.Append(string.Format("{0}", TextFormatter.Center(entry.GetKey().ToString(), 25)));
                sb.Append(string.Format("{0}", TextFormatter.Center(entry.GetVerified().ToString(), 5)));
                sb.Append(string.Format("{0}", TextFormatter.Center(entry.GetExpired().ToString(), 5)));
                break;
            case 1:
                if (Index != 1)
                {
                    sb.AppendLine();
                    sb.Append(TextFormatter.Center("Counter |", 1));
                    sb.Append(TextFormatter.Center("Type   |", 5));
                    sb.Append(TextFormatter.Center("Dst Version |", 10));
                    sb.Append(TextFormatter.Center("Lock Serial |", 6));
                    sb.Append(TextFormatter.Center("Lock Counter | ", 2));
                    sb.Append(TextFormatter.Center("Time | ", 18));
                    sb.Append(TextFormatter.Center("Dataver Soft | ", 2));
                    sb.Append(TextFormatter.Center("DataVer Hard | ", 2));
                    sb.Append(TextFormatter.Center("BlackList Version | ", 2));
                    sb.Append(TextFormatter.Center("Log disabled |", 2));
                    sb.Append(TextFormatter.Center("isLatestTime", 2));
                    sb.AppendLine();
                    Index = 1;
                }

                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetRetries().ToString(), 10)));
                sb.Append(string.Format("{0}| ", "LockProg"));
                // The attempts value (the byte at 10) fills the Dst Version column.
                sb.Append(string.Format("{0}| ", TextFormatter.Center(entry.GetAttempts().ToString(), 10)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetSlot().ToString(), 10)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetPriority().ToString(), 25)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetValue(), 2)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetRank().ToString(), 25)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetWeight().ToString(), 25)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetBatch().ToString(), 30)));
                sb.Append(string.Format("{0}", TextFormatter.Center(entry.GetVerified().ToString(), 5)));
                sb.Append(string.Format("{0}", TextFormatter.Center(entry.GetExpired().ToString(), 5)));
                break;
            case 2:
                if (Index != 2)
                {
                    sb.AppendLine();
                    sb.Append(TextFormatter.Center("Counter |", 1));
                    sb.Append(TextFormatter.Center("Type   |", 5));
                    sb.Append(TextFormatter.Center("Time | ", 18));
                    sb.Append(TextFormatter.Center("Dataver Soft | ", 2));
                    sb.Append(TextFormatter.Center("DataVer Hard | ", 2));
                    sb.Append(TextFormatter.Center("BlackList Version | ", 2));
                    sb.Append(TextFormatter.Center("Key Temperature |", 2));
                    sb.Append(TextFormatter.Center("Log disabled |", 2));
                    sb.Append(TextFormatter.Center("isLatestTime", 2));
                    sb.AppendLine();
                    Index = 2;
                }

                // This layout has no serial or lock counter columns, so the time follows the type
                // directly.
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetRetries().ToString(), 10)));
                sb.Append("KeyProg | ");
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetValue(), 2)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetRank().ToString(), 25)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetWeight().ToString(), 25)));
                sb.Append(string.Format("{0}|", TextFormatter.Center(entry.GetBatch().ToString(), 30)));
                sb.Append(string.Format("{0}", TextFormatter.Center(entry.GetKey().ToString(), 25)));
                sb.Append(string.Format("{0}", TextFormatter.Center(entry.GetVerified().ToString(), 5)));
                sb.Append(string.Format("{0}", TextFormatter.Center(entry.GetExpired().ToString(), 5)));
                break;
        }

        base.SetIdentifier(base.GetIdentifier() + sb.ToString());
    }

    /// <summary>
    /// These hold raw hex substrings taken in CreateCryptSlot, and Finish and the entry parsers
    /// read them later. They stay null until CreateCryptSlot runs.
    /// </summary>
    private string FlagsText { get; set; }

    private string PcbRevisionText { get; set; }

    private string StateText { get; set; }

    private string CounterText { get; set; }

    private string ProgrammingStatusText { get; set; }

    private string ZoneIdText { get; set; }

    private string PacketTypeText { get; set; }

    private string SubTypeText { get; set; }

    private string TaskText { get; set; }

    private string KeyIdText { get; set; }

    private string DeviceTypeText { get; set; }

    private string DstVersionText { get; set; }

    /// <summary>
    /// Type 0 entries: the temperature byte at 10, the status byte at 12, an eight-character serial
    /// at 26 and a six-character lock counter at 34.
    /// </summary>
    private void ParseKeyEntry(string data, KeyAckRecord.KeyAckEntry entry)
    {
        string temperatureText = data.Substring(10, 2);
        string statusText = data.Substring(12, 2);
        string serialText = data.Substring(26, 8);
        string lockCounterText = data.Substring(34, 6);
        // The prefix is the "0xNN" start of the device type text. So status "03" on device type
        // 0x11 gives the comment "0x1103", while status "00" always gives "0x0000".
        string prefix = (DeviceTypeText.Length > 4 ? DeviceTypeText.Substring(0, 4) : "00");
        switch (statusText)
        {
            case "00":
                entry.SetComment("0x0000");
                break;
            default:
                entry.SetComment(prefix + statusText);
                break;
        }

        // Half-degree steps from -45: 0x8A (138) gives -45 + 69 = 24, 0x00 gives -45 and 0xFF
        // gives 82.5. Converting the double to text uses the current culture's decimal separator.
        entry.SetKey((-45.0 + Convert.ToInt32(temperatureText, 16) * 0.5).ToString());
        entry.SetSlot(Convert.ToInt32(serialText, 16));
        entry.SetPriority(Convert.ToInt32(lockCounterText, 16));
    }

    private void ParseLockProgrammingEntry(string data, KeyAckRecord.KeyAckEntry entry)
    {
        // Type 1 entries put the byte at 10 into Attempts and read the serial and lock counter at
        // the same offsets as type 0.
        string dstVersionText = data.Substring(10, 2);
        entry.SetAttempts(Convert.ToInt32(dstVersionText, 16));
        string serialText = data.Substring(26, 8);
        entry.SetSlot(Convert.ToInt32(serialText, 16));
        string lockCounterText = data.Substring(34, 6);
        entry.SetPriority(Convert.ToInt32(lockCounterText, 16));
    }

    /// <summary>
    /// Type 2 entries read the temperature and status like type 0 but not the serial or lock
    /// counter.
    /// </summary>
    private void ParseKeyProgrammingEntry(string data, KeyAckRecord.KeyAckEntry entry)
    {
        string temperatureText = data.Substring(10, 2);
        entry.SetKey((-45.0 + Convert.ToInt32(temperatureText, 16) * 0.5).ToString());
        string statusText = data.Substring(12, 2);
        switch (statusText)
        {
            case "00":
                entry.SetComment("0x0000");
                break;
            default:
                // Uses a fixed "1a" prefix rather than the device-type prefix used for type 0
                // entries.
                entry.SetComment("1a" + statusText);
                break;
        }

        // Only this entry type sets a stage.
        entry.SetStage(KeyAckRecord.KeyAckEntry.KeyAckState.Confirmed);
    }
}
