/// <summary>
/// Common state of the device records that decode one reply line (Record64, Record84, HexRecord,
/// ShortRecord, LongRecord and the key acknowledgement records).
/// </summary>
public abstract class RecordBase : PortBase
{
    private bool clockError;
    private bool summerTime;
    private int timeProfileCount;
    private string latestTime;
    private int zoneId;
    private int task;
    private int packetVersion;
    private int packetType;
    private int blacklistedTokenCount;
    private int blacklistedKeyCount;
    private int softAccessRightCount;
    private int hardAccessRightCount;
    private int dataVersionSoft;
    private int length;
    private string rawText;
    private int errorCount;
    private int auditTrailCount;
    private int pairCount;
    private int dstVersion;
    private int programmingStatus;
    private int messageLength;
    private int pcbVersion;
    private int blacklistVersion;
    private int counter;
    private int keyId;
    private int secondaryId;
    private ConfigMode mode;
    private bool loggingEnabled;
    private bool changed;
    private bool blocked;
    private bool deleted;
    private bool attributeBit6;
    private bool statusBit6;
    private bool extendedAttributes;
    private bool statusBit2;
    private bool hasClock;
    private bool available;
    private bool hasM2;
    private bool hasM1;
    private int statusFlags;
    private int eventCount;
    private int retryCount;
    private int useCount;
    private int taskId;
    private int dataVersionHard;
    private int state;
    private int extraValue;
    private int softwareVersion;
    private int pcbRevision;
    private int attributes;
    private int m2Value;
    private int m1Value;
    private int headerType;
    private int field168;
    private string reference;
    private string headerText;
    private char typeChar;

    /// <summary>
    /// Modes 0 to 3 are built from two bits: bit 1 of the attributes and bit 0 of the status flags.
    /// </summary>
    public enum ConfigMode { Value0, Value1, Value2, Value3, Value4 }

    public bool IsClockError() => clockError;
    public void SetClockError(bool value) => clockError = value;
    public bool IsSummerTime() => summerTime;
    public void SetSummerTime(bool value) => summerTime = value;
    public int GetTimeProfileCount() => timeProfileCount;
    public void SetTimeProfileCount(int value) => timeProfileCount = value;
    public string GetLatestTime() => latestTime;
    public void SetLatestTime(string value) => latestTime = value;
    public int GetZoneNumber() => zoneId;
    public void SetZoneNumber(int value) => zoneId = value;
    public int GetTaskCode() => task;
    public void SetTaskCode(int value) => task = value;
    public int GetPacketVersion() => packetVersion;
    public void SetPacketVersion(int value) => packetVersion = value;
    public int GetPacketTypeId() => packetType;
    public void SetPacketTypeId(int value) => packetType = value;
    public int GetBlacklistedTokenCount() => blacklistedTokenCount;
    public void SetBlacklistedTokenCount(int value) => blacklistedTokenCount = value;
    public int GetBlacklistedKeyCount() => blacklistedKeyCount;
    public void SetBlacklistedKeyCount(int value) => blacklistedKeyCount = value;
    public int GetSoftAccessRightCount() => softAccessRightCount;
    public void SetSoftAccessRightCount(int value) => softAccessRightCount = value;
    public int GetHardAccessRightCount() => hardAccessRightCount;
    public void SetHardAccessRightCount(int value) => hardAccessRightCount = value;
    public int GetDataVersionSoft() => dataVersionSoft;
    public void SetDataVersionSoft(int value) => dataVersionSoft = value;

    /// <summary>
    /// Characters of the reply line that this record takes up.
    /// </summary>
    public int GetLength() => length;
    public void SetLength(int value) => length = value;

    /// <summary>
    /// The reply line cut to GetLength().
    /// </summary>
    public void SetRawText(string value) => rawText = value;
    public int GetErrorCount() => errorCount;
    public void SetErrorCount(int value) => errorCount = value;
    public int GetAuditTrailCount() => auditTrailCount;
    public void SetAuditTrailCount(int value) => auditTrailCount = value;

    /// <summary>
    /// Number of ten-character pairs (reference, value) that follow the header.
    /// </summary>
    public int GetPairCount() => pairCount;
    public void SetPairCount(int value) => pairCount = value;
    public int GetDstVersion() => dstVersion;
    public void SetDstVersion(int value) => dstVersion = value;
    public void SetProgrammingStatusCode(int value) => programmingStatus = value;
    public void SetMessageLength(int value) => messageLength = value;
    public int GetPcbVersion() => pcbVersion;
    public void SetPcbVersion(int value) => pcbVersion = value;
    public int GetBlacklistVersion() => blacklistVersion;
    public void SetBlacklistVersion(int value) => blacklistVersion = value;
    public int GetCounter() => counter;
    public void SetCounter(int value) => counter = value;
    public int GetKeyId() => keyId;
    public void SetKeyId(int value) => keyId = value;
    public int GetSecondaryId() => secondaryId;
    public void SetSecondaryId(int value) => secondaryId = value;
    public ConfigMode GetMode() => mode;
    public void SetMode(ConfigMode value) => mode = value;
    public bool IsLoggingEnabled() => loggingEnabled;
    public void SetLoggingEnabled(bool value) => loggingEnabled = value;
    public void SetChanged(bool value) => changed = value;
    public void SetBlocked(bool value) => blocked = value;
    public void SetDeleted(bool value) => deleted = value;
    public void SetAttributeBit6(bool value) => attributeBit6 = value;
    public void SetStatusBit6(bool value) => statusBit6 = value;
    public void SetExtendedAttributes(bool value) => extendedAttributes = value;
    public void SetStatusBit2(bool value) => statusBit2 = value;
    public bool HasClock() => hasClock;
    public void SetHasClock(bool value) => hasClock = value;
    public void SetAvailable(bool value) => available = value;
    public void SetHasM2(bool value) => hasM2 = value;
    public void SetHasM1(bool value) => hasM1 = value;

    /// <summary>
    /// The second flag byte; 255 means it is not set.
    /// </summary>
    public int GetStatusFlags() => statusFlags;
    public void SetStatusFlags(int value) => statusFlags = value;
    public void SetEventCount(int value) => eventCount = value;
    public void SetRetryCount(int value) => retryCount = value;
    public void SetUseCount(int value) => useCount = value;
    public int GetTaskId() => taskId;
    public void SetTaskId(int value) => taskId = value;
    public int GetDataVersionHard() => dataVersionHard;
    public void SetDataVersionHard(int value) => dataVersionHard = value;
    public void SetStateCode(int value) => state = value;
    public void SetExtraValue(int value) => extraValue = value;
    public int GetSoftwareVersion() => softwareVersion;
    public void SetSoftwareVersion(int value) => softwareVersion = value;
    public void SetPcbRevision(int value) => pcbRevision = value;

    /// <summary>
    /// The first flag word.
    /// </summary>
    public int GetAttributes() => attributes;
    public void SetAttributes(int value) => attributes = value;
    public void SetM2Value(int value) => m2Value = value;
    public void SetM1Value(int value) => m1Value = value;
    public void SetHeaderType(int value) => headerType = value;
    public void SetField168(int value) => field168 = value;
    public void SetReference(string value) => reference = value;
    public void SetHeaderText(string value) => headerText = value;
    public void SetTypeChar(char value) => typeChar = value;
}
