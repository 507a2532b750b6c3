/*
 * Turns a text string of hexadecimal digits into a flat list of display items: first twelve
 * one-byte counters, then a chain of typed packets. LoadItems reads the counters from a fixed
 * region, then hands the rest to ReadPackets. ReadPackets reads one packet header, builds a typed
 * record for the body and a TaskItem that wraps it, and then calls itself on whatever text
 * follows. Every entry is appended to the inherited Items list, so the list order follows the
 * input order. Parsing stops without an error when the text runs out, a type code is unknown, or a
 * field cannot be read.
 */
using System;
using System.Collections.Generic;

public class PacketDecoder : TaskList
{
    /// <summary>
    /// NonSerialized keeps this field out of binary serialization of the decoder.
    /// </summary>
    [NonSerialized]
    internal string rawPacket;

    /// <summary>
    /// Expects a 24-character prefix, a 24-character counter block, and then the packet stream
    /// starting at character 48; the prefix itself is never read.
    /// </summary>
    protected override IEnumerable<TaskItem> LoadItems(string data)
    {
        // Counters are added before packets, so the twelve counter items always come first in
        // Items.
        ReadCounters(data);
        // 48 is the 24 skipped characters plus the 12 counters × 2 hex digits.
        string packets = data.Substring(48);
        ReadPackets(ref packets);
        return Items;
    }

    /// <summary>
    /// Each call takes one packet off the front of the string and recurses on the rest, so
    /// recursion depth equals the number of packets decoded. Each packet is a 36-character header,
    /// then a body whose fixed length depends on the type.
    /// </summary>
    private void ReadPackets(ref string packets)
    {
        // Any exception is swallowed here, whether from a Substring past the end or a non-hex
        // digit in Convert.ToInt32. This ends decoding at the current packet and keeps every item
        // already added, because outer calls only break after their recursive call returns.
        try
        {
            // Only strings of length 0 to 3 return early; any string shorter than the 36-character
            // header throws at a Substring and ends in the catch.
            if (packets.Length < 4)
                return;

            // Header layout is a 32-character identifier, a 2-hex-digit index, then a 2-character
            // type code.
            string itemGuid = packets.Substring(0, 32);
            string index = packets.Substring(32, 2);
            string type = packets.Substring(34, 2);
            string body = packets.Substring(36);
            string rest;

            // The type is matched as text, not as a number. An unknown code matches no case, so no
            // item is added and the packets after it are not read.
            switch (type)
            {
                case "01":
                {
                    AccessRightPack accessRight = new AccessRightPack();
                    // Base-16 conversion reads eight digits as two's complement, so "0000000A"
                    // gives 10 and "FFFFFFFF" gives -1.
                    accessRight.SerialNumber = Convert.ToInt32(body.Substring(0, 8), 16);
                    accessRight.TaskId = Convert.ToInt32(body.Substring(8, 8), 16);
                    accessRight.ZoneId = body.Substring(16, 4);
                    accessRight.DataVersionHard = Convert.ToInt32(body.Substring(20, 4), 16);
                    accessRight.DataVersionSoft = Convert.ToInt32(body.Substring(24, 4), 16);
                    // The index is parsed as hex, so an index of "1A" gives sequence 26, while
                    // Title and Owner keep the raw "1A".
                    accessRight.SequenceNumber = Convert.ToInt32(index, 16);
                    accessRight.PacketType = 1;
                    // The item is added before recursing, so later packets land after this one in
                    // Items. It is only reached once every field above has been read, so a
                    // truncated body adds nothing.
                    List<TaskItem> items = Items;
                    TaskItem item = new TaskItem();
                    item.Notes = itemGuid;
                    item.Title = $"{index} AccessRightPack. SerNo:'{accessRight.SerialNumber}' TaskId{accessRight.TaskId} ZoneId: '0x{accessRight.ZoneId}' DataVerHard:{accessRight.DataVersionHard} DataVerSoft:{accessRight.DataVersionSoft} ItemGuid:{itemGuid}";
                    item.Owner = index;
                    item.Schedule = accessRight;
                    items.Add(item);
                    // RawData keeps exactly the body characters this packet used: 28 here, as
                    // 8+8+4+4+4. The remainder becomes the next packet's header.
                    accessRight.RawData = body.Substring(0, 28);
                    rest = body.Substring(28);
                    ReadPackets(ref rest);
                    break;
                }
                case "02":
                {
                    // The body is five 4-character fields, 20 characters in all. The first is kept
                    // as text and the other four are read as hex.
                    Entity blocklist = new Entity();
                    blocklist.Title = body.Substring(0, 4);
                    blocklist.Rank = Convert.ToInt32(body.Substring(4, 4), 16);
                    blocklist.Count = Convert.ToInt32(body.Substring(8, 4), 16);
                    blocklist.Weight = Convert.ToInt32(body.Substring(12, 4), 16);
                    blocklist.Priority = Convert.ToInt32(body.Substring(16, 4), 16);
                    blocklist.SequenceNumber = Convert.ToInt32(index, 16);
                    blocklist.PacketType = 2;
                    List<TaskItem> items = Items;
                    TaskItem item = new TaskItem();
                    item.Notes = itemGuid;
                    item.Title = string.Format(
                        "{0} BlPack. ZoneId: '0x{1}' BlVer:'{2}' BlInc:{3} IncBlVer {4}, IncBlIncrement {5}, ItemGuid:{6}",
                        index, blocklist.Title, blocklist.Rank, blocklist.Count, blocklist.Weight, blocklist.Priority, itemGuid);
                    item.Owner = index;
                    item.Schedule = blocklist;
                    items.Add(item);
                    blocklist.RawData = body.Substring(0, 20);
                    rest = body.Substring(20);
                    ReadPackets(ref rest);
                    break;
                }
                case "03":
                {
                    // The body is 2+4+8 = 14 characters, all kept as text. Age receives the packet
                    // index instead of a body field.
                    Contact firmware = new Contact();
                    firmware.FirstName = body.Substring(0, 2);
                    firmware.LastName = body.Substring(2, 4);
                    firmware.Email = body.Substring(6, 8);
                    firmware.Age = Convert.ToInt32(index, 16);
                    firmware.PacketType = 3;
                    List<TaskItem> items = Items;
                    TaskItem item = new TaskItem();
                    item.Notes = itemGuid;
                    item.Title = $"{index} FwPack: FwType: '{firmware.FirstName}' FwSwVer:'{firmware.LastName}' FwCrc:{firmware.Email} ItemGuid:{itemGuid}";
                    item.Owner = index;
                    item.Schedule = firmware;
                    items.Add(item);
                    firmware.RawData = body.Substring(0, 14);
                    rest = body.Substring(14);
                    ReadPackets(ref rest);
                    break;
                }
                case "04":
                {
                    // The body is a single 4-digit hex field. Maximum stores the packet index
                    // rather than a body value.
                    Range dst = new Range();
                    dst.Minimum = Convert.ToInt32(body.Substring(0, 4), 16);
                    dst.Maximum = Convert.ToInt32(index, 16);
                    dst.PacketType = 4;
                    List<TaskItem> items = Items;
                    TaskItem item = new TaskItem();
                    item.Notes = itemGuid;
                    item.Title = $"{index} DSTPack dstVer: {dst.Minimum}, ItemGuid:{itemGuid}";
                    item.Owner = index;
                    item.Schedule = dst;
                    items.Add(item);
                    dst.RawData = body.Substring(0, 4);
                    rest = body.Substring(4);
                    ReadPackets(ref rest);
                    break;
                }
                case "05":
                {
                    // The body is 4+6+4+4 = 18 characters, all stored as unparsed text.
                    DeviceIdRecord keyProgram = new DeviceIdRecord();
                    keyProgram.SequenceNumber = Convert.ToInt32(index, 16);
                    keyProgram.PacketType = 5;
                    keyProgram.Id = body.Substring(0, 4);
                    keyProgram.Name = body.Substring(4, 6);
                    keyProgram.Category = body.Substring(10, 4);
                    keyProgram.Description = body.Substring(14, 4);
                    List<TaskItem> items = Items;
                    TaskItem item = new TaskItem();
                    item.Notes = itemGuid;
                    item.Title = string.Format(
                        "{0} KeyProgPack. ZoneId: '0x{1}' KeyId: '{2}' DataVerHard: '{3}' DataVerSoft: '{4}' ItemGuid:{5}",
                        index, keyProgram.Id, keyProgram.Name, keyProgram.Category, keyProgram.Description, itemGuid);
                    item.Owner = index;
                    item.Schedule = keyProgram;
                    items.Add(item);
                    keyProgram.RawData = body.Substring(0, 18);
                    rest = body.Substring(18);
                    ReadPackets(ref rest);
                    break;
                }
                case "06":
                {
                    // The body is 8+8+4 = 20 characters. Only the middle 8 are converted from hex.
                    Note auditTrail = new Note();
                    auditTrail.Label = body.Substring(0, 8);
                    auditTrail.Position = Convert.ToInt32(body.Substring(8, 8), 16);
                    auditTrail.Summary = body.Substring(16, 4);
                    auditTrail.SequenceNumber = Convert.ToInt32(index, 16);
                    auditTrail.PacketType = 6;
                    List<TaskItem> items = Items;
                    TaskItem item = new TaskItem();
                    item.Notes = itemGuid;
                    item.Title = $"{index} AuditTrailPack: SerNo: '{auditTrail.Position}' ZoneID '0x{auditTrail.Summary}' ItemGuid:{itemGuid}";
                    item.Owner = index;
                    item.Schedule = auditTrail;
                    items.Add(item);
                    auditTrail.RawData = body.Substring(0, 20);
                    rest = body.Substring(20);
                    ReadPackets(ref rest);
                    break;
                }
                case "10":
                {
                    // Type text "10" is stored as PacketType 16, its hex value. The body is
                    // 8+8+8+4 = 28 characters.
                    SessionRecord lockAck = new SessionRecord();
                    lockAck.Reason = body.Substring(0, 8);
                    lockAck.Priority = Convert.ToInt32(body.Substring(8, 8), 16);
                    lockAck.Detail = body.Substring(16, 8);
                    lockAck.Status = body.Substring(24, 4);
                    lockAck.SequenceNumber = Convert.ToInt32(index, 16);
                    lockAck.PacketType = 16;
                    List<TaskItem> items = Items;
                    TaskItem item = new TaskItem();
                    item.Notes = itemGuid;
                    item.Title = $"{index} Lock ack packet: Time: {lockAck.Reason} Serial: '{lockAck.Priority}' TaskId: {lockAck.Detail} ZoneId: '0x{lockAck.Status}' ItemGuid:{itemGuid}";
                    item.Owner = index;
                    item.Schedule = lockAck;
                    items.Add(item);
                    lockAck.RawData = body.Substring(0, 28);
                    rest = body.Substring(28);
                    ReadPackets(ref rest);
                    break;
                }
                case "11":
                {
                    // Type text "11" is stored as PacketType 17. The body is 8+6+4+4 = 22
                    // characters, and only Label appears in the title.
                    DeviceNameRecord keyAck = new DeviceNameRecord();
                    keyAck.Value = body.Substring(0, 8);
                    keyAck.Label = body.Substring(8, 6);
                    keyAck.Tag = body.Substring(14, 4);
                    keyAck.Title = body.Substring(18, 4);
                    keyAck.SequenceNumber = Convert.ToInt32(index, 16);
                    keyAck.PacketType = 17;
                    List<TaskItem> items = Items;
                    TaskItem item = new TaskItem();
                    item.Notes = itemGuid;
                    item.Title = $"{index} Key ack packet; KeyID: '{keyAck.Label} ItemGuid:{itemGuid}'";
                    item.Schedule = keyAck;
                    items.Add(item);
                    keyAck.RawData = body.Substring(0, 22);
                    rest = body.Substring(22);
                    ReadPackets(ref rest);
                    break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The counter block starts at character 24 of the input. Each counter is two hex digits at an
    /// even offset, so offsets 0 to 22 cover data characters 24 through 47. Each counter is paired
    /// with its own SegmentKind value.
    /// </summary>
    private void ReadCounters(string data)
    {
        string counters = data.Substring(24);
        AddCounter(counters, 0, "Seg yhteensä", SegmentKind.Starting);
        AddCounter(counters, 2, "Seg vapaana", SegmentKind.Running);
        AddCounter(counters, 4, "Num Firmiksiä", SegmentKind.Waiting);
        AddCounter(counters, 6, "Num FirmisSeg", SegmentKind.Pausing);
        AddCounter(counters, 8, "Num LockMLpak", SegmentKind.Paused);
        AddCounter(counters, 10, "Num LockOhjPak", SegmentKind.Resuming);
        AddCounter(counters, 12, "Num LockKuit", SegmentKind.Stopping);
        AddCounter(counters, 14, "Num KeyOhjPak", SegmentKind.Stopped);
        AddCounter(counters, 16, "Num KeyKuit", SegmentKind.Faulted);
        AddCounter(counters, 18, "Num LogPak", SegmentKind.Recovering);
        AddCounter(counters, 20, "Num LogSeg", SegmentKind.Closing);
        AddCounter(counters, 22, "Num DSTpak", SegmentKind.Closed);
    }

    /// <summary>
    /// Produces one item whose Title is "label: value" and whose Schedule is a Slot carrying the
    /// kind and the count. Unlike packet items, it sets no Notes or Owner.
    /// </summary>
    private void AddCounter(string counters, int offset, string label, SegmentKind kind)
    {
        // Two hex digits limit a counter to 0–255. For example, "1F" at offset 4 reads data
        // characters 28–29 and yields 31. Text too short or not hex throws, and no catch here or
        // in LoadItems stops that exception.
        int value = Convert.ToInt32(counters.Substring(offset, 2), 16);
        List<TaskItem> items = Items;
        TaskItem item = new TaskItem();
        item.Title = $"{label}: {value}";
        item.Schedule = new Slot(kind, value);
        items.Add(item);
    }
}
