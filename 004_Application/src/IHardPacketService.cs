/*
 * Handles hard-packet data for keys. It builds and parses that data from K5 key data and
 * key-information DTOs, formats headers, and serializes, encrypts and decrypts packets. It also
 * validates, applies, reads, writes, submits or generates packets asynchronously, passing every
 * packet as a string. Four events report start, update, failure and completion, and read-only
 * properties expose the current packet's details and state flags.
 */
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Domain.Keys.Update;

public interface IHardPacketService
{
    /// <summary>
    /// Only PacketUpdated carries data; the other three events use plain EventHandler.
    /// </summary>
    event EventHandler<DeviceConnectedEventArgs> PacketUpdated;
    event EventHandler PacketFailed;
    event EventHandler PacketStarted;
    event EventHandler PacketCompleted;
    string PacketVersion { get; }
    string PacketSerial { get; }
    string PacketLabel { get; }
    string PacketDescription { get; }
    int PacketSize { get; }
    int PacketRetries { get; }
    bool IsPacketValid { get; }
    bool IsPacketLocked { get; }
    bool IsPacketPending { get; }
    bool IsPacketReady { get; }
    bool IsPacketOpen { get; }
    bool IsPacketClosed { get; }
    string BuildPacketData(K5KeyHardPacketDataQueryResponseDto packetData);
    string ParsePacketData(K5KeyHardPacketDataQueryResponseDto packetData);
    string BuildPacketInfo(KeyHardPacketInformationQueryResponseDto packetInformation);
    string ParsePacketInfo(KeyHardPacketInformationQueryResponseDto packetInformation);
    string FormatPacketHeader(long serialNumber, int offset, int length);
    string GetPacketHeader();
    Task<string> SerializePackets(ICollection<string> packets);
    Task<string> EncryptPacket(string packet);
    Task<string> DecryptPacket(string packet);
    Task<string> SubmitPacket(bool force = false);
    Task<string> ValidatePacket(string packet);
    Task<string> ApplyPacket(string packet);
    Task<string> ReadPacket(string packet);
    Task<string> WritePacket(string packet);
    Task<string> GeneratePacket();
    void ResetPacket();
}
