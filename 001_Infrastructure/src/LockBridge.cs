/*
 * Adapts an authenticated device session to the two lock-programming interfaces this class
 * implements, mapping each interface member onto a public method. Session events come in through
 * three private handlers. These turn the pending page or message into DeviceLockEventArgs,
 * serial-number strings or resolved device types, and re-raise them on five delegate fields that
 * callers subscribe to through lock-free add and remove methods. Outgoing requests are built as
 * packets by the session's configuration and sent through ReadValueAsync. Several queries call
 * session.Start before reading PendingMode or ActiveSettings, and support checks compare the fob
 * type and generation against a static table of minimum versions.
 */
using Sydeto.P10if;
using JaldaTra.Application.Locks;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Application.Programming;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Holds no state of its own beyond the five handler fields; every device query reads the injected
/// session at call time, so results follow whatever page or settings the session currently exposes.
/// </summary>
internal class LockBridge : ILockDeviceSession, IDisposable, ILockProgrammingManager
{
    /// <summary>
    /// Passed as the first BuildPacket argument by both FetchCodeAsync and SendCommand.
    /// </summary>
    private const byte CommandVersion = 1;

    /// <summary>
    /// The mode argument for BuildPacket in FetchCodeAsync and, in SendCommand, for every device
    /// type except NetworkModule and Hybrid.
    /// </summary>
    private const byte DefaultMode = 129;

    /// <summary>
    /// Replaces DefaultMode in SendCommand for NetworkModule and Hybrid requests.
    /// </summary>
    private const byte P10Mode = 128;

    private const string CommandPrefix = "0C";

    /// <summary>
    /// Minimum generation per fob type, filled once by the static constructor; a fob type absent
    /// from this table counts as unsupported in IsSupported.
    /// </summary>
    private static readonly Dictionary<eFobType, int> minimumVersions;

    /// <summary>
    /// Source of every device reading and the target of all packet sends; its eight events are
    /// attached in ResubscribeHandlers and detached in Dispose.
    /// </summary>
    private readonly IAuthSession session;

    /// <summary>
    /// Receives the DeviceConnectionInfo built by OnStatusUpdated.
    /// </summary>
    private readonly IClientEvents eventSource;

    /// <summary>
    /// Maps a message's fob kind to a ConnectedDeviceType in OnDeviceMessage.
    /// </summary>
    private readonly IKeyTypeResolver keyTypeResolver;

    /// <summary>
    /// Turns a packet-build error code into the message text of a ProgrammingException.
    /// </summary>
    private readonly ErrorTranslator errorTranslator;

    /// <summary>
    /// Backend lookup used only by GetLockInformationAsync.
    /// </summary>
    private readonly ILocksProvider locksProvider;

    /// <summary>
    /// Raised by OnMessage for every ErrorOccurred message from the session; the two interfaces'
    /// LockConnected and DeviceEvent both subscribe here.
    /// </summary>
    private EventHandler<DeviceLockEventArgs> lockRequested;

    private EventHandler connected;

    private EventHandler<string> statusChanged;

    private EventHandler ready;

    private EventHandler<ConnectedDeviceType> deviceConnected;

    /// <summary>
    /// Lock-free subscribe: reads the current delegate, combines the new handler into a copy and
    /// swaps it in only if the field still holds what was read. If another thread changed the field
    /// meanwhile, CompareExchange returns that newer value and the loop retries from it, so no
    /// concurrent subscription is lost.
    /// </summary>
    public void AddLockRequested(EventHandler<DeviceLockEventArgs> value)
    {
        EventHandler<DeviceLockEventArgs> eventHandler = this.lockRequested;
        EventHandler<DeviceLockEventArgs> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<DeviceLockEventArgs> value2 = (EventHandler<DeviceLockEventArgs>)Delegate.Combine(eventHandler2, value);
            // CompareExchange returns the field's previous value; equality with eventHandler2
            // means the swap took effect and the loop ends.
            eventHandler = Interlocked.CompareExchange(ref this.lockRequested, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Same retry loop as AddLockRequested, but with Delegate.Remove. Removing a handler that was
    /// never added leaves the list unchanged, and removing the last one sets the field to null.
    /// </summary>
    public void RemoveLockRequested(EventHandler<DeviceLockEventArgs> value)
    {
        EventHandler<DeviceLockEventArgs> eventHandler = this.lockRequested;
        EventHandler<DeviceLockEventArgs> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<DeviceLockEventArgs> value2 = (EventHandler<DeviceLockEventArgs>)Delegate.Remove(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.lockRequested, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Same compare-and-swap pattern for the connected handlers, which OnSessionEvent raises after
    /// the ready handlers.
    /// </summary>
    public void AddConnected(EventHandler value)
    {
        EventHandler eventHandler = this.connected;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.connected, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveConnected(EventHandler value)
    {
        EventHandler eventHandler = this.connected;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.connected, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Same pattern for statusChanged, which OnMessage raises with the serial number only for a
    /// pinned Status134 page.
    /// </summary>
    public void AddStatusChanged(EventHandler<string> value)
    {
        EventHandler<string> eventHandler = this.statusChanged;
        EventHandler<string> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<string> value2 = (EventHandler<string>)Delegate.Combine(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.statusChanged, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveStatusChanged(EventHandler<string> value)
    {
        EventHandler<string> eventHandler = this.statusChanged;
        EventHandler<string> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<string> value2 = (EventHandler<string>)Delegate.Remove(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.statusChanged, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Same pattern for ready, raised first by OnSessionEvent.
    /// </summary>
    public void AddReady(EventHandler value)
    {
        EventHandler eventHandler = this.ready;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.ready, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveReady(EventHandler value)
    {
        EventHandler eventHandler = this.ready;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.ready, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Same pattern for deviceConnected, raised by OnDeviceMessage when the resolver recognises the
    /// fob kind.
    /// </summary>
    public void AddDeviceConnected(EventHandler<ConnectedDeviceType> value)
    {
        EventHandler<ConnectedDeviceType> eventHandler = this.deviceConnected;
        EventHandler<ConnectedDeviceType> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<ConnectedDeviceType> value2 = (EventHandler<ConnectedDeviceType>)Delegate.Combine(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.deviceConnected, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveDeviceConnected(EventHandler<ConnectedDeviceType> value)
    {
        EventHandler<ConnectedDeviceType> eventHandler = this.deviceConnected;
        EventHandler<ConnectedDeviceType> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<ConnectedDeviceType> value2 = (EventHandler<ConnectedDeviceType>)Delegate.Remove(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.deviceConnected, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public int GetDeviceCode()
    {
        // Reads Priority from the pending page and yields 0 when the session has no pending page,
        // as do GetDeviceVersion (Offset) and GetDeviceStatus (Limit).
        return this.session.PendingMode?.Priority ?? 0;
    }

    public bool IsOpen()
    {
        return this.session.IsActive;
    }

    public int GetDeviceVersion()
    {
        return this.session.PendingMode?.Offset ?? 0;
    }

    public int GetDeviceStatus()
    {
        return this.session.PendingMode?.Limit ?? 0;
    }

    static LockBridge()
    {
        // For example, a C50R fob needs generation 3107 or higher, a Core fob 2208, and a C5 fob
        // only 1.
        minimumVersions = new Dictionary<eFobType, int>
        {
            {
                eFobType.C50R,
                3107
            },
            {
                eFobType.Core,
                2208
            },
            {
                eFobType.C5,
                1
            }
        };
    }

    /// <summary>
    /// All collaborators are stored unchecked; the session is used immediately, so it must not be
    /// null.
    /// </summary>
    public LockBridge(IAuthSession session, IClientEvents eventSource, IKeyTypeResolver keyTypeResolver, ErrorTranslator errorTranslator, ILocksProvider locksProvider)
    {
        this.session = session;
        this.eventSource = eventSource;
        this.keyTypeResolver = keyTypeResolver;
        this.errorTranslator = errorTranslator;
        this.locksProvider = locksProvider;
        // ResubscribeHandlers first removes this ErrorOccurred subscription and then adds it back,
        // so the constructor ends with each of the eight session handlers attached once.
        this.session.ErrorOccurred += OnMessage;
        ResubscribeHandlers(this, EventArgs.Empty);
    }

    /// <summary>
    /// Returns true when the page's fob type is listed and its generation meets the minimum;
    /// otherwise it returns false with a ConnectionState explaining why. lockArgs stays null
    /// whenever the result is true.
    /// </summary>
    private static bool IsSupported(PageCache pageCache, out ConnectionState? lockArgs)
    {
        lockArgs = null;
        eFobType fobType = pageCache.Kind;
        int generation = pageCache.Generation;
        // An unlisted fob type is reported as unsupported and carries no version numbers.
        if (!minimumVersions.ContainsKey(fobType))
        {
            lockArgs = new ConnectionState();
            lockArgs.IsUnsupported = true;
            return false;
        }
        if (!minimumVersions.TryGetValue(fobType, out var value))
        {
            return true;
        }
        // Example: a Core page at generation 2100 fails against 2208, giving IsOutdated with
        // CurrentVersion 2100 and RequiredVersion 2208; at 2208 it passes.
        if (generation < value)
        {
            lockArgs = new ConnectionState();
            lockArgs.IsOutdated = true;
            lockArgs.CurrentVersion = generation;
            lockArgs.RequiredVersion = value;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Detaches the same eight session handlers that ResubscribeHandlers attaches; subscribers to
    /// this object's own events are not cleared.
    /// </summary>
    public void Dispose()
    {
        this.session.ErrorOccurred -= OnMessage;
        this.session.Initialized -= OnSessionEvent;
        this.session.ProgressChanged -= OnDeviceMessage;
        this.session.Completed -= OnSessionEvent;
        this.session.Updated -= OnDeviceMessage;
        this.session.Reset -= OnSessionEvent;
        this.session.DataReceived -= OnDeviceMessage;
        this.session.Disconnected -= OnSessionEvent;
    }

    /// <summary>
    /// Core and C50R both map to S50 and C5 maps to OnlineModule. Any other fob type gives Unknown,
    /// which IsLockSupportedOn rejects.
    /// </summary>
    public DeviceType GetDeviceType()
    {
        eFobType fobType = this.session.DeviceType;
        switch (fobType)
        {
            case eFobType.Core:
            case eFobType.C50R:
                return DeviceType.S50;
            case eFobType.C5:
                return DeviceType.OnlineModule;
            default:
                return DeviceType.Unknown;
        }
    }

    /// <summary>
    /// Start runs before PendingMode is read so the page is current. With no pending page the
    /// result is false and lockArgs is null, which callers cannot tell apart from a supported page
    /// except by the return value.
    /// </summary>
    public bool TryGetConnectionState(out ConnectionState? lockArgs)
    {
        this.session.Start();
        lockArgs = null;
        if (this.session.PendingMode == null)
        {
            return false;
        }
        return IsSupported(this.session.PendingMode, out lockArgs);
    }

    public async Task<string?> FetchCodeAsync()
    {
        // Builds a packet with fixed arguments rather than request data: lock number 4294967295,
        // the configuration's level, zero counts, empty strings and "0" for the two count fields.
        ValueErrorScope<string> result = this.session.Configuration.BuildPacket(CommandVersion, DefaultMode, EnabledGate.DecodeString("", 9, "G257WBUEJN5FK58KBO6GLXUBAC7XYS3CMSJ0OJGSP2W90IYS5JYB5OP9"), 4294967295L, this.session.Configuration.Level, 0, 0, string.Empty, string.Empty, string.Empty, 0, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, "0");
        if (result.HasError())
        {
            // A build error is never sent to the device; it surfaces as
            // ProgrammingPacketCreationFailed carrying the translated message.
            throw new ProgrammingException(this.errorTranslator.GetMessage(result.Error.Code), ProgrammingExceptionType.ProgrammingPacketCreationFailed);
        }
        // The device type enum is passed to the session as its integer value; the awaited reply
        // may be null.
        return await this.session.ReadValueAsync(result.Value, (int)this.session.DeviceType);
    }

    /// <summary>
    /// Builds but does not send a packet string from the request fields. The lock number comes from
    /// PlacementName and the trailing slot field from Limit, both adjusted by device type first.
    /// </summary>
    public string SendCommand(PacketData request, DeviceType deviceType)
    {
        string lockNumber = request.PlacementName;
        int? slot = request.Limit;
        byte mode = DefaultMode;
        // NetworkModule and Hybrid switch to P10Mode and send an empty slot field. Other types
        // keep DefaultMode and Limit, where a null Limit also gives an empty field.
        switch (deviceType)
        {
            case DeviceType.NetworkModule:
            case DeviceType.Hybrid:
                mode = P10Mode;
                slot = null;
                break;
            case DeviceType.S50:
            case DeviceType.S50StandAloneReader:
            case DeviceType.OnlineModule:
                // For the S50 family, a Utilize request replaces the placement name with a fixed
                // decoded lock number; other work types keep PlacementName.
                if (request.WorkType == WorkType.Utilize)
                {
                    lockNumber = EnabledGate.DecodeString("", 6, "E80AFNT3VBT2UH8GTS5SPMUFARWDA2VY5IBANOY1VCS714F63PNJDQ");
                }
                break;
        }
        // long.Parse throws FormatException when lockNumber is not an integer and
        // OverflowException when it exceeds the long range; either escapes before any packet is
        // built.
        ValueErrorScope<string> result = this.session.Configuration.BuildPacket(CommandVersion, mode, request.Label, long.Parse(lockNumber), this.session.Configuration.Level, request.Slot, request.Priority, request.Tag, request.Note, request.Owner, request.Level, request.Reference, request.Details, request.Count.ToString(), slot?.ToString() ?? string.Empty, string.Empty, string.Empty, "0");
        if (result.HasError())
        {
            throw new ProgrammingException(this.errorTranslator.GetMessage(result.Error.Code), ProgrammingExceptionType.ProgrammingPacketCreationFailed);
        }
        return result.Value;
    }

    /// <summary>
    /// First checks that the connected hardware fits its own mapped type, throwing
    /// InvalidLockConnected otherwise; only then does it judge whether the requested device type
    /// can be served by the active key.
    /// </summary>
    public bool IsDeviceSupported(DeviceType deviceType)
    {
        this.session.Start();
        // GetDeviceType returns Unknown for unmapped fob types, and IsLockSupportedOn returns
        // false for Unknown, so such hardware always ends in the exception here.
        if (!IsLockSupportedOn(GetDeviceType()))
        {
            throw new ProgrammingException(ProgrammingExceptionType.InvalidLockConnected);
        }
        // For the S50 family, the active key's Holder status must be Status130 or Status131; with
        // no active settings the answer is false.
        switch (deviceType)
        {
            case DeviceType.S50:
            case DeviceType.S50StandAloneReader:
            case DeviceType.OnlineModule:
                {
                    FobController connectedKey = this.session.ActiveSettings;
                    if (connectedKey == null)
                    {
                        return false;
                    }
                    ExportStatus status = connectedKey.Holder;
                    return status == ExportStatus.Status130 || status == ExportStatus.Status131;
                }
            // Hybrid accepts a Holder of Status130, or else a CurrentSource of Status131 or
            // Status194.
            case DeviceType.Hybrid:
                if (this.session.ActiveSettings == null)
                {
                    return false;
                }
                if (this.session.ActiveSettings.Holder == ExportStatus.Status130)
                {
                    return true;
                }
                if (this.session.CurrentSource == ExportStatus.Status131)
                {
                    return true;
                }
                return this.session.CurrentSource == ExportStatus.Status194;
            // NetworkModule and any other value reach here and throw NotImplementedException.
            default:
                throw new NotImplementedException($"Unknown device type {deviceType}");
        }
    }

    /// <summary>
    /// Publishes the pending page as a DeviceConnectionInfo; with no page nothing is sent. State is
    /// Valid for Status134 regardless of IsPinned, unlike OnMessage, and Empty for every other
    /// status.
    /// </summary>
    public void OnStatusUpdated()
    {
        this.session.Start();
        PageCache pageCache = this.session.PendingMode;
        if (pageCache == null)
        {
            return;
        }
        int num = pageCache.Age;
        DeviceConnectionInfo message = new DeviceConnectionInfo
        {
            SerialNumber = num.ToString(),
            State = pageCache.Page == ExportStatus.Status134 ? DeviceState.Valid : DeviceState.Empty,
            DstVersion = pageCache.Limit,
            BlockListVersion = pageCache.Offset
        };
        this.eventSource.OnDeviceInfoReceived(this, message);
    }

    /// <summary>
    /// Throws LockNotConnected when no page is pending. The page is read again afterwards, and if
    /// it has been cleared in between, the null check yields an empty string instead of a serial.
    /// </summary>
    public string GetSerialText()
    {
        if (this.session.PendingMode == null)
        {
            throw new ProgrammingException(ProgrammingExceptionType.LockNotConnected);
        }
        PageCache pageCache = this.session.PendingMode;
        return pageCache?.Age.ToString() ?? string.Empty;
    }

    /// <summary>
    /// Forwards to TryReset; calls without an argument force the reset.
    /// </summary>
    public bool Reconnect(bool force = true)
    {
        return this.session.TryReset(force);
    }

    /// <summary>
    /// Answers whether the active key's fob type fits the given device type: S50 takes Core or
    /// C50R, while the stand-alone reader and online module take C5.
    /// </summary>
    public bool IsLockSupportedOn(DeviceType deviceType)
    {
        switch (deviceType)
        {
            case DeviceType.S50:
                if (this.session.ActiveSettings == null)
                {
                    return false;
                }
                if (this.session.ActiveSettings.GetFobType() == eFobType.Core)
                {
                    return true;
                }
                return this.session.ActiveSettings.GetFobType() == eFobType.C50R;
            case DeviceType.S50StandAloneReader:
            case DeviceType.OnlineModule:
                if (this.session.ActiveSettings == null)
                {
                    return false;
                }
                return this.session.ActiveSettings.GetFobType() == eFobType.C5;
            case DeviceType.Unknown:
                return false;
            // NetworkModule and Hybrid land here and throw NotImplementedException, so
            // IsDeviceSupported can only pass this check for S50, stand-alone reader or online
            // module hardware.
            default:
                throw new NotImplementedException($"Unknown device type {deviceType}");
        }
    }

    /// <summary>
    /// A forced reset must succeed before Start refreshes the session; only then does a non-null
    /// ActiveSettings count as ready.
    /// </summary>
    public bool IsReady()
    {
        if (!Reconnect())
        {
            return false;
        }
        this.session.Start();
        return this.session.ActiveSettings != null;
    }

    /// <summary>
    /// Sends a caller-built packet string unchanged; a null reply is passed through.
    /// </summary>
    public async Task<string?> SendRequestAsync(string code)
    {
        return await this.session.ReadValueAsync(code, (int)this.session.DeviceType);
    }

    /// <summary>
    /// Sets the session's LOG_BEFORE_RECONNECT_INTERVAL parameter to 1000.
    /// </summary>
    public void ResetSession()
    {
        this.session.Configuration.SetParameter(CommandCode.LOG_BEFORE_RECONNECT_INTERVAL, 1000u);
    }

    /// <summary>
    /// Removing each handler before adding it means a repeated call leaves one subscription per
    /// event instead of stacking duplicates.
    /// </summary>
    private void ResubscribeHandlers(object sender, EventArgs e)
    {
        this.session.ErrorOccurred -= OnMessage;
        this.session.Initialized -= OnSessionEvent;
        this.session.ProgressChanged -= OnDeviceMessage;
        this.session.Completed -= OnSessionEvent;
        this.session.Updated -= OnDeviceMessage;
        this.session.Reset -= OnSessionEvent;
        this.session.DataReceived -= OnDeviceMessage;
        this.session.Disconnected -= OnSessionEvent;
        this.session.ErrorOccurred += OnMessage;
        this.session.Initialized += OnSessionEvent;
        this.session.ProgressChanged += OnDeviceMessage;
        this.session.Completed += OnSessionEvent;
        this.session.Updated += OnDeviceMessage;
        this.session.Reset += OnSessionEvent;
        this.session.DataReceived += OnDeviceMessage;
        this.session.Disconnected += OnSessionEvent;
    }

    /// <summary>
    /// Classifies an error message's page: unsupported or outdated fob, Empty for Status130 or
    /// Status131, Valid with versions for a pinned Status134, and Unknown for an unpinned one. Any
    /// other status leaves Device as DeviceLockEventArgs initialises it.
    /// </summary>
    private void OnMessage(object sender, MessageEventArgs e)
    {
        DeviceLockEventArgs args = new DeviceLockEventArgs(new LockConnectionParameters
        {
            SerialNumber = e.Message.Age.ToString()
        });
        // The unsupported branch hands the ConnectionState from IsSupported to subscribers as
        // LockHandle, carrying either IsUnsupported or the outdated version pair.
        if (!IsSupported(e.Message, out ConnectionState? lockArgs))
        {
            args.Device = DeviceState.Unsupported;
            args.LockHandle = lockArgs;
        }
        else
        {
            ExportStatus info = e.Message.Page;
            if (info == ExportStatus.Status130 || info == ExportStatus.Status131)
            {
                args.Device = DeviceState.Empty;
            }
            else if (info == ExportStatus.Status134)
            {
                // Only a pinned page gets ConnectionParameters with DstVersion from Limit and
                // BlockListVersion from Offset; the outer args already carry the serial number.
                if (e.Message.IsPinned)
                {
                    args.Device = DeviceState.Valid;
                    LockConnectionParameters lockConnectionParameters = new LockConnectionParameters
                    {
                        SerialNumber = e.Message.Age.ToString(),
                        DstVersion = e.Message.Limit,
                        BlockListVersion = e.Message.Offset
                    };
                    args.ConnectionParameters = lockConnectionParameters;
                }
                else
                {
                    args.Device = DeviceState.Unknown;
                }
            }
        }
        // Copying the field to a local first means a handler removed on another thread between the
        // check and the call cannot cause a null invocation.
        EventHandler<DeviceLockEventArgs> eventHandler = this.lockRequested;
        if (eventHandler != null)
        {
            eventHandler(this, args);
        }
        // The serial-number status event follows the lock event and fires only for the same pinned
        // Status134 case that produced a Valid device.
        if (e.Message.Page == ExportStatus.Status134 && e.Message.IsPinned)
        {
            EventHandler<string> eventHandler2 = this.statusChanged;
            if (eventHandler2 != null)
            {
                eventHandler2(this, e.Message.Age.ToString());
            }
        }
    }

    /// <summary>
    /// Shared by the Initialized, Completed, Reset and Disconnected session events, which all raise
    /// ready and then connected with empty arguments.
    /// </summary>
    private void OnSessionEvent(object sender, EventArgs e)
    {
        EventHandler eventHandler = this.ready;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
        EventHandler eventHandler2 = this.connected;
        if (eventHandler2 != null)
        {
            eventHandler2(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Shared by the ProgressChanged, Updated and DataReceived session events; a fob kind the
    /// resolver returns no value for raises nothing.
    /// </summary>
    private void OnDeviceMessage(object sender, MessageEventArgs e)
    {
        ConnectedDeviceType? deviceType = this.keyTypeResolver.ResolveDeviceType(e.Message.Kind);
        if (deviceType.HasValue)
        {
            EventHandler<ConnectedDeviceType> eventHandler = this.deviceConnected;
            if (eventHandler != null)
            {
                eventHandler(this, deviceType.Value);
            }
        }
    }

    // ILockProgrammingManager, as the dialogs name these members. The connected handlers run on
    // the session's Disconnected and Initialized events, so they stand for the lock's going.
    event EventHandler<DeviceLockEventArgs> ILockProgrammingManager.LockConnected
    {
        // LockConnected shares the lockRequested list with ILockDeviceSession.DeviceEvent, so a
        // handler added through either interface fires for every OnMessage call.
        add => AddLockRequested(value);
        remove => RemoveLockRequested(value);
    }

    event EventHandler ILockProgrammingManager.LockDisconnected
    {
        add => AddConnected(value);
        remove => RemoveConnected(value);
    }

    // The dialogs ask this for the connection itself, the device's own key (with its status when
    // asked via the programming key); a lock on it is IsLockTouching.
    bool ILockProgrammingManager.IsLockConnected(bool viaProgrammingKey) => Reconnect(viaProgrammingKey);

    /// <summary>
    /// IsReady forces a reset through Reconnect before checking the active settings.
    /// </summary>
    bool ILockProgrammingManager.IsLockTouching() => IsReady();

    bool ILockProgrammingManager.IsProgrammingKeyConnected() => IsOpen();

    // The device's own key is a programmer once programmed (status 134), as the dialogs' valid key;
    // it is asked before any lock is held.
    bool ILockProgrammingManager.IsProgrammingKeyProgrammer() => Reconnect(true);

    string ILockProgrammingManager.GetLockSerialNumber() => GetSerialText();

    /// <summary>
    /// A null reply from the device becomes an empty string.
    /// </summary>
    async Task<string> ILockProgrammingManager.ReadAuditTrail(string auditTrailReadPacket) =>
        await SendRequestAsync(auditTrailReadPacket) ?? string.Empty;


    /// <summary>
    /// The record of the lock with this serial number, with the versions and date the lock itself
    /// reported; null when the backend knows no lock of that serial number.
    /// </summary>
    async Task<ConnectedLockInformation?> ILockProgrammingManager.GetLockInformationAsync(string serialNumber)
    {
        // Both a not-found exception from the provider and a null result produce null; any other
        // exception propagates to the caller.
        S50LockDto lockDto;
        try
        {
            lockDto = await this.locksProvider.GetS50LockBySerialNumber(serialNumber);
        }
        catch (IxneZoNotFoundException)
        {
            return null;
        }
        if (lockDto == null)
        {
            return null;
        }
        // The device type is always S50. When no key is active, the version, firmware and model
        // fields become empty strings and the timestamp is null.
        FobController connectedLock = this.session.ActiveSettings;
        return new ConnectedLockInformation(lockDto.Id, DeviceType.S50, lockDto.Name, lockDto.Placement,
            connectedLock?.GetVersion2().ToString() ?? string.Empty, connectedLock?.FirmwareVersion ?? string.Empty,
            string.Empty, connectedLock?.Model ?? string.Empty, connectedLock?.GetTimestamp(), false);
    }

    // ILockDeviceSession, as the programming steps name these members: the session events are the
    // handlers above, the counters the pending page's fields (in declaration order), the serial
    // number the session id.
    event EventHandler<DeviceLockEventArgs> ILockDeviceSession.DeviceEvent
    {
        add => AddLockRequested(value);
        remove => RemoveLockRequested(value);
    }

    event EventHandler ILockDeviceSession.SessionStarted
    {
        add => AddReady(value);
        remove => RemoveReady(value);
    }

    event EventHandler<string> ILockDeviceSession.SessionMessage
    {
        add => AddStatusChanged(value);
        remove => RemoveStatusChanged(value);
    }

    event EventHandler ILockDeviceSession.SessionClosed
    {
        add => AddConnected(value);
        remove => RemoveConnected(value);
    }

    event EventHandler<ConnectedDeviceType> ILockDeviceSession.ConnectedDeviceChanged
    {
        add => AddDeviceConnected(value);
        remove => RemoveDeviceConnected(value);
    }

    /// <summary>
    /// AttemptCount, ErrorCount and TimeoutSeconds each fall back to 0 when the session has no
    /// pending page.
    /// </summary>
    int ILockDeviceSession.AttemptCount => GetDeviceCode();

    int ILockDeviceSession.ErrorCount => GetDeviceVersion();

    int ILockDeviceSession.TimeoutSeconds => GetDeviceStatus();

    bool ILockDeviceSession.IsAuthenticated => IsOpen();

    string ILockDeviceSession.BuildDeviceKey(PacketData placement, DeviceType deviceType) => SendCommand(placement, deviceType);

    string ILockDeviceSession.GetSessionId() => GetSerialText();

    bool ILockDeviceSession.TryOpenSession(bool retry) => Reconnect(retry);

    bool ILockDeviceSession.IsDeviceTypeSupported(DeviceType deviceType) => IsDeviceSupported(deviceType);

    bool ILockDeviceSession.CanConnectDevice(DeviceType deviceType) => IsLockSupportedOn(deviceType);

    bool ILockDeviceSession.IsBusy() => IsReady();

    /// <summary>
    /// The null-forgiving operator hides that state is null whenever the call returns true, and
    /// also when it returns false because no page is pending.
    /// </summary>
    bool ILockDeviceSession.TryGetAuthResult(out ConnectionState state) => TryGetConnectionState(out state!);

    /// <summary>
    /// Sends the command through SendRequestAsync and returns an empty string in place of a null
    /// reply.
    /// </summary>
    async Task<string> ILockDeviceSession.SendCommand(string command) => await SendRequestAsync(command) ?? string.Empty;

    /// <summary>
    /// Connect does not open anything here; it publishes the pending page's info through the event
    /// source.
    /// </summary>
    void ILockDeviceSession.Connect() => OnStatusUpdated();

    /// <summary>
    /// Close only changes the reconnect-logging parameter; it neither detaches handlers nor
    /// disposes the session.
    /// </summary>
    void ILockDeviceSession.Close() => ResetSession();

    /// <summary>
    /// Sends the fixed packet from FetchCodeAsync, turning a null reply into an empty string; a
    /// packet-build failure still throws.
    /// </summary>
    async Task<string> ILockDeviceSession.ReadResponse() => await FetchCodeAsync() ?? string.Empty;
}
