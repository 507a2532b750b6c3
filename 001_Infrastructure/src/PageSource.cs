/// <summary>
/// The data one programming run gathers and hands from step to step: one instance is made per run
/// and shared by every step that takes it (KeyProcessor, KeyClearingHandler, ProcessingPipeline,
/// ScheduledPipeline, PageCacheLoader, RequestPacketProcessor, BlocklistSyncer).
/// Several values are set under one name and read under another; each pair shares one field.
/// </summary>
public sealed class PageSource
{
    private int? _blocklistVersion;
    private string? _blocklistFullPacket;
    private string? _blocklistIncrementPacket;
    private int _timeZoneVersion;
    private string? _timeZonePacket;
    private int _entryVersion;
    private string? _text;
    private string? _initialDataPayload;
    private string? _applicationDataPayload;
    private int _applicationHeaderPayload;
    private string? _nextPageToken;
    private string? _programmingResults;
    private List<string> _keyPackets = new();
    private int _totalCount;
    private string? _productDownloadLocation;
    private int _connectVersion;
    private string? _connectDownloadLocation;
    private int _gatewayVersion;
    private string? _gatewayFirmwareLocation;
    private string? _keypadFirmwareLocation;

    // Verify/transfer id: BlocklistSyncer sets it as LookupKey, KeyApplier and KeyLoader through
    // SetVerifyId, KeyLoader reads it as TransferId.
    public string? TransferId { get; private set; }
    public string? LookupKey { get => TransferId; init => TransferId = value; }
    public void SetVerifyId(string? id) => TransferId = id;

    // BlocklistSyncer sets the count it requires, KeyLoader reads it as its verify limit.
    public int MaxVerifyCount { get; private set; }
    public int RequiredCount { get => MaxVerifyCount; init => MaxVerifyCount = value; }

    // K5 packets: UpdateK5KeyHardPackets takes (hard packet, commissioning packet).
    public string? Organization { get; private set; }
    public string? NewOrganization { get; private set; }
    public void SetHardPacket(string? packet) => Organization = packet;
    public string? ReadHardPacket() => Organization;
    public void SetCommissioningTimeLimitPacket(string? packet) => NewOrganization = packet;

    // Blocklist version and packets.
    public int? BlocklistVersion() => _blocklistVersion;
    public void SetBlocklistVersion(int? version) => _blocklistVersion = version;
    public void SetFetchedBlocklistVersion(int version) => _blocklistVersion = version;
    public void SetEntryBlocklistVersion(int version) => _blocklistVersion = version;
    public int BlocklistVersionOrZero() => _blocklistVersion ?? 0;
    public void SetIncrementPacket(string? packet) => _blocklistIncrementPacket = packet;
    public void SetBlocklistIncrementPacket(string? incrementPacket) => _blocklistIncrementPacket = incrementPacket;
    public string? GetBlocklistIncrementPacket() => _blocklistIncrementPacket;
    public void SetBlocklistFullPacket(string? fullPacket) => _blocklistFullPacket = fullPacket;
    public string? GetBlocklistFullPacket() => _blocklistFullPacket;

    // Time-zone version and packet.
    public void SetTimeZoneVersion(int version) => _timeZoneVersion = version;
    public int GetTimeZoneVersion() => _timeZoneVersion;
    public void SetTimeZonePacket(string? packet) => _timeZonePacket = packet;
    public string? GetTimeZonePacket() => _timeZonePacket;

    // The lock entry's version for work other than programming.
    public void SetEntryVersion(int version) => _entryVersion = version;

    // Text kept for a later step: the password, or the key data KeyClearingAction leaves for ResetAction.
    public void SetPassword(string? text) => _text = text;
    public void SetKeyData(string? keyData) => _text = keyData;
    public string? GetSavedText() => _text;

    // Key packets, written to the key in order.
    public void SetKeyPackets(List<string> packets) => _keyPackets = packets;
    public List<string> GetKeyPackets() => _keyPackets;

    // Payloads written to the key.
    public void WriteInitialDataPayload(string? payload) => _initialDataPayload = payload;
    public string? GetInitialDataPayload() => _initialDataPayload;
    public void WriteApplicationDataPayload(string? payload) => _applicationDataPayload = payload;
    public void SetApplicationDataPayload(string? payload) => _applicationDataPayload = payload;
    public string? GetApplicationDataPayload() => _applicationDataPayload;
    public void WriteApplicationHeaderPayload(int blocklistNumber) => _applicationHeaderPayload = blocklistNumber;

    // Paging through the key store.
    public string? GetNextPageToken() => _nextPageToken;
    public void SetNextPageToken(string? token) => _nextPageToken = token;
    public int GetTotalCount() => _totalCount;

    // Programming results waiting to be sent.
    public string? ProgrammingResults() => _programmingResults;
    public void SetProgrammingResults(string? results) => _programmingResults = results;

    // Firmware to download for the device. No step of a run sets these, so they read as absent
    // and the download steps skip.
    public string? GetProductDownloadLocationForDevice() => _productDownloadLocation;
    public int GetConnectVersion() => _connectVersion;
    public string? GetConnectDownloadLocation() => _connectDownloadLocation;
    public int GetGatewayVersion() => _gatewayVersion;
    public string? GetGatewayFirmwareLocation() => _gatewayFirmwareLocation;
    public string? GetKeypadFirmwareLocation() => _keypadFirmwareLocation;
}
