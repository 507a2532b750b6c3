/*
 * Parses upper-case hexadecimal text messages into records. ShortRecord reads a fixed
 * 164-character header and, for one task code, a trail of 30-character entries. LongRecord reads a
 * header, a list of 10-character slot pairs, and then either 28-character entries or 32-character
 * named items, with offsets chosen by software version. Each constructor hands the message to
 * SetLabel, which stores fields through RecordBase setters, and values stored earlier (task code,
 * counts, pair count) decide where later reads happen. Entries whose flags have bit 32768 set are
 * skipped but still use up one counter value.
 */
using System;

//*******************************************************************************************
/// <summary>
/// Record with a 164 character header followed by entries of 30 characters.
/// </summary>
public class ShortRecord : RecordBase
{
    /// <summary>
    /// Filled only when the task code is 143 and the message holds every announced entry.
    /// </summary>
    public EntryList Records = new EntryList();

    //---------------------------------------------------------------------------------------
    public ShortRecord(String aInMessage)
    {
        SetLabel(aInMessage.ToUpper());
    }
    #region override RecordBase abstracts
    //-----------------------------------------------------------------------------------
    public override PortBase.PortKind GetKind()
    {
        return (PortBase.PortKind.Value8);
    }
    //-----------------------------------------------------------------------------------
    /// <summary>
    /// Reads the header fields and the entry list from the message.
    /// </summary>
    public override void SetLabel(String aInMessage)
    {
        // Value is reset before the length check, so a message shorter than 164 characters leaves
        // value zero and every other field untouched.
        SetValue(0);
        if (aInMessage.Length < 164)
            return;

        // Every field is hexadecimal text at a fixed offset; a non-hex character makes
        // Convert.ToInt32 throw FormatException, leaving the fields read so far already set.
        SetPacketTypeId(System.Convert.ToInt32(aInMessage.Substring(76, 2), 16));
        SetPacketVersion(System.Convert.ToInt32(aInMessage.Substring(78, 2), 16));
        SetTaskCode(System.Convert.ToInt32(aInMessage.Substring(80, 2), 16));
        SetKeyId(System.Convert.ToInt32(aInMessage.Substring(82, 2), 16));
        SetSecondaryId(System.Convert.ToInt32(aInMessage.Substring(88, 6), 16));
        SetDataVersionSoft(System.Convert.ToInt32(aInMessage.Substring(94, 4), 16));
        SetDataVersionHard(System.Convert.ToInt32(aInMessage.Substring(98, 4), 16));

        // Zone number is read only for a non-zero packet type, and message length (below) only for
        // packet type zero; the other one is stored as 0.
        if (GetPacketTypeId() != 0)
            SetZoneNumber(System.Convert.ToInt32(aInMessage.Substring(102, 4), 16));
        else
            SetZoneNumber(0);

        // Eight hex digits can come out negative: "FFFFFFFF" gives -1.
        SetValue(System.Convert.ToInt32(aInMessage.Substring(144, 8), 16));
        SetBlacklistVersion(System.Convert.ToInt32(aInMessage.Substring(114, 4), 16));

        if (GetPacketTypeId() != 0)
            SetMessageLength(0);
        else
            SetMessageLength(System.Convert.ToInt32(aInMessage.Substring(118, 4), 16));

        SetCounter(System.Convert.ToInt32(aInMessage.Substring(122, 8), 16));
        SetSoftwareVersion(System.Convert.ToInt32(aInMessage.Substring(130, 4), 16));
        SetPcbVersion(System.Convert.ToInt32(aInMessage.Substring(134, 4), 16));
        SetPcbRevision(System.Convert.ToInt32(aInMessage.Substring(138, 2), 16));
        SetStateCode(System.Convert.ToInt32(aInMessage.Substring(142, 2), 16));
        SetProgrammingStatusCode(System.Convert.ToInt32(aInMessage.Substring(152, 4), 16));
        // Holds the same ten characters that the PCB version, PCB revision and state code are
        // parsed from, kept as text.
        SetReference(aInMessage.Substring(134, 10));
        SetMode(RecordBase.ConfigMode.Value3);
        SetHasClock(true);
        SetDeleted(false);
        SetBlocked(false);
        SetAvailable(true);
        SetChanged(false);
        SetStatusFlags(0);
        SetUseCount(0);
        SetRetryCount(0);
        SetEventCount(0);
        // Header-only length; for task codes other than 143 the method returns before raw text is
        // set and before any entry is read.
        SetLength(164);
        SetErrorCount(0);
        SetAuditTrailCount(0);
        string entryText = "";

        // Offset 156 holds the audit trail count for task 143 and the error count for task 148;
        // any other task code leaves both counts at 0.
        if (GetTaskCode() == 143)
        {
            SetAuditTrailCount(System.Convert.ToInt32(aInMessage.Substring(156, 4), 16));
        }
        else
        {
            if (GetTaskCode() == 148)
                SetErrorCount(System.Convert.ToInt32(aInMessage.Substring(156, 4), 16));
            return;
        }

        // Entries start at offset 160, 30 characters each. For a count of 2 the message needs 224
        // characters; entry text is then 60 characters and length is 224. If it is shorter, the
        // count drops to 0 and length stays 164, so the loop below does nothing.
        if (aInMessage.Length < 164 + GetAuditTrailCount() * 30)
        {
            SetAuditTrailCount(0);
            SetLength(164 + GetAuditTrailCount() * 30);
        }
        else
        {
            entryText = aInMessage.Substring(160, GetAuditTrailCount() * 30);
            SetLength(164 + GetAuditTrailCount() * 30);
        }

        SetRawText(aInMessage.Substring(0, GetLength()));
        // The counter starts at the header counter and goes down by one per entry, including
        // skipped ones. With counter 10 and three entries where the middle one is flagged, the
        // kept entries get 10 and 8.
        int counter = GetCounter();
        for (int index = 0; index < GetAuditTrailCount(); index++)
        {
            // Entry layout: 0-7 start, 8-15 end, 16-23 label text kept as-is, 24-25 level, 26-29
            // flags.
            int startValue = System.Convert.ToInt32(entryText.Substring(0, 8), 16);
            int endValue = System.Convert.ToInt32(entryText.Substring(8, 8), 16);
            string entryLabel = entryText.Substring(16, 8);
            int level = System.Convert.ToInt32(entryText.Substring(24, 2), 16);
            int flags = System.Convert.ToInt32(entryText.Substring(26, 4), 16);

            // Post-decrement passes the current counter to the entry and then lowers it for the
            // next one.
            if ((flags & 32768) == 32768)
                counter--;
            else
                Records.Add(new Entry(flags, GetKeyId(), entryLabel, endValue, counter--, startValue, level, false));

            // Drops the consumed 30 characters so every entry is read from offset 0.
            entryText = entryText.Substring(30);
        }
        SetRawText(aInMessage.Substring(0, GetLength()));
    }
    //---------------------------------------------------------------------------------------
    #endregion
}
//*******************************************************************************************
/// <summary>
/// Record with a longer header, a slot list, an entry list and named items.
/// </summary>
public class LongRecord : RecordBase
{
    /// <summary>
    /// Filled from the pair list on every parse that passes the length check.
    /// </summary>
    public SlotList Slots = new SlotList();
    /// <summary>
    /// Filled only for task code 136 when the software version is at most 500 or at least 711.
    /// </summary>
    public EntryList Records = new EntryList();
    /// <summary>
    /// Filled only for task code 147 under the same version rule.
    /// </summary>
    public ItemList2 Extras = new ItemList2();
    //---------------------------------------------------------------------------------------
    public LongRecord(String aInMessage)
    {
        SetLabel(aInMessage.ToUpper());
    }
    #region override RecordBase abstracts
    //-----------------------------------------------------------------------------------
    public override PortBase.PortKind GetKind()
    {
        return (PortBase.PortKind.Value7);
    }
    //-----------------------------------------------------------------------------------
    /// <summary>
    /// Reads the header fields, the slots, the entries and the named items from the message.
    /// </summary>
    public override void SetLabel(string aInMessage)
    {
        SetValue(0);
        // Shorter messages leave only value reset to zero.
        if (aInMessage.Length < 178)
            return;

        SetPacketTypeId(System.Convert.ToInt32(aInMessage.Substring(76, 2), 16));
        SetPacketVersion(System.Convert.ToInt32(aInMessage.Substring(78, 2), 16));
        SetTaskCode(System.Convert.ToInt32(aInMessage.Substring(80, 2), 16));
        SetTaskId(System.Convert.ToInt32(aInMessage.Substring(82, 8), 16));
        SetValue(System.Convert.ToInt32(aInMessage.Substring(136, 8), 16));
        SetSecondaryId(System.Convert.ToInt32(aInMessage.Substring(58, 6), 16));

        if (GetPacketTypeId() != 0)
            SetZoneNumber(System.Convert.ToInt32(aInMessage.Substring(178, 4), 16));
        else
            SetZoneNumber(0);

        SetDataVersionHard(System.Convert.ToInt32(aInMessage.Substring(144, 4), 16));
        SetDataVersionSoft(System.Convert.ToInt32(aInMessage.Substring(152, 4), 16));
        SetHardAccessRightCount(System.Convert.ToInt32(aInMessage.Substring(156, 2), 16));
        SetSoftAccessRightCount(System.Convert.ToInt32(aInMessage.Substring(158, 2), 16));
        SetBlacklistedKeyCount(System.Convert.ToInt32(aInMessage.Substring(160, 4), 16));
        SetBlacklistedTokenCount(System.Convert.ToInt32(aInMessage.Substring(164, 4), 16));
        // Parsed as a 16-bit value and widened, so "8000" becomes -32768; the bit tests below only
        // look at low bits and are unaffected.
        SetAttributes((int)System.Convert.ToInt16(aInMessage.Substring(148, 4), 16));
        SetCounter(System.Convert.ToInt32(aInMessage.Substring(90, 8), 16));
        SetBlacklistVersion(System.Convert.ToInt32(aInMessage.Substring(98, 4), 16));

        if (GetPacketTypeId() != 0)
            SetMessageLength(0);
        else
            SetMessageLength(System.Convert.ToInt32(aInMessage.Substring(102, 4), 16));

        SetSoftwareVersion(System.Convert.ToInt32(aInMessage.Substring(106, 4), 16));
        SetPcbVersion(System.Convert.ToInt32(aInMessage.Substring(110, 4), 16));
        SetPcbRevision(System.Convert.ToInt32(aInMessage.Substring(114, 2), 16));
        SetExtraValue(System.Convert.ToInt32(aInMessage.Substring(118, 4), 16));

        char kind;
        // "FF" maps to 'A'; any other byte becomes the character with that code, so "42" gives
        // 'B'.
        if (aInMessage.Substring(120, 2).CompareTo("FF") == 0)
            kind = 'A';
        else
            kind = System.Convert.ToChar(System.Convert.ToInt16(aInMessage.Substring(120, 2), 16));
        SetTypeChar(kind);
        SetStateCode(System.Convert.ToInt32(aInMessage.Substring(126, 2), 16));
        SetProgrammingStatusCode(System.Convert.ToInt32(aInMessage.Substring(128, 4), 16));
        SetDstVersion(System.Convert.ToInt32(aInMessage.Substring(132, 4), 16));

        // Versions up to 500 or from 711 take the pair count at 208 with pairs from 210; versions
        // 501 to 710 take it at 168 with pairs from 170. Version 600 reads the count at 168.
        if (GetSoftwareVersion() <= 500 || GetSoftwareVersion() >= 711)
            SetPairCount(System.Convert.ToInt32(aInMessage.Substring(208, 2), 16));
        else
            SetPairCount(System.Convert.ToInt32(aInMessage.Substring(168, 2), 16));

        // Sixteen characters of raw text from offset 110, overlapping fields already parsed.
        SetReference(aInMessage.Substring(110, 16));
        // Logging is on when bit 8192 is clear; extended attributes are on when bit 32 is set.
        SetLoggingEnabled(!((GetAttributes() & 8192) == 8192));
        SetMode(RecordBase.ConfigMode.Value3);
        SetHasClock(false);
        SetDeleted(false);
        SetBlocked(false);
        SetExtendedAttributes((GetAttributes() & 32) == 32);
        SetAvailable(true);
        SetChanged(false);
        SetStatusFlags(0);
        SetUseCount(0);
        SetRetryCount(0);
        SetEventCount(0);
        SetAuditTrailCount(0);
        string slotText = "";
        string entryText = "";

        if (GetSoftwareVersion() <= 500 || GetSoftwareVersion() >= 711)
        {
            // The count sits right after the pair list and the entries start four characters
            // later. With 3 pairs and 2 entries the count is at 240, the entries span 244 to 299,
            // and 308 characters are needed and stored as length. If the message is shorter, the
            // count drops to 0 and length becomes 248.
            if (GetTaskCode() == 136)
            {
                SetAuditTrailCount(System.Convert.ToInt32(aInMessage.Substring(210 + GetPairCount() * 10, 4), 16));
                if (aInMessage.Length < 222 + GetPairCount() * 10 + GetAuditTrailCount() * 28)
                {
                    SetAuditTrailCount(0);
                    SetLength(218 + GetPairCount() * 10 + GetAuditTrailCount() * 28);
                }
                else
                {
                    entryText = aInMessage.Substring(214 + GetPairCount() * 10, GetAuditTrailCount() * 28);
                    SetLength(222 + GetPairCount() * 10 + GetAuditTrailCount() * 28);
                }
            }
            else if (GetTaskCode() == 147)
            {
                // Same layout as above, but each named item is 32 characters and the count is the
                // error count.
                SetErrorCount(System.Convert.ToInt32(aInMessage.Substring(210 + GetPairCount() * 10, 4), 16));
                if (aInMessage.Length < 222 + GetPairCount() * 10 + GetErrorCount() * 32)
                {
                    SetErrorCount(0);
                    SetLength(218 + GetPairCount() * 10 + GetErrorCount() * 32);
                }
                else
                {
                    entryText = aInMessage.Substring(214 + GetPairCount() * 10, GetErrorCount() * 32);
                    SetLength(222 + GetPairCount() * 10 + GetErrorCount() * 32);
                }
            }
            else
            {
                // Other task codes read no count, so no entries or items follow the pairs.
                SetLength(218 + GetPairCount() * 10);
            }
            // Substring throws ArgumentOutOfRangeException if the message is shorter than the
            // computed length, for example fewer than 218 plus 10 per pair characters here.
            SetRawText(aInMessage.Substring(0, GetLength()));
            slotText = aInMessage.Substring(210, GetPairCount() * 10);
        }
        else
        {
            // In this layout no counts are read, so the entry and item loops below depend only on
            // counts already stored.
            SetLength(178 + GetPairCount() * 10);
            SetRawText(aInMessage.Substring(0, GetLength()));
            slotText = aInMessage.Substring(170, GetPairCount() * 10);
        }

        for (int slotIndex = 0; slotIndex < GetPairCount(); slotIndex++)
        {
            // Each slot is six hex digits followed by four, and the consumed ten characters are
            // dropped after each.
            int firstValue = System.Convert.ToInt32(slotText.Substring(0, 6), 16);
            int secondValue = System.Convert.ToInt32(slotText.Substring(6, 4), 16);
            Slots.Add(new SlotPair(firstValue, secondValue));
            slotText = slotText.Substring(10);
        }

        // Same counter numbering as ShortRecord: flagged entries are skipped but still consume a
        // number.
        int counter = GetCounter();
        for (int entryIndex = 0; entryIndex < GetAuditTrailCount(); entryIndex++)
        {
            // Entry layout: 0-3 flags, 4-5 options with bit 1 meaning enabled, 6-11 value, 12-19
            // label, 20-27 extra value.
            int flags = System.Convert.ToInt32(entryText.Substring(0, 4), 16);
            int options = System.Convert.ToInt32(entryText.Substring(4, 2), 16);
            int value = System.Convert.ToInt32(entryText.Substring(6, 6), 16);
            int extraValue = System.Convert.ToInt32(entryText.Substring(20, 8), 16);
            bool enabled = false;
            string entryLabel = entryText.Substring(12, 8);
            if ((options & 1) == 1)
                enabled = true;

            if ((flags & 32768) == 32768)
                counter--;
            else
                Records.Add(new Entry(flags, value, entryLabel, counter--, extraValue, GetValue(), 0, enabled));

            entryText = entryText.Substring(28);
        }

        for (int itemIndex = 0; itemIndex < GetErrorCount(); itemIndex++)
        {
            // Items reuse the entry text: four hex digits of number, then 28 hex characters
            // converted to 14 bytes and decoded as an ASCII name.
            int number = System.Convert.ToInt32(entryText.Substring(0, 4), 16);
            string name = System.Text.Encoding.ASCII.GetString(HexCodec.HexToBytes(entryText.Substring(4, 28)));
            Extras.Add(new Item(number, name));
            entryText = entryText.Substring(32);
        }
    }

    //---------------------------------------------------------------------------------------
    #endregion
}
//*******************************************************************************************
/// <summary>
/// List of slot pairs.
/// </summary>
public class SlotList : System.Collections.ArrayList
{
    //---------------------------------------------------------------------------------------
    public SlotList() { }
    //---------------------------------------------------------------------------------------
    public SlotPair AddSlot(int aFirstValue, int aSecondValue)
    {
        // Returns the new pair so the caller can keep a reference to what was stored.
        SlotPair pair = new SlotPair(aFirstValue, aSecondValue);
        base.Add(pair);
        return pair;
    }
    //---------------------------------------------------------------------------------------
    public SlotList Duplicate()
    {
        // The copy is a new list holding the same SlotPair objects, so changing a pair through its
        // setters shows in both lists.
        SlotList copy = new SlotList();
        foreach (SlotPair pair in this)
        {
            copy.Add(pair);
        }
        return copy;
    }
}
//*******************************************************************************************
/// <summary>
/// Pair of slot values.
/// </summary>
public class SlotPair
{
    private int firstValue;
    private int secondValue;
    //---------------------------------------------------------------------------------------
    public SlotPair(int aFirstValue, int aSecondValue)
    {
        // The overloaded one-argument methods act as setters; the order of the two calls has no
        // effect.
        SecondValue(aSecondValue);
        FirstValue(aFirstValue);
    }
    //---------------------------------------------------------------------------------------
    public int FirstValue()
    {
        // The overload without an argument reads the value and the overload with one writes it, in
        // place of a property.
        return firstValue;
    }
    //---------------------------------------------------------------------------------------
    public void FirstValue(int aValue)
    {
        firstValue = aValue;
    }
    //---------------------------------------------------------------------------------------
    public int SecondValue()
    {
        return secondValue;
    }
    //---------------------------------------------------------------------------------------
    public void SecondValue(int aValue)
    {
        secondValue = aValue;
    }
}
