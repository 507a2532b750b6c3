using Sydeto.P10if;
using JaldaTra.Application.Locks;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Application.Programming;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal class LockBridge : IDeviceSession2, IDisposable, ILockProgrammingManager
{
    private const byte CommandVersion = 1;

    private const byte DefaultMode = 129;

    private const byte P10Mode = 128;

    private const string CommandPrefix = "0C";

    private static readonly Dictionary<eFobType, int> minimumVersions;

    private readonly IAuthSession session;

    private readonly IClientEvents eventSource;

    private readonly IKeyTypeResolver keyTypeResolver;

    private readonly ErrorTranslator errorTranslator;

    private EventHandler<DeviceLockEventArgs> lockRequested;

    private EventHandler connected;

    private EventHandler<string> statusChanged;

    private EventHandler ready;

    private EventHandler<ConnectedDeviceType> deviceConnected;

    public void AddLockRequested(EventHandler<DeviceLockEventArgs> value)
    {
        EventHandler<DeviceLockEventArgs> eventHandler = this.lockRequested;
        EventHandler<DeviceLockEventArgs> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<DeviceLockEventArgs> value2 = (EventHandler<DeviceLockEventArgs>)Delegate.Combine(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref this.lockRequested, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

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
        minimumVersions = new Dictionary<eFobType, int>
        {
            {
                eFobType.C7550M2_WiFi_Serie,
                3107
            },
            {
                eFobType.C5740M1_WiFi_Serie,
                2208
            },
            {
                eFobType.C5740S1_WiFi_Serie,
                1
            }
        };
    }

    public LockBridge(IAuthSession session, IClientEvents eventSource, IKeyTypeResolver keyTypeResolver, ErrorTranslator errorTranslator)
    {
        this.session = session;
        this.eventSource = eventSource;
        this.keyTypeResolver = keyTypeResolver;
        this.errorTranslator = errorTranslator;
        this.session.AddStateChanged(OnMessage);
    }

    private static bool IsSupported(PageCache pageCache, out ConnectionState? lockArgs)
    {
        lockArgs = null;
        eFobType fobType = pageCache.Kind;
        int generation = pageCache.Generation;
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

    public void Dispose()
    {
        this.session.RemoveErrorOccurred(OnMessage);
        this.session.RemoveInitialized(OnSessionEvent);
    }

    public DeviceType GetDeviceType()
    {
        eFobType fobType = this.session.DeviceType;
        switch (fobType)
        {
            case eFobType.C5740M1_WiFi_Serie:
            case eFobType.C7550M2_WiFi_Serie:
                return DeviceType.Manager_1;
            case eFobType.C5740S1_WiFi_Serie:
                return DeviceType.Workshop;
            default:
                return DeviceType.ManagerWifi;
        }
    }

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
        Result<string> result = this.session.Configuration.Execute(CommandVersion, DefaultMode, EnabledGate.DecodeString("", 9, "G257WBUEJN5FK58KBO6GLXUBAC7XYS3CMSJ0OJGSP2W90IYS5JYB5OP9"), 4294967295L, this.session.Configuration.GetSessionId(), 0, 0, string.Empty, string.Empty, string.Empty, 0, string.Empty, string.Empty, 0, null);
        if (result.IsFailure)
        {
            throw new ProgrammingException(this.errorTranslator.GetMessage(result.Error.Code), ProgrammingExceptionType.InvalidConnectionFlow);
        }
        return await this.session.ReadValueAsync(((ValueResult<string>)result).Value, (int)this.session.DeviceType);
    }

    public string SendCommand(CommandRequest request, DeviceType deviceType)
    {
        string lockNumber = request.LockNumber;
        int? slot = request.Slot;
        byte mode = DefaultMode;
        switch (deviceType)
        {
            case DeviceType.P10:
            case DeviceType.Master:
                mode = P10Mode;
                slot = null;
                break;
            case DeviceType.Manager_1:
            case DeviceType.Mowing_Locks:
            case DeviceType.Workshop:
                if (request.WorkType == WorkType.VirtualRemoteOpening)
                {
                    lockNumber = EnabledGate.DecodeString("", 6, "E80AFNT3VBT2UH8GTS5SPMUFARWDA2VY5IBANOY1VCS714F63PNJDQ");
                }
                break;
        }
        Result<string> result = this.session.Configuration.Execute(CommandVersion, mode, request.Token, long.Parse(lockNumber), this.session.Configuration.GetSessionId(), request.AreaId, request.GroupId, request.Name, request.Description, request.Location, request.Flags, request.StartTime, request.EndTime, request.Repeat, slot);
        if (result.IsFailure)
        {
            throw new ProgrammingException(this.errorTranslator.GetMessage(result.Error.Code), ProgrammingExceptionType.InvalidConnectionFlow);
        }
        return ((ValueResult<string>)result).Value;
    }

    public bool IsDeviceSupported(DeviceType deviceType)
    {
        this.session.Start();
        if (!IsLockSupportedOn(GetDeviceType()))
        {
            throw new ProgrammingException(ProgrammingExceptionType.UnsupportedDevice);
        }
        switch (deviceType)
        {
            case DeviceType.Manager_1:
            case DeviceType.Mowing_Locks:
            case DeviceType.Workshop:
                {
                    FobController connectedKey = this.session.ActiveSettings;
                    if (connectedKey == null)
                    {
                        return false;
                    }
                    ExportStatus status = connectedKey.Status;
                    return status == ExportStatus.Connected || status == ExportStatus.Authenticated;
                }
            case DeviceType.Master:
                if (this.session.ActiveSettings == null)
                {
                    return false;
                }
                if (this.session.ActiveSettings.Status == ExportStatus.Connected)
                {
                    return true;
                }
                if (this.session.CurrentSource == ExportStatus.Authenticated)
                {
                    return true;
                }
                return this.session.CurrentSource == ExportStatus.ManagerConnected;
            default:
                throw new NotImplementedException($"Unknown device type {deviceType}");
        }
    }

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
            State = pageCache.Page == ExportStatus.Programming ? DeviceState.Locked : DeviceState.Unlocked,
            DstVersion = pageCache.Limit,
            BlockListVersion = pageCache.Offset
        };
        this.eventSource.Publish(this, message);
    }

    public string GetSerialText()
    {
        if (this.session.PendingMode == null)
        {
            throw new ProgrammingException(ProgrammingExceptionType.OperationFailed);
        }
        PageCache pageCache = this.session.PendingMode;
        return pageCache?.Age.ToString() ?? string.Empty;
    }

    public bool Reconnect(bool force = true)
    {
        return this.session.TryReset(force);
    }

    public bool IsLockSupportedOn(DeviceType deviceType)
    {
        switch (deviceType)
        {
            case DeviceType.Manager_1:
                if (this.session.ActiveSettings == null)
                {
                    return false;
                }
                if (this.session.ActiveSettings.FobType == eFobType.C5740M1_WiFi_Serie)
                {
                    return true;
                }
                return this.session.ActiveSettings.FobType == eFobType.C7550M2_WiFi_Serie;
            case DeviceType.Mowing_Locks:
            case DeviceType.Workshop:
                if (this.session.ActiveSettings == null)
                {
                    return false;
                }
                return this.session.ActiveSettings.FobType == eFobType.C5740S1_WiFi_Serie;
            default:
                throw new NotImplementedException($"Unknown device type {deviceType}");
        }
    }

    public bool IsReady()
    {
        if (!Reconnect())
        {
            return false;
        }
        this.session.Start();
        return this.session.ActiveSettings != null;
    }

    public async Task<string?> SendRequestAsync(string code)
    {
        return await this.session.ReadValueAsync(code, (int)this.session.DeviceType);
    }

    public void ResetSession()
    {
        this.session.Configuration.SetParameter(CommandCode.LOG_BEFORE_RECONNECT_INTERVAL, 1000u);
    }

    private void ResubscribeHandlers(object sender, EventArgs e)
    {
        this.session.RemoveErrorOccurred(OnMessage);
        this.session.RemoveInitialized(OnSessionEvent);
        this.session.RemoveProgressChanged(OnDeviceMessage);
        this.session.RemoveCompleted(OnSessionEvent);
        this.session.RemoveUpdated(OnDeviceMessage);
        this.session.RemoveReset(OnSessionEvent);
        this.session.RemoveDataReceived(OnDeviceMessage);
        this.session.RemoveDisconnected(OnSessionEvent);
        this.session.AddErrorOccurred(OnMessage);
        this.session.AddInitialized(OnSessionEvent);
        this.session.AddProgressChanged(OnDeviceMessage);
        this.session.AddCompleted(OnSessionEvent);
        this.session.AddUpdated(OnDeviceMessage);
        this.session.AddReset(OnSessionEvent);
        this.session.AddDataReceived(OnDeviceMessage);
        this.session.AddDisconnected(OnSessionEvent);
    }

    private void OnMessage(object sender, MessageEventArgs e)
    {
        DeviceLockEventArgs args = new DeviceLockEventArgs(new LockConnectionParameters
        {
            SerialNumber = e.Message.Age.ToString()
        });
        if (!IsSupported(e.Message, out ConnectionState? lockArgs))
        {
            args.State = DeviceState.Unsupported;
            args.LockArgs = lockArgs;
        }
        else
        {
            ExportStatus info = e.Message.Page;
            if (info == ExportStatus.Connected || info == ExportStatus.Authenticated)
            {
                args.State = DeviceState.Unlocked;
            }
            else if (info == ExportStatus.Programming)
            {
                if (e.Message.IsPinned)
                {
                    args.State = DeviceState.Locked;
                    LockConnectionParameters lockConnectionParameters = new LockConnectionParameters
                    {
                        SerialNumber = e.Message.Age.ToString(),
                        WorkType = e.Message.Limit,
                        Area = e.Message.Offset
                    };
                    args.Parameters = lockConnectionParameters;
                }
                else
                {
                    args.State = DeviceState.Pending;
                }
            }
        }
        EventHandler<DeviceLockEventArgs> eventHandler = this.lockRequested;
        if (eventHandler != null)
        {
            eventHandler(this, args);
        }
        if (e.Message.Page == ExportStatus.Programming && e.Message.IsPinned)
        {
            EventHandler<string> eventHandler2 = this.statusChanged;
            if (eventHandler2 != null)
            {
                eventHandler2(this, e.Message.Age.ToString());
            }
        }
    }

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
        add => AddLockRequested(value);
        remove => RemoveLockRequested(value);
    }

    event EventHandler ILockProgrammingManager.LockDisconnected
    {
        add => AddConnected(value);
        remove => RemoveConnected(value);
    }

    bool ILockProgrammingManager.IsLockConnected(bool viaProgrammingKey) => TryGetConnectionState(out _);

    bool ILockProgrammingManager.IsLockTouching() => IsReady();

    bool ILockProgrammingManager.IsProgrammingKeyConnected() => IsOpen();

    bool ILockProgrammingManager.IsProgrammingKeyProgrammer() => IsLockSupportedOn(GetDeviceType());

    string ILockProgrammingManager.GetLockSerialNumber() => GetSerialText();

    async Task<string> ILockProgrammingManager.ReadAuditTrail(string auditTrailReadPacket) =>
        await SendRequestAsync(auditTrailReadPacket) ?? string.Empty;
}
