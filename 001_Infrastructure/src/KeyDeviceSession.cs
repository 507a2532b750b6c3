/*
 * Adapts a session object to two key-programming interfaces. It turns the session's message events
 * into DeviceConnectedEventArgs with a device state, exposes the current key's settings as
 * read-only properties, and builds or sends query packets through the session's Configuration.
 * Session callbacks are split in two: message-carrying events go to OnKeyMessage, and the rest
 * raise Disconnected and then StatusChanged. A failed packet result has its error code turned into
 * a ProgrammingException message by the error translator. The explicit interface members at the
 * end mostly forward to the public members under other names, so both interfaces share the same
 * events and session state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydeto.P10if;
using JaldaTra.Application.Keys;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Domain.Keys.Update;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

/// <summary>
/// The class holds only its dependencies; every property reads the session's current
/// ActiveSettings, PendingMode or DeviceType at call time, so values change as the session changes.
/// </summary>
public class KeyDeviceSession : IHardPacketService, IKeyProgrammingManager
{
    #region Variables

    public const string CodeStatusRequest = "02";

    public const string CodeReadRequest = "10";

    /// <summary>
    /// QueryVersion and QueryDeviceType are passed as the first two arguments of every BuildPacket
    /// call in this class.
    /// </summary>
    private const byte QueryVersion = 1;

    private const byte QueryDeviceType = 128;

    /// <summary>
    /// Only this kind and CommissionedFobType count as a present, supported fob in OnKeyMessage and
    /// IsFobPresent; any other kind gets DeviceState.Unknown.
    /// </summary>
    private const eFobType SimpleFobType = (eFobType)21;

    private const eFobType CommissionedFobType = (eFobType)46;

    private readonly IAuthSession _session;

    private readonly ITimeZoneProvider _dataService;

    private readonly IClientEvents _eventSource;

    private readonly IKeyTypeResolver _keyTypeResolver;

    /// <summary>
    /// Turns the error code of a failed packet result into the message of the ProgrammingException
    /// that is thrown.
    /// </summary>
    private readonly ErrorTranslator _errorTranslator;

    #endregion

    #region Ctor

    public KeyDeviceSession(IAuthSession session,
                            ITimeZoneProvider dataService,
                            IClientEvents eventSource,
                            IKeyTypeResolver keyTypeResolver,
                            ErrorTranslator errorTranslator)
    {
        _session = session;
        _dataService = dataService;
        _eventSource = eventSource;
        _keyTypeResolver = keyTypeResolver;
        _errorTranslator = errorTranslator;

        // Events carrying a message go to OnKeyMessage; Completed, Reset, Initialized and
        // Disconnected go to OnSessionChanged. Raising is null-conditional, so a session event
        // that arrives before anyone subscribes here is dropped.
        _session.ProgressChanged += OnKeyMessage;
        _session.Completed += OnSessionChanged;
        _session.Updated += OnKeyMessage;
        _session.Reset += OnSessionChanged;
        _session.ErrorOccurred += OnKeyMessage;
        _session.Initialized += OnSessionChanged;
        _session.DataReceived += OnKeyMessage;
        _session.Disconnected += OnSessionChanged;
    }

    #endregion

    #region Events

    public event EventHandler Connected;

    public event EventHandler Disconnected;

    public event EventHandler<DeviceConnectedEventArgs> KeyDataReceived;

    public event EventHandler StatusChanged;

    /// <summary>
    /// Every one of the four session events, Initialized included, is reported as Disconnected
    /// followed by StatusChanged, in that order.
    /// </summary>
    private void OnSessionChanged(object sender, EventArgs e)
    {
        Disconnected?.Invoke(this, EventArgs.Empty);
        StatusChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Handles ProgressChanged, Updated, ErrorOccurred and DataReceived alike. It copies the
    /// message fields into connection parameters, resolves key and device type from the message
    /// kind, picks a state, raises KeyDataReceived, and raises Connected only for a pinned message
    /// on page 134.
    /// </summary>
    private void OnKeyMessage(object sender, MessageEventArgs e)
    {
        var parameters = new KeyConnectionParameters
        {
            SerialNumber = e.Message.Age.ToString(),
            DstVersion = e.Message.Limit,
            BlockListVersion = e.Message.Offset,
            HardwareVersion = e.Message.Size,
            SoftwareVersion = e.Message.Generation,
            Label = e.Message.Path,
            Type = _keyTypeResolver.ResolveKeyType(e.Message.Kind)
        };

        var eventArgs = new DeviceConnectedEventArgs(parameters);
        eventArgs.SetConnectedDeviceType(_keyTypeResolver.ResolveDeviceType(e.Message.Kind));

        var fobType = e.Message.Kind;
        bool isSupported = fobType == SimpleFobType || fobType == CommissionedFobType;

        // For a supported kind, page 130 or 131 gives Empty, and page 134 gives Valid when pinned
        // and Unknown otherwise. Any other page leaves the state as the event args were built.
        // Example: kind 46, page 134, IsPinned false gives Unknown and no Connected event.
        if (isSupported)
        {
            var page = e.Message.Page;
            if ((int)page == 130 || (int)page == 131)
            {
                eventArgs.SetDeviceState(DeviceState.Empty);
            }
            else if ((int)page == 134)
            {
                eventArgs.SetDeviceState(e.Message.IsPinned ? DeviceState.Valid : DeviceState.Unknown);
            }
        }
        else
        {
            eventArgs.SetDeviceState(DeviceState.Unknown);
        }

        // KeyDataReceived is raised before Connected, so a subscriber to both sees the key data
        // first.
        KeyDataReceived?.Invoke(this, eventArgs);

        var message = e.Message;
        if (message != null && (int)message.Page == 134 && message.IsPinned)
        {
            Connected?.Invoke(this, EventArgs.Empty);
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Both values come from the pending mode, not from ActiveSettings, and fall back to 0 when no
    /// mode is pending.
    /// </summary>
    public int BlocklistNumber => _session.PendingMode?.Offset ?? 0;

    public int DataVersion => _session.PendingMode?.Priority ?? 0;

    /// <summary>
    /// Returns false while no settings are active, even if DeviceType holds a supported kind; the
    /// type is compared only after that check.
    /// </summary>
    public bool IsFobPresent
    {
        get
        {
            var session = _session;
            if (session == null || session.ActiveSettings == null)
            {
                return false;
            }
            var fobType = session.DeviceType;
            return fobType == SimpleFobType || fobType == CommissionedFobType;
        }
    }

    public bool IsCommissioned
    {
        get
        {
            var session = _session;
            if (session == null || session.ActiveSettings == null)
            {
                return false;
            }
            return session.DeviceType == CommissionedFobType;
        }
    }

    public bool IsSimpleFob
    {
        get
        {
            var session = _session;
            if (session == null || session.ActiveSettings == null)
            {
                return false;
            }
            return session.DeviceType == SimpleFobType;
        }
    }

    /// <summary>
    /// A commissioned fob reports its settings' Title. Any other type formats PortState as ten
    /// uppercase hex digits, zero-padded, so 255 gives 00000000FF. Both branches give null when no
    /// settings are active.
    /// </summary>
    public string EncodedSerialNumber
    {
        get
        {
            if (_session.DeviceType == CommissionedFobType)
            {
                return _session.ActiveSettings?.Title;
            }
            var key = _session.ActiveSettings;
            if (key == null)
            {
                return null;
            }
            return key.PortState.ToString("X10");
        }
    }

    /// <summary>
    /// Decimal form of the same PortState; null when no settings are active.
    /// </summary>
    public string SerialNumberText => _session.ActiveSettings?.PortState.ToString();

    public string DeviceName => _session.ActiveSettings?.GetLabel();

    public string Version => _session.ActiveSettings?.FirmwareVersion;

    /// <summary>
    /// Holder 134 makes the key locked and holders 130 or 131 make it ready; without active
    /// settings both IsLocked and IsReady are false.
    /// </summary>
    public bool IsLocked
    {
        get
        {
            var key = _session.ActiveSettings;
            if (key == null)
            {
                return false;
            }
            return (int)key.Holder == 134;
        }
    }

    public bool IsReady
    {
        get
        {
            var key = _session.ActiveSettings;
            if (key == null)
            {
                return false;
            }
            var mode = key.Holder;
            return (int)mode == 130 || (int)mode == 131;
        }
    }

    public bool HasAlarm
    {
        get
        {
            var key = _session.ActiveSettings;
            if (key == null)
            {
                return false;
            }
            return key.IsActive;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Builds the fixed factory query first. An empty packet is refused with an exception before
    /// anything is sent; otherwise the packet is read through the session, with the device type
    /// passed as an int.
    /// </summary>
    public async Task<string> ReadCodeAsync()
    {
        var code = QueryFactoryRecord();
        if (string.IsNullOrEmpty(code))
        {
            throw new ProgrammingException(EnabledGate.DecodeString("", 3, "G5VT1XVZ5D3AYX221XA2FND5Z1A473XW6B8XQ0NVXIEAPQ9LM8G5VSRP8IVM0X"));
        }
        return await _session.ReadValueAsync(code, (int)_session.DeviceType);
    }

    /// <summary>
    /// Common path for most of the async members below; null or empty input throws before the
    /// session is called.
    /// </summary>
    public async Task<string> ReadDataAsync(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            throw new ProgrammingException(EnabledGate.DecodeString("", 0, "NSKI9R7PEUFIS39FGAPP32PCAG476B6G6T5F4LINWYCG00M2HRZ0SD07Q8DXF"));
        }
        return await _session.ReadValueAsync(input, (int)_session.DeviceType);
    }

    /// <summary>
    /// Makes the same empty check and the same session ReadValueAsync call as ReadDataAsync, with
    /// its own error message.
    /// </summary>
    public async Task<string> WriteDataAsync(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            throw new ProgrammingException(EnabledGate.DecodeString("", 0, "CBWJ40FWWD0U61ZRA4JUGZZVA1EC7QQYQQWYEVGHUNAKH5KE4EK2"));
        }
        return await _session.ReadValueAsync(data, (int)_session.DeviceType);
    }

    /// <summary>
    /// Builds a query packet for the given serial, key number and data version, using the current
    /// BlocklistNumber cast to short. In an unchecked context a value above 32767 wraps, so 40000
    /// becomes -25536. A result with an error is thrown as a ProgrammingException; otherwise the
    /// packet text is returned.
    /// </summary>
    public string QueryRecord(long serialNumber, int keyNumber, int dataVersion)
    {
        var result = _session.Configuration.BuildPacket(
            QueryVersion,
            QueryDeviceType,
            EnabledGate.DecodeString("", 12, "5OIVN5SX0WBGAF0ZLM8V5BB79HY6ECOSB9CRN689MWWKZDVEB0B7E0M2PEGK"),
            serialNumber,
            keyNumber,
            dataVersion,
            _session.Configuration.PortState,
            string.Empty,
            EnabledGate.DecodeString("", 12, "5OIVN5SX0WBGAF0ZLM8V5BB79HY6ECOSB9CRN689MWWKZDVEB0B7E0M2PEGK"),
            string.Empty,
            (short)BlocklistNumber,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            "0");
        if (result.HasError())
        {
            throw new ProgrammingException(_errorTranslator.GetMessage(result.Error.Code));
        }
        return result.Value;
    }

    /// <summary>
    /// Fetches the current time zone name and passes it to ReadDataAsync. keepAlive decides whether
    /// failures reach the caller.
    /// </summary>
    public async Task<string> PrepareAsync(bool keepAlive = false)
    {
        var code = await _dataService.GetCurrentTimeZoneName();
        if (!keepAlive)
        {
            // Without keepAlive, a null or empty name reaches ReadDataAsync and its exception goes
            // to the caller.
            return await ReadDataAsync(code);
        }
        if (code == null)
        {
            _eventSource.OnTimePacketNotReceived(TimePacketFailureCode.ServerError);
            return string.Empty;
        }
        // With keepAlive, failures are reported through the event source and swallowed. An empty
        // name passes the null check, makes ReadDataAsync throw, and is reported as
        // ProgrammingKeyError.
        try
        {
            return await ReadDataAsync(code);
        }
        catch (Exception)
        {
            _eventSource.OnTimePacketNotReceived(TimePacketFailureCode.ProgrammingKeyError);
            return string.Empty;
        }
    }

    public async Task<string> ResolveAsync(string input)
    {
        // The synchronous SendChunkedData runs as a separate task through Task.Factory.StartNew;
        // its error result is checked after the await and thrown as a ProgrammingException.
        var result = await Task.Factory.StartNew(() => _session.Configuration.SendChunkedData(input));
        if (result.HasError())
        {
            throw new ProgrammingException(_errorTranslator.GetMessage(result.Error.Code));
        }
        return result.Value;
    }

    /// <summary>
    /// Unlike ReadDataAsync, null or empty input returns an empty string instead of throwing.
    /// </summary>
    public async Task<string> ReadPagesAsync(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return string.Empty;
        }
        return await ReadDataAsync(input);
    }

    public async Task<string> LookupAsync(string input)
    {
        return await ReadDataAsync(input);
    }

    /// <summary>
    /// Starts the session, then raises device info only if a mode is pending. Here page 134 alone
    /// gives Valid and every other page gives Empty, with no pin check, unlike OnKeyMessage.
    /// </summary>
    public void RaiseStatusChanged()
    {
        _session.Start();
        var pending = _session.PendingMode;
        if (pending == null)
        {
            return;
        }
        var message = new DeviceConnectionInfo
        {
            SerialNumber = pending.Age.ToString(),
            State = (int)pending.Page == 134 ? DeviceState.Valid : DeviceState.Empty,
            DstVersion = pending.Limit,
            BlockListVersion = pending.Offset,
            HardwareVersion = pending.Size,
            SoftwareVersion = pending.Generation,
            Model = pending.Path
        };
        _eventSource.OnDeviceInfoReceived(this, message);
    }

    /// <summary>
    /// Sends a lock command for each key in collection order on a separate task and stops at the
    /// first error. That error is thrown inside the task and rethrown by the await, and commands
    /// for keys before it have already been sent. The returned value is the last key's result.
    /// Because an empty collection is refused up front, current is always replaced by at least one
    /// real result.
    /// </summary>
    public async Task<string> ReadAllAsync(ICollection<string> keys)
    {
        if (keys.Count == 0)
        {
            throw new ProgrammingException(EnabledGate.DecodeString("", 11, "DJ00F5HFDZMQDKCMB2DR7M3NUMQNRDI09OG0889QB5LUA8OY147BX5B6IM65MN"));
        }
        var result = await Task.Factory.StartNew(() =>
        {
            var current = new ValueErrorScope<string>();
            foreach (var key in keys)
            {
                current = _session.Configuration.SendLockCommand(key);
                if (current.HasError())
                {
                    throw new ProgrammingException(_errorTranslator.GetMessage(current.Error.Code));
                }
            }
            return current;
        });
        return result.Value;
    }

    /// <summary>
    /// Commission queries always use uint.MaxValue as the serial and the commissioning data
    /// version, while BuildHardPacketQuery keeps the dto's serial and uses the hard-packet data
    /// version.
    /// </summary>
    public string BuildCommissionQuery(K5KeyHardPacketDataQueryResponseDto dto)
    {
        return SendQuery(new KeyHardPacketInformationQueryResponseDto
        {
            SerialNumber = uint.MaxValue,
            KeyNumber = dto.KeyNumber,
            DataVersion = dto.DataVersionCommissioningPacket,
            BlocklistNumber = dto.BlocklistNumber,
        });
    }

    public string BuildHardPacketQuery(K5KeyHardPacketDataQueryResponseDto dto)
    {
        return SendQuery(new KeyHardPacketInformationQueryResponseDto
        {
            SerialNumber = dto.SerialNumber,
            KeyNumber = dto.KeyNumber,
            DataVersion = dto.DataVersionHardPacket,
            BlocklistNumber = dto.BlocklistNumber,
        });
    }

    /// <summary>
    /// Uses the same argument layout as QueryRecord, but with the literal FOB in both text
    /// positions and every number taken from the dto. The caller's blocklist number is used rather
    /// than the pending one, with the same short cast.
    /// </summary>
    public string SendQuery(KeyHardPacketInformationQueryResponseDto dto)
    {
        var cayKeyWithVersion = _session.Configuration.BuildPacket(
            QueryVersion,
            QueryDeviceType,
            "FOB",
            dto.SerialNumber,
            dto.KeyNumber,
            dto.DataVersion,
            _session.Configuration.PortState,
            string.Empty,
            "FOB",
            string.Empty,
            (short)dto.BlocklistNumber,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            "0");
        if (cayKeyWithVersion.HasError())
        {
            throw new ProgrammingException(_errorTranslator.GetMessage(cayKeyWithVersion.Error.Code));
        }
        return cayKeyWithVersion.Value;
    }

    /// <summary>
    /// Overwrites the caller's dto serial with uint.MaxValue before sending, so the change stays
    /// visible to the caller after the call.
    /// </summary>
    public string SendSerialQuery(KeyHardPacketInformationQueryResponseDto dto)
    {
        dto.SerialNumber = uint.MaxValue;
        return SendQuery(dto);
    }

    /// <summary>
    /// Throws a plain Exception, not a ProgrammingException, when no settings are active.
    /// </summary>
    public string ReadSerial()
    {
        if (_session.ActiveSettings != null && SerialNumberText != null)
        {
            return SerialNumberText;
        }
        throw new Exception(EnabledGate.DecodeString("", 6, "FS9218EQN9557K41SBL2K5H32MW9M1LAYYG0H7ZXSMP2UP6VPB3K"));
    }

    public async Task<string> CommitAsync(string input)
    {
        return await ReadDataAsync(input);
    }

    /// <summary>
    /// Fixed query with serial uint.MaxValue and key number, data version and blocklist all 0; only
    /// PortState comes from the session's configuration.
    /// </summary>
    private string QueryFactoryRecord()
    {
        var result = _session.Configuration.BuildPacket(
            QueryVersion,
            QueryDeviceType,
            EnabledGate.DecodeString("", 6, "QQBB1TKTTSN9U9NAGDX34A9TX2OPFS1KL3M7KLH677ZS9KD8QWWUCTLGBKCPVX"),
            uint.MaxValue,
            0,
            0,
            _session.Configuration.PortState,
            string.Empty,
            EnabledGate.DecodeString("", 6, "QQBB1TKTTSN9U9NAGDX34A9TX2OPFS1KL3M7KLH677ZS9KD8QWWUCTLGBKCPVX"),
            string.Empty,
            0,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            "0");
        if (result.HasError())
        {
            throw new ProgrammingException(_errorTranslator.GetMessage(result.Error.Code));
        }
        return result.Value;
    }

    #endregion

    // IKeyProgrammingManager, as the dialogs name these members.
    event EventHandler<DeviceConnectedEventArgs> IKeyProgrammingManager.KeyFobConnected
    {
        // KeyFobConnected is the same event as KeyDataReceived, so it fires for every key message,
        // whatever state that message resolves to.
        add => KeyDataReceived += value;
        remove => KeyDataReceived -= value;
    }

    event EventHandler IKeyProgrammingManager.KeyFobDisconnected
    {
        // KeyFobDisconnected is the same event as Disconnected, which every non-message session
        // event raises.
        add => Disconnected += value;
        remove => Disconnected -= value;
    }

    // The programming key is connected once its own record (an AdminFob) is the session's current one.
    bool IKeyProgrammingManager.IsProgrammingKeyConnected => _session.TryReset(false);

    /// <summary>
    /// Like IsAnyDeviceConnected, this is true only with active settings and a supported fob kind.
    /// </summary>
    bool IKeyProgrammingManager.IsKeyConnected => IsFobPresent;

    // A K5 key is the key type the resolver gives the connected key's fob type.
    bool IKeyProgrammingManager.IsBluetoothK5Key =>
        _session.ActiveSettings != null && _keyTypeResolver.ResolveKeyType(_session.DeviceType) == KeyType.K5Key;

    // An empty key (holder 130 or 131, reported as DeviceState.Empty) has nothing on it to clear.
    bool IKeyProgrammingManager.SkipKeyProgramming => IsReady;

    // The connected key's label is its 32-digit key id; any other label gives no id.
    Guid? IKeyProgrammingManager.ConnectedProgrammingKeyId =>
        Guid.TryParseExact(_session.ActiveSettings?.GetLabel(), "N", out var id) ? id : null;

    string? IKeyProgrammingManager.ConnectedKeyLabel => DeviceName;

    bool IKeyProgrammingManager.IsAnyDeviceConnected() => IsFobPresent;

    string IKeyProgrammingManager.GetSerialNumber() => SerialNumberText;

    Task<string> IKeyProgrammingManager.ReadSydetoDataFromAuditMemoryAsync(string auditTrailReadPacket) =>
        ReadDataAsync(auditTrailReadPacket);

    // IHardPacketService, as the programming steps name these members: each hands on to the member
    // of this class with the same parameters and result.
    event EventHandler<DeviceConnectedEventArgs> IHardPacketService.PacketUpdated
    {
        add => KeyDataReceived += value;
        remove => KeyDataReceived -= value;
    }

    event EventHandler IHardPacketService.PacketFailed
    {
        add => Disconnected += value;
        remove => Disconnected -= value;
    }

    event EventHandler IHardPacketService.PacketStarted
    {
        // PacketStarted is Connected, raised only for a pinned page-134 message.
        add => Connected += value;
        remove => Connected -= value;
    }

    event EventHandler IHardPacketService.PacketCompleted
    {
        // PacketCompleted is StatusChanged, which fires together with PacketFailed on every
        // non-message session event.
        add => StatusChanged += value;
        remove => StatusChanged -= value;
    }

    string IHardPacketService.PacketVersion => Version;

    string IHardPacketService.PacketSerial => SerialNumberText;

    string IHardPacketService.PacketLabel => DeviceName;

    string IHardPacketService.PacketDescription => EncodedSerialNumber;

    /// <summary>
    /// PacketSize gives BlocklistNumber and PacketRetries gives DataVersion; both are 0 with no
    /// pending mode.
    /// </summary>
    int IHardPacketService.PacketSize => BlocklistNumber;

    int IHardPacketService.PacketRetries => DataVersion;

    bool IHardPacketService.IsPacketValid => IsFobPresent;

    bool IHardPacketService.IsPacketLocked => IsLocked;

    /// <summary>
    /// IsPacketPending is true only for a commissioned fob, IsPacketOpen only for a simple fob, and
    /// IsPacketClosed mirrors the settings' IsActive flag.
    /// </summary>
    bool IHardPacketService.IsPacketPending => IsCommissioned;

    bool IHardPacketService.IsPacketReady => IsReady;

    bool IHardPacketService.IsPacketOpen => IsSimpleFob;

    bool IHardPacketService.IsPacketClosed => HasAlarm;

    string IHardPacketService.BuildPacketData(K5KeyHardPacketDataQueryResponseDto packetData) => BuildCommissionQuery(packetData);

    string IHardPacketService.ParsePacketData(K5KeyHardPacketDataQueryResponseDto packetData) => BuildHardPacketQuery(packetData);

    string IHardPacketService.BuildPacketInfo(KeyHardPacketInformationQueryResponseDto packetInformation) => SendQuery(packetInformation);

    /// <summary>
    /// ParsePacketInfo changes the passed dto's serial through SendSerialQuery.
    /// </summary>
    string IHardPacketService.ParsePacketInfo(KeyHardPacketInformationQueryResponseDto packetInformation) => SendSerialQuery(packetInformation);

    string IHardPacketService.FormatPacketHeader(long serialNumber, int offset, int length) => QueryRecord(serialNumber, offset, length);

    string IHardPacketService.GetPacketHeader() => ReadSerial();

    /// <summary>
    /// SerializePackets sends one lock command per packet and throws on an empty collection.
    /// </summary>
    Task<string> IHardPacketService.SerializePackets(ICollection<string> packets) => ReadAllAsync(packets);

    Task<string> IHardPacketService.EncryptPacket(string packet) => ResolveAsync(packet);

    Task<string> IHardPacketService.DecryptPacket(string packet) => ReadPagesAsync(packet);

    /// <summary>
    /// force arrives as keepAlive, so a forced submit reports failures through the event source and
    /// returns an empty string rather than throwing.
    /// </summary>
    Task<string> IHardPacketService.SubmitPacket(bool force) => PrepareAsync(force);

    Task<string> IHardPacketService.ValidatePacket(string packet) => LookupAsync(packet);

    Task<string> IHardPacketService.ApplyPacket(string packet) => CommitAsync(packet);

    Task<string> IHardPacketService.ReadPacket(string packet) => ReadDataAsync(packet);

    Task<string> IHardPacketService.WritePacket(string packet) => WriteDataAsync(packet);

    Task<string> IHardPacketService.GeneratePacket() => ReadCodeAsync();

    /// <summary>
    /// ResetPacket does not invoke StatusChanged directly; it starts the session and may raise
    /// device info for a pending mode.
    /// </summary>
    void IHardPacketService.ResetPacket() => RaiseStatusChanged();
}
