using System;
using System.Collections.Generic;

/// <summary>
/// Reader status response: the reader details followed by a chain of data packets.
/// </summary>
/// <remarks>
/// Counters in the reader details, one byte each:
/// 1. Segments in total
/// 2. Segments free
/// 3. Number of firmware files
/// 4. Number of firmware segments
/// 5. Number of lock map packets
/// 6. Number of lock program packets
/// 7. Number of lock acknowledgements
/// 8. Number of key program packets
/// 9. Number of key acknowledgements
/// 10. Number of log packets
/// 11. Number of log segments
/// 12. Number of DST packets
/// </remarks>
public class PacketDecoder2 : TaskList
{
    [NonSerialized]
    internal string CarryOver;

    /// <summary>
    /// The counter entries are added first, in header order, followed by one entry per parsed
    /// packet in the order received.
    /// </summary>
    protected override IEnumerable<TaskItem> LoadItems(string answer)
    {
        // Answer breakdown:
        // 00 3A 80                                  - Header 3 bytes                      chars 0-5
        // 01                                        - Answer type 1 byte                  chars 6-7
        // 02                                        - Packet type 1 byte                  chars 8-9
        //
        // 20                                        - Reader type code                    chars 10-11
        // 04                                        - Reader subtype                      chars 12-13
        // 46                                        - Reader type total                   chars 14-15
        // 00 00 00 05                               - Reader serial number                chars 16-23
        //
        // 02                                        - Segments in total                   chars 24-25
        // 02                                        - Segments free                       chars 26-27
        // 02                                        - Number of firmware files            chars 28-29
        // 02                                        - Number of firmware segments         chars 30-31
        // 02                                        - Number of lock map packets          chars 32-33
        // 02                                        - Number of lock program packets      chars 34-35
        // 02                                        - Number of lock acknowledgements     chars 36-37
        // 02                                        - Number of key program packets       chars 38-39
        // 02                                        - Number of key acknowledgements      chars 40-41
        // 02                                        - Number of log packets               chars 42-43
        // 02                                        - Number of log segments              chars 44-45
        // 02                                        - Number of DST packets               chars 46-47
        //
        // Data packets                                                                    chars 48-

        ParseReaderDetails(answer);
        // Data packets begin after the 24 header and detail bytes, which take 48 hex characters.
        var LS = answer.Substring(48);
        ParsePackets(ref LS);

        return Items;
    }

    /// <summary>
    /// Reads the first data packet by its packet type, adds it to the items and goes on with the rest of the data.
    /// Parsing stops at data that is too short, at an unknown packet type or at a malformed packet.
    /// </summary>
    /// <param name="packet">Received packets for parsing</param>
    private void ParsePackets(ref string packet)
    {
        string read_;
        string packetType_;
        string payload_;
        string rest_;
        AccessRightPack accessRightPack_;
        Entity BlPack_;
        Contact firmwarePack_;
        Range dstPack_;
        DeviceIdRecord keyProgPack_;
        Note auditTrailPack_;
        SessionRecord lockAck_;
        DeviceNameRecord keyAck_;

        // Any Substring or Convert failure lands in the empty catch and ends the chain quietly. A
        // packet shorter than its fixed size throws ArgumentOutOfRangeException, and a non-hex
        // digit throws FormatException. Entries added before the failure stay in Items.
        try
        {
            // Fewer than 4 characters cannot hold a sequence byte and a type byte. This is the
            // normal end of the chain.
            switch (packet.Length < 4)
            {
                case true:
                    return;
            }

            // The first byte is the packet's sequence number, parsed as hex into each record. For
            // example, "0A" gives 10.
            read_ = packet.Substring(0, 2);
            packetType_ = packet.Substring(2, 2);
            payload_ = packet.Substring(4);

            // Types are compared as two-character hex text. An unknown type reaches default and
            // ends parsing, because nothing is known about its length.
            switch (packetType_)
            {
                //********************************
                case "01": //Access right packet
                    accessRightPack_ = new AccessRightPack();
                    // Convert.ToInt32 with base 16 reads eight digits as a signed 32-bit value.
                    // "00000005" gives 5, but "FFFFFFFF" gives -1, so serials above 7FFFFFFF come
                    // out negative.
                    accessRightPack_.SerialNumber = Convert.ToInt32(payload_.Substring(0, 8), 16);
                    accessRightPack_.TaskId = Convert.ToInt32(payload_.Substring(8, 8), 16);
                    // The zone id stays as four hex characters and is shown with a 0x prefix
                    // rather than converted.
                    accessRightPack_.ZoneId = payload_.Substring(16, 4); //Zoneid
                    accessRightPack_.DataVersionHard = Convert.ToInt32(payload_.Substring(20, 4), 16);
                    accessRightPack_.DataVersionSoft = Convert.ToInt32(payload_.Substring(24, 4), 16);
                    accessRightPack_.SequenceNumber = Convert.ToInt32(read_, 16);
                    accessRightPack_.PacketType = 1;

                    Items.Add(new TaskItem() { Title = $"{read_} AccessRightPack. SerNo:'{accessRightPack_.SerialNumber}' TaskId{accessRightPack_.TaskId} ZoneId: '0x{accessRightPack_.ZoneId}' DataVerHard:{accessRightPack_.DataVersionHard} DataVerSoft:{accessRightPack_.DataVersionSoft}", Owner = read_, Schedule = accessRightPack_ });

                    // Payload keeps exactly the body read for this type, without the sequence and
                    // type bytes. Body sizes in characters are: 01 takes 28, 02 takes 20, 03 takes
                    // 14, 04 takes 4, 05 takes 18, 06 takes 20, 10 takes 28 and 11 takes 22.
                    accessRightPack_.RawData = payload_.Substring(0, 28); //setting value for fakeack
                    rest_ = payload_.Substring(28);
                    // The parser recurses once per packet, and each call consumes 4 characters of
                    // sequence and type plus that packet's fixed body. The call depth therefore
                    // grows with the number of packets in the answer.
                    ParsePackets(ref rest_);
                    break;
                //********************************
                case "02": //Bootloader 
                    BlPack_ = new Entity();
                    BlPack_.Title = payload_.Substring(0, 4);
                    BlPack_.Rank = Convert.ToInt32(payload_.Substring(4, 4), 16);
                    BlPack_.Count = Convert.ToInt32(payload_.Substring(8, 4), 16);
                    BlPack_.Weight = Convert.ToInt32(payload_.Substring(12, 4), 16);
                    BlPack_.Priority = Convert.ToInt32(payload_.Substring(16, 4), 16);
                    BlPack_.SequenceNumber = Convert.ToInt32(read_, 16);
                    BlPack_.PacketType = 2;

                    Items.Add(new TaskItem() { Title = $"{read_} BlPack. ZoneId: '0x{BlPack_.Title}' BlVer:'{BlPack_.Rank}' BlInc:{BlPack_.Count} IncBlVer {BlPack_.Weight}, IncBlIncrement {BlPack_.Priority}", Owner = read_, Schedule = BlPack_ });

                    BlPack_.RawData = payload_.Substring(0, 20); //setting value for fakeack
                    rest_ = payload_.Substring(20);
                    ParsePackets(ref rest_);
                    break;
                //********************************
                case "03": //Firmware version
                    firmwarePack_ = new Contact();
                    // Firmware type, version and CRC stay as raw hex text, so leading zeros are
                    // kept.
                    firmwarePack_.FirstName = payload_.Substring(0, 2);
                    firmwarePack_.LastName = payload_.Substring(2, 4);
                    firmwarePack_.Email = payload_.Substring(6, 8);
                    // This record keeps the sequence number in Age.
                    firmwarePack_.Age = Convert.ToInt32(read_, 16);
                    firmwarePack_.PacketType = 3;

                    Items.Add(new TaskItem() { Title = $"{read_} FwPack: FwType: '{firmwarePack_.FirstName}' FwSwVer:'{firmwarePack_.LastName}' FwCrc:{firmwarePack_.Email}", Owner = read_, Schedule = firmwarePack_ });

                    firmwarePack_.RawData = payload_.Substring(0, 14); //setting value for fakeack
                    rest_ = payload_.Substring(14);
                    ParsePackets(ref rest_);
                    break;
                //********************************
                case "04": //DST pack
                    dstPack_ = new Range();
                    dstPack_.Minimum = Convert.ToInt32(payload_.Substring(0, 4), 16);
                    // This record keeps the sequence number in Maximum, while the DST version goes
                    // in Minimum.
                    dstPack_.Maximum = Convert.ToInt32(read_, 16);
                    dstPack_.PacketType = 4;

                    Items.Add(new TaskItem() { Title = $"{read_} DSTPack dstVer: {dstPack_.Minimum}", Owner = read_, Schedule = dstPack_ });

                    dstPack_.RawData = payload_.Substring(0, 4); //setting value for fakeack
                    rest_ = payload_.Substring(4);
                    ParsePackets(ref rest_);
                    break;
                //********************************
                case "05": //Key prog pack
                    keyProgPack_ = new DeviceIdRecord();
                    keyProgPack_.SequenceNumber = Convert.ToInt32(read_, 16);
                    keyProgPack_.PacketType = 5;
                    keyProgPack_.Id = payload_.Substring(0, 4);
                    // The key id is six hex characters kept as text. The key ack packet reads the
                    // same width at offset 8.
                    keyProgPack_.Name = payload_.Substring(4, 6);
                    keyProgPack_.Category = payload_.Substring(10, 4);
                    keyProgPack_.Description = payload_.Substring(14, 4);

                    Items.Add(new TaskItem() { Title = $"{read_} KeyProgPack. ZoneId: '0x{keyProgPack_.Id}' KeyId: '{keyProgPack_.Name}' DataVerHard: '{keyProgPack_.Category}' DataVerSoft: '{keyProgPack_.Description}'", Owner = read_, Schedule = keyProgPack_ });

                    keyProgPack_.RawData = payload_.Substring(0, 18); //setting value for fakeack
                    rest_ = payload_.Substring(18);
                    ParsePackets(ref rest_);
                    break;
                //********************************
                case "06": //Audit trail pack
                    auditTrailPack_ = new Note();
                    // The first eight characters are kept as text and are not shown in the entry.
                    auditTrailPack_.Label = payload_.Substring(0, 8);
                    auditTrailPack_.Position = Convert.ToInt32(payload_.Substring(8, 8), 16);
                    auditTrailPack_.Summary = payload_.Substring(16, 4);
                    auditTrailPack_.SequenceNumber = Convert.ToInt32(read_, 16);
                    auditTrailPack_.PacketType = 6;

                    Items.Add(new TaskItem() { Title = $"{read_} AuditTrailPack: SerNo: '{auditTrailPack_.Position}' ZoneID '0x{auditTrailPack_.Summary}'", Owner = read_, Schedule = auditTrailPack_ });

                    auditTrailPack_.RawData = payload_.Substring(0, 20); //setting value for fakeack
                    rest_ = payload_.Substring(20);
                    ParsePackets(ref rest_);
                    break;
                //********************************
                case "10": //Lock acknowledge packet
                    lockAck_ = new SessionRecord();
                    lockAck_.Reason = payload_.Substring(0, 8);
                    lockAck_.Priority = Convert.ToInt32(payload_.Substring(8, 8), 16);
                    lockAck_.Detail = payload_.Substring(16, 8);
                    lockAck_.Status = payload_.Substring(24, 4);
                    lockAck_.SequenceNumber = Convert.ToInt32(read_, 16);
                    // Type text "10" is hex, so PacketType is stored as 16.
                    lockAck_.PacketType = 16;

                    Items.Add(new TaskItem() { Title = $"{read_} Lock ack packet: Time: {lockAck_.Reason} Serial: '{lockAck_.Priority}' TaskId: {lockAck_.Detail} ZoneId: '0x{lockAck_.Status}'", Owner = read_, Schedule = lockAck_ });

                    lockAck_.RawData = payload_.Substring(0, 28); //setting value for fakeack
                    rest_ = payload_.Substring(28);
                    ParsePackets(ref rest_);
                    break;
                //********************************
                case "11": //Key acknowledge packet
                    keyAck_ = new DeviceNameRecord();
                    keyAck_.Value = payload_.Substring(0, 8);
                    keyAck_.Label = payload_.Substring(8, 6);
                    keyAck_.Tag = payload_.Substring(14, 4);
                    keyAck_.Title = payload_.Substring(18, 4);
                    keyAck_.SequenceNumber = Convert.ToInt32(read_, 16);
                    // Type text "11" is hex, so PacketType is stored as 17.
                    keyAck_.PacketType = 17;

                    Items.Add(new TaskItem() { Title = $"{read_} Key ack packet; KeyID: '{keyAck_.Label}'", Schedule = keyAck_ });

                    keyAck_.RawData = payload_.Substring(0, 22); //setting value for fakeack
                    rest_ = payload_.Substring(22);
                    ParsePackets(ref rest_);
                    break;
                default:
                    break;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// This pack is sent as an answer to the reader details command.
    /// </summary>
    /// <param name="answer">Command data</param>
    private void ParseReaderDetails(string answer)
    {
        string read_;
        // The twelve counters start at character 24, two hex characters each, so the answer must
        // hold at least 48 characters. There is no try here, so a shorter answer throws out of
        // LoadItems before any packet is read.
        read_ = answer.Substring(24);

        // Segmentt
        // Each counter is one byte, so it ranges from 0 to 255. For example, "02" gives 2.
        Items.Add(new TaskItem() { Title = $"Seg yhteensä: {Convert.ToInt32(read_.Substring(0, 2), 16)}" });

        // vapaa seg
        Items.Add(new TaskItem() {
                            Title = $"Seg vapaana: {Convert.ToInt32(read_.Substring(2, 2), 16)}"
                        }
        );

        // # Firmiksiä
        Items.Add(new TaskItem() { Title = $"Num Firmiksiä: {Convert.ToInt32(read_.Substring(4, 2), 16)}" });

        // # FirmisSeg
        Items.Add(new TaskItem() { Title = $"Num FirmisSeg: {Convert.ToInt32(read_.Substring(6, 2), 16)}" });

        // # LockMLpak
        Items.Add(new TaskItem() { Title = $"Num LockMLpak: {Convert.ToInt32(read_.Substring(8, 2), 16)}" });

        // # LockOhjPak
        Items.Add(new TaskItem() { Title = $"Num LockOhjPak: {Convert.ToInt32(read_.Substring(10, 2), 16)}" });

        // # LockKuit
        Items.Add(new TaskItem() { Title = $"Num LockKuit: {Convert.ToInt32(read_.Substring(12, 2), 16)}" });

        // # KeyOhjPak
        Items.Add(new TaskItem() { Title = $"Num KeyOhjPak: {Convert.ToInt32(read_.Substring(14, 2), 16)}" });

        // # KeyKuit
        Items.Add(new TaskItem() { Title = $"Num KeyKuit: {Convert.ToInt32(read_.Substring(16, 2), 16)}" });

        // # LogPak
        Items.Add(new TaskItem() { Title = $"Num LogPak: {Convert.ToInt32(read_.Substring(18, 2), 16)}" });

        // # LogSeg
        Items.Add(new TaskItem() { Title = $"Num LogSeg: {Convert.ToInt32(read_.Substring(20, 2), 16)}" });

        Items.Add(new TaskItem() { Title = $"Num DSTpak: {Convert.ToInt32(read_.Substring(22, 2), 16)}" });
    }
}
