/*
 * Decodes a packet of hex text into a flat series of TaskItem entries. LoadItems first runs
 * ParseHeader, which reads twelve two-digit hex counters from characters 24 to 47 and adds one
 * item per counter. It then hands everything from character 48 onward to ParseRecursively. That
 * method reads one record at a time: a 32-character item GUID, a two-character versio, a
 * two-character type code and a fixed-length payload chosen by that code. It builds a typed record
 * object, wraps it in a TaskItem added through Items(), and recurses on what follows, so header
 * items come before record items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class PacketDecoder3 : TaskList
{
    [NonSerialized]
    internal string? PendingText = null;

    /// <summary>
    /// Works in a fixed order: header counters first, then the record stream after the 48-character
    /// prefix. A packet too short for the header makes a Substring call throw out of this method,
    /// because neither ParseHeader nor this method catches exceptions.
    /// </summary>
    protected override IEnumerable<TaskItem> LoadItems(string packet)
    {
        ParseHeader(packet);
        // Characters 0 to 23 are skipped and characters 24 to 47 are the counters read by
        // ParseHeader, so records start at character 48.
        var plotablePacket = packet.Substring(48);
        ParseRecursively(ref plotablePacket);
        return Items();
    }

    /// <summary>
    /// Each call decodes exactly one record and then recurses on the remainder, so a packet of n
    /// records nests n calls deep. The packet is passed by ref, but each call hands on a new local
    /// substring and never reassigns the caller's variable.
    /// </summary>
    private void ParseRecursively(ref string packet)
    {
        // An exception raised while decoding this record is swallowed here and ends the walk at
        // this record; items already added stay in the result. Typical triggers are a remainder
        // too short for a Substring call or a field that is not valid hex.
        try
        {
            // An empty or very short tail ends the walk here; tails of 4 to 35 characters end it
            // through the exception that Substring(36) raises, which is caught below.
            if (packet.Length < 4)
                return;
            // Fixed record prefix: the GUID sits in characters 0 to 31, versio in 32 to 33, the
            // type code in 34 to 35, and the payload starts at 36.
            var itemGuid = packet.Substring(0, 32);
            var versio = packet.Substring(32, 2);
            var type_or_length = packet.Substring(34, 2);
            var restOfPacket = packet.Substring(36);

            // The type code sets how many payload characters are consumed: 01 takes 28, 02 takes
            // 20, 03 takes 14, 04 takes 4, 05 takes 18, 06 takes 16, 10 takes 30 and 11 takes 22.
            // A code with no case leaves the switch without recursing, so the rest of the packet
            // is ignored.
            switch (type_or_length)
            {
                case "01":
                    var accessRightsPack = new AccessRightPack();
                    // Convert.ToInt32 with base 16 reads the text as two's complement, so
                    // "0000000A" gives 10 while "FFFFFFFF" gives -1.
                    accessRightsPack.SetSerno(Convert.ToInt32(restOfPacket.Substring(0, 8), 16));
                    accessRightsPack.SetTaskId(Convert.ToInt32(restOfPacket.Substring(8, 8), 16));
                    // The zone id stays as four characters of text; the 0x prefix is added only in
                    // the title.
                    accessRightsPack.SetZoneId(restOfPacket.Substring(16, 4));
                    accessRightsPack.SetDataVerHard(Convert.ToInt32(restOfPacket.Substring(20, 4), 16));
                    accessRightsPack.SetDataVerSoft(Convert.ToInt32(restOfPacket.Substring(24, 4), 16));
                    accessRightsPack.SetVersio(Convert.ToInt32(versio, 16));
                    accessRightsPack.SetType(0x01);
                    var decodedAccessRightsPack = accessRightsPack;
                    var dpAccessRights = Items();
                    var statementAccessRights = new TaskItem();
                    statementAccessRights.Notes(itemGuid);
                    statementAccessRights.Title($"{versio} AccessRightPack. SerNo:'{decodedAccessRightsPack.serno()}' TaskId{decodedAccessRightsPack.taskID()} ZoneId: '0x{decodedAccessRightsPack.zoneId()}' DataVerHard:{decodedAccessRightsPack.dataVerHard()} DataVerSoft:{decodedAccessRightsPack.dataVerSoft()} ItemGuid:{itemGuid}");
                    statementAccessRights.Owner(versio);
                    statementAccessRights.Schedule(decodedAccessRightsPack);
                    dpAccessRights.Add(statementAccessRights);
                    // The 28 characters are 8 for serno, 8 for task id, 4 for zone id and 4 for
                    // each of the two version fields. The segment keeps that raw text, and the
                    // tail after it is parsed next.
                    accessRightsPack.SetSegment(restOfPacket.Substring(0, 28));
                    var restPacketAccessRights = restOfPacket.Substring(28);
                    ParseRecursively(ref restPacketAccessRights);
                    break;
                case "02":
                    var blProgPack = new Entity();
                    // Payload layout is 4 characters of text followed by four 4-digit hex numbers,
                    // 20 characters in all; for example, "0102" in the Rank slot gives 258.
                    blProgPack.Title = restOfPacket.Substring(0, 4);
                    blProgPack.Rank = Convert.ToInt32(restOfPacket.Substring(4, 4), 16);
                    blProgPack.Count = Convert.ToInt32(restOfPacket.Substring(8, 4), 16);
                    blProgPack.Weight = Convert.ToInt32(restOfPacket.Substring(12, 4), 16);
                    blProgPack.Priority = Convert.ToInt32(restOfPacket.Substring(16, 4), 16);
                    blProgPack.SetVersio(Convert.ToInt32(versio, 16));
                    blProgPack.SetType(0x02);
                    var decodedBlProgPack = blProgPack;
                    var dpBlProg = Items();
                    var statementBlProg = new TaskItem();
                    statementBlProg.Notes(itemGuid);
                    statementBlProg.Title($"{versio} Bl Prog Pack. ZoneId: '0x{decodedBlProgPack.Title}' BlVer:'{decodedBlProgPack.Rank}' BlInc:{decodedBlProgPack.Count} IncBlVer {decodedBlProgPack.Weight}, IncBlIncrement {decodedBlProgPack.Priority}, ItemGuid:{itemGuid}");
                    statementBlProg.Owner(versio);
                    statementBlProg.Schedule(decodedBlProgPack);
                    dpBlProg.Add(statementBlProg);
                    blProgPack.SetSegment(restOfPacket.Substring(0, 20));
                    var restPacketBlProg = restOfPacket.Substring(20);
                    ParseRecursively(ref restPacketBlProg);
                    break;
                case "03":
                    var firmInfoPack = new Contact();
                    // Payload is 2, 4 and 8 characters, all kept as text, while the versio value
                    // goes into Age.
                    firmInfoPack.FirstName = restOfPacket.Substring(0, 2);
                    firmInfoPack.LastName = restOfPacket.Substring(2, 4);
                    firmInfoPack.Email = restOfPacket.Substring(6, 8);
                    firmInfoPack.Age = Convert.ToInt32(versio, 16);
                    firmInfoPack.SetType(3);
                    var decodedFirmInfoPackVal = firmInfoPack;
                    var fileCrcVal = 0;
                    // The 4-character field is parsed again as hex for the title. If it is not
                    // valid hex, the empty catch leaves fileCrcVal at 0 instead of aborting the
                    // record.
                    try
                    {
                        fileCrcVal = int.Parse(decodedFirmInfoPackVal.LastName, NumberStyles.HexNumber);
                    }
                    catch
                    {
                    }
                    var dpFirmInfo = Items();
                    var statementFirmInfo = new TaskItem();
                    // Notes get only the first 30 GUID characters. The last two act as a flag in
                    // the title, where "FF" prints F:false and any other pair prints F:true.
                    statementFirmInfo.Notes(itemGuid.Substring(0, 30));
                    statementFirmInfo.Title($"{versio} FwPack: type: '0X{decodedFirmInfoPackVal.FirstName}' Ver:'{fileCrcVal}' F:{(itemGuid.Substring(30, 2) == "FF" ? "false" : "true")} FwCrc:{decodedFirmInfoPackVal.Email} ItemGuid:{itemGuid}");
                    statementFirmInfo.Owner(versio);
                    statementFirmInfo.Schedule(decodedFirmInfoPackVal);
                    dpFirmInfo.Add(statementFirmInfo);
                    firmInfoPack.SetSegment(restOfPacket.Substring(0, 14));
                    var restPacketFirmInfo = restOfPacket.Substring(14);
                    ParseRecursively(ref restPacketFirmInfo);
                    break;
                case "04":
                    var dstPack = new Range();
                    // Only 4 payload characters are read, as one hex number; for example, "0014"
                    // gives 20. Maximum holds the versio value rather than a payload field.
                    dstPack.Minimum = Convert.ToInt32(restOfPacket.Substring(0, 4), 16);
                    dstPack.Maximum = Convert.ToInt32(versio, 16);
                    dstPack.SetType(4);
                    var decodedDstPack = dstPack;
                    var dpDstPack = Items();
                    var statementDstPack = new TaskItem();
                    statementDstPack.Notes(itemGuid);
                    statementDstPack.Title($"{versio} DSTPack dstVer: {decodedDstPack.Minimum}, ItemGuid:{itemGuid}");
                    statementDstPack.Owner(versio);
                    statementDstPack.Schedule(decodedDstPack);
                    dpDstPack.Add(statementDstPack);
                    dstPack.SetSegment(restOfPacket.Substring(0, 4));
                    var restPacketDstPack = restOfPacket.Substring(4);
                    ParseRecursively(ref restPacketDstPack);
                    break;
                case "05":
                    var keyProgPack = new DeviceIdRecord();
                    keyProgPack.SetVersio(Convert.ToInt32(versio, 16));
                    keyProgPack.SetType(5);
                    // All four fields are kept as raw text of 4, 6, 4 and 4 characters, 18 in all,
                    // so no hex parse can fail in this case.
                    keyProgPack.Id = restOfPacket.Substring(0, 4);
                    keyProgPack.Name = restOfPacket.Substring(4, 6);
                    keyProgPack.Category = restOfPacket.Substring(10, 4);
                    keyProgPack.Description = restOfPacket.Substring(14, 4);
                    var decodedKeyProgPack = keyProgPack;
                    var dpKeyProg = Items();
                    var statementKeyProg = new TaskItem();
                    statementKeyProg.Notes(itemGuid);
                    statementKeyProg.Title($"{versio} KeyProgPack. ZoneId: '0x{decodedKeyProgPack.Id}' KeyId: '{decodedKeyProgPack.Name}' DataVerHard: '{decodedKeyProgPack.Category}' DataVerSoft: '{decodedKeyProgPack.Description}' ItemGuid:{itemGuid}");
                    statementKeyProg.Owner(versio);
                    statementKeyProg.Schedule(decodedKeyProgPack);
                    dpKeyProg.Add(statementKeyProg);
                    keyProgPack.SetSegment(restOfPacket.Substring(0, 18));
                    var restPacketKeyProg = restOfPacket.Substring(18);
                    ParseRecursively(ref restPacketKeyProg);
                    break;
                case "06":
                    var auditProgPack = new Note();
                    auditProgPack.SetVersio(Convert.ToInt32(versio, 16));
                    auditProgPack.SetType(6);
                    // Payload is 16 characters: 8 of text, then an 8-digit hex number, and the
                    // walk advances past all 16.
                    auditProgPack.Label = restOfPacket.Substring(0, 8);
                    auditProgPack.Position = Convert.ToInt32(restOfPacket.Substring(8, 8), 16);
                    var decodedAuditProgPack = auditProgPack;
                    var dpAuditProg = Items();
                    var statementAuditProg = new TaskItem();
                    statementAuditProg.Notes(itemGuid);
                    statementAuditProg.Title($"{versio} Audit prog pack: SerNo: '{decodedAuditProgPack.Position}' ItemGuid:{itemGuid}");
                    statementAuditProg.Owner(versio);
                    statementAuditProg.Schedule(decodedAuditProgPack);
                    dpAuditProg.Add(statementAuditProg);
                    auditProgPack.SetSegment(restOfPacket.Substring(0, 8));
                    var restPacketAuditProg = restOfPacket.Substring(16);
                    ParseRecursively(ref restPacketAuditProg);
                    break;
                case "10":
                    var lockStatePack = new SessionRecord();
                    // Payload is 30 characters: 8 text, 8 hex, 8 text, 4 text, and then the
                    // 2-character task code that chooses the title.
                    lockStatePack.Reason = restOfPacket.Substring(0, 8);
                    lockStatePack.Priority = Convert.ToInt32(restOfPacket.Substring(8, 8), 16);
                    lockStatePack.Detail = restOfPacket.Substring(16, 8);
                    lockStatePack.Status = restOfPacket.Substring(24, 4);
                    lockStatePack.State = restOfPacket.Substring(28, 2);
                    lockStatePack.SetVersio(Convert.ToInt32(versio, 16));
                    lockStatePack.SetType(0x10);
                    var decodedLockStatePack = lockStatePack;
                    var task = decodedLockStatePack.State;
                    var taskName = decodedLockStatePack.Detail;
                    var zoneId = decodedLockStatePack.Status;
                    var time = decodedLockStatePack.Reason;
                    var serNo = decodedLockStatePack.Priority;
                    var dp = Items();
                    var statement = new TaskItem();
                    statement.Notes(itemGuid);
                    // Task codes 88, 81, 80 and 92 produce the same field list under different
                    // labels. 8B produces a short title holding only the code, and any other code
                    // yields "Unknown Task: " plus the code. Comparisons are exact and
                    // case-sensitive, so "8b" falls through to the unknown title.
                    statement.Title(task == "88" ? $"{versio} Lock audit packet: Time: {time} Serial: '{serNo}' TaskId: {taskName} ZoneId: '0x{zoneId}' ItemGuid:{itemGuid}, Task:{task}h" : task == "81" ? $"{versio} BL ack packet: Time: {time} Serial: '{serNo}' TaskId: {taskName} ZoneId: '0x{zoneId}' ItemGuid:{itemGuid}, Task:{task}h" : task == "80" ? $"{versio} Lock ack packet: Time: {time} Serial: '{serNo}' TaskId: {taskName} ZoneId: '0x{zoneId}' ItemGuid:{itemGuid}, Task:{task}h" : task == "92" ? $"{versio} N501 ack packet: Time: {time} Serial: '{serNo}' TaskId: {taskName} ZoneId: '0x{zoneId}' ItemGuid:{itemGuid}, Task:{task}h" : task == "8B" ? string.Format("{0} DST ack packet:Task: {0}", task) : "Unknown Task: " + task);
                    statement.Owner(versio);
                    statement.Schedule(decodedLockStatePack);
                    dp.Add(statement);
                    lockStatePack.SetSegment(restOfPacket.Substring(0, 30));
                    var restPacketLockState = restOfPacket.Substring(30);
                    ParseRecursively(ref restPacketLockState);
                    break;
                case "11":
                    var keyAckPack = new DeviceNameRecord();
                    // Payload is 22 characters kept as text in pieces of 8, 6, 4 and 4; only the
                    // 6-character Label appears in the title.
                    keyAckPack.Value = restOfPacket.Substring(0, 8);
                    keyAckPack.Label = restOfPacket.Substring(8, 6);
                    keyAckPack.Tag = restOfPacket.Substring(14, 4);
                    keyAckPack.Title = restOfPacket.Substring(18, 4);
                    keyAckPack.SetVersio(Convert.ToInt32(versio, 16));
                    // 17 is 0x11, which matches the type code of this case.
                    keyAckPack.SetType(17);
                    var decodedKeyAck = keyAckPack;
                    var dpKeyState = Items();
                    var statementKeyState = new TaskItem();
                    statementKeyState.Notes(itemGuid);
                    statementKeyState.Title($"{versio} Key ack packet; KeyID: '{decodedKeyAck.Label} ItemGuid:{itemGuid}'");
                    statementKeyState.Schedule(decodedKeyAck);
                    dpKeyState.Add(statementKeyState);
                    keyAckPack.SetSegment(restOfPacket.Substring(0, 22));
                    var restPacketKeyAck = restOfPacket.Substring(22);
                    ParseRecursively(ref restPacketKeyAck);
                    break;
            }
        }
        catch (Exception ex)
        {
        }

    }

    private void ParseHeader(string packet)
    {
        // The header counters start at character 24, and the twelve two-digit counters end at
        // character 47, which matches the 48-character skip in LoadItems.
        var header = packet.Substring(24);
        // Each label is paired with the SegmentKind stored in that counter's Slot. Array order
        // fixes both the counter's offset in the header and the order of the header items.
        var counters = new (string Text, SegmentKind Kind)[]
        {
            ("Seg yhteensä", SegmentKind.Starting),
            ("Seg vapaana", SegmentKind.Running),
            ("Num Firmiksiä", SegmentKind.Waiting),
            ("Num FirmisSeg", SegmentKind.Pausing),
            ("Num LockMLpak", SegmentKind.Paused),
            ("Num LockOhjPak", SegmentKind.Resuming),
            ("Num LockKuit", SegmentKind.Stopping),
            ("Num KeyOhjPak", SegmentKind.Stopped),
            ("Num KeyKuit", SegmentKind.Faulted),
            ("Num LogPak", SegmentKind.Recovering),
            ("Num LogSeg", SegmentKind.Closing),
            ("Num DSTpak", SegmentKind.Closed),
        };

        for (var i = 0; i < counters.Length; i++)
        {
            // Counter i sits at header offset i*2, so i = 3 reads packet characters 30 to 31. "0A"
            // gives 10, and two hex digits cap a count at 255.
            var count = Convert.ToInt32(header.Substring(i * 2, 2), 16);
            var headerItem = new TaskItem();
            headerItem.Title($"{counters[i].Text}: {count}");
            // The Slot carries the kind and the numeric count alongside the text title.
            headerItem.Schedule(new Slot(counters[i].Kind, count));
            Items().Add(headerItem);
        }
    }
}
