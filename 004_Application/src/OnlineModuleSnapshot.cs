/*
 * Holds a read-only snapshot of one online module, built once through the constructor and then
 * read through public getters and explicit IDevice members. Every field except transientNote is
 * readonly and set only in the constructor, so the stored values stay fixed after construction,
 * though the Entries list is the caller's own instance. Several explicit IDevice members read the
 * same fields as public properties under other names, and a few return fixed values instead of
 * stored ones. CanBeMarkedForClearing is the only member that combines fields into a derived
 * answer.
 */
using JaldaTra.Application.Devices;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.Locks;

public class OnlineModuleSnapshot : IDevice
{
    #region [ Fields & Properties ]

    private readonly Guid _identifier;
    private readonly Guid _referenceId;
    /// <summary>
    /// Nullable and stored as given; LockBasis returns it unchanged, so a null passed in stays
    /// null.
    /// </summary>
    private readonly LockPremise? _lockBasis;
    private readonly string _location;
    private readonly int _priority;
    private readonly Guid? _ownerId;
    private readonly LinkedNetworkModule _schedule;
    private readonly int _limit;
    private readonly int _duration;
    private readonly int _sequence;
    /// <summary>
    /// Holds the very list passed to the constructor, not a copy, so later changes made through the
    /// caller's reference or through Entries show up in this snapshot.
    /// </summary>
    private readonly List<RelayLockDescriptor> _entries;
    private readonly int _queueLength;
    private readonly bool _isOnline;
    private readonly bool _isActive;
    private readonly bool _isEnabled;
    private readonly bool _isVisible;
    private readonly bool _isReserved;
    private readonly bool _isLocked;
    private readonly string _description;
    private readonly string _deviceName;
    private readonly DeviceStatus _status;
    private readonly string _label;
    private readonly WorkType _mode;
    private readonly bool _isPaused;
    private readonly int? _minValue;
    private readonly int? _maxValue;
    private readonly string _code;
    private readonly DisplayDeviceState _displayState;

    /// <summary>
    /// The only mutable field and the only one the constructor leaves untouched, so it starts as
    /// null; the attribute keeps it out of runtime field serialization.
    /// </summary>
    [NonSerialized]
    internal string? transientNote;

    #endregion [ Fields & Properties ]

    #region [ Constructor ]

    /// <summary>
    /// Takes many same-typed parameters in a row (Guids, ints, bools), so a caller that swaps two
    /// positional arguments still compiles and silently stores values in the wrong fields; named
    /// arguments avoid this.
    /// </summary>
    public OnlineModuleSnapshot(
        Guid identifier,
        Guid referenceId,
        LockPremise? lockBasis,
        DisplayDeviceState displayState,
        string location,
        string description,
        string deviceName,
        int priority,
        bool isOnline,
        Guid? ownerId,
        LinkedNetworkModule schedule,
        int limit,
        int duration,
        string label,
        int sequence,
        string code,
        List<RelayLockDescriptor> entries,
        DeviceStatus status,
        bool isActive,
        int queueLength,
        WorkType mode,
        bool isEnabled,
        bool isVisible,
        bool isLocked,
        bool isReserved,
        bool isPaused,
        int? minValue,
        int? maxValue
    )
    {
        //Fields
        _isReserved = isReserved;
        // Each statement copies one parameter into its own field and none reads another field, so
        // the order of these assignments has no effect.
        _code = code;
        _limit = limit;
        _duration = duration;
        _entries = entries;
        _queueLength = queueLength;
        _minValue = minValue;
        _maxValue = maxValue;
        _displayState = displayState;
        _description = description;
        _deviceName = deviceName;
        _status = status;
        _identifier = identifier;
        _referenceId = referenceId;
        _isOnline = isOnline;
        _location = location;
        _isLocked = isLocked;
        _mode = mode;
        _lockBasis = lockBasis;
        _label = label;
        _isPaused = isPaused;

        //Fields
        _priority = priority;
        _ownerId = ownerId;
        _schedule = schedule;
        _sequence = sequence;
        _isActive = isActive;
        _isEnabled = isEnabled;
        _isVisible = isVisible;
    }

    #endregion [ Constructor ]

    // IDevice: LockDtoMappers.ToOnlineModuleSnapshot passes the module's cylinder as description,
    // the newest version's ready-for-programming flag as isEnabled and its programmed flag as
    // isVisible.
    string IDevice.Cylinder => _description;

    bool IDevice.IsProgrammed => _isVisible;

    // The module's id, its newest version, name, serial number (label), time zone (code), state
    // and work type; an online module carries no placement code.
    Guid IDevice.Id => _identifier;

    /// <summary>
    /// Reads the same field as the public ReferenceId, so the two always agree.
    /// </summary>
    Guid IDevice.VersionId => _referenceId;

    /// <summary>
    /// Reads _location, the same field as the public Location, not _deviceName.
    /// </summary>
    string IDevice.Name => _location;

    string IDevice.Placement => string.Empty;

    DeviceStatus IDevice.Status => _status;

    /// <summary>
    /// Delegates to Kind, so both always report DeviceType.OnlineModule.
    /// </summary>
    DeviceType IDevice.Type => Kind;

    /// <summary>
    /// Shares _label with the public Label property.
    /// </summary>
    string IDevice.SerialNumber => _label;

    /// <summary>
    /// Shares _code with the public Code property.
    /// </summary>
    string IDevice.TimeZoneId => _code;

    WorkType IDevice.WorkType => _mode;

    /// <summary>
    /// Shares _isEnabled with the public IsEnabled property, so both report the same value.
    /// </summary>
    bool IDevice.IsCurrentlyReadyForProgramming => _isEnabled;

    #region [ IDevice § Label ]

    public string Label
    {
        get => _label;
    }

    #endregion [ IDevice § Label ]

    #region [ IDevice § Limit ]

    public int Limit
    {
        get => _limit;
    }

    #endregion [ IDevice § Limit ]

    #region [ IDevice § Duration ]

    public int Duration
    {
        get => _duration;
    }

    #endregion [ IDevice § Duration ]

    #region [ IDevice § Sequence ]

    public int Sequence
    {
        get => _sequence;
    }

    #endregion [ IDevice § Sequence ]

    #region [ IDevice § Entries ]

    /// <summary>
    /// Returns the stored list reference itself; adding or removing items through it changes what
    /// every holder of this snapshot sees.
    /// </summary>
    public List<RelayLockDescriptor> Entries
    {
        get => _entries;
    }

    #endregion [ IDevice § Entries ]

    #region [ IDevice § QueueLength ]

    public int QueueLength
    {
        get => _queueLength;
    }

    #endregion [ IDevice § QueueLength ]

    #region [ IDevice § IsOnline ]

    /// <summary>
    /// CanBeMarkedForClearing requires this flag. For example, online with status Planned and mode
    /// Clear gives false; online with status Planned and any other mode gives true; not online
    /// gives false whatever the status and mode.
    /// </summary>
    public bool IsOnline
    {
        get => _isOnline;
    }

    #endregion [ IDevice § IsOnline ]

    /// <summary>
    /// Whether marking the module for clearing plans anything: it is in use and its newest version
    /// is not already planned for clearing (the rule LockProvisioningService.DeleteNetworkModule applies).
    /// </summary>
    public bool CanBeMarkedForClearing => _isOnline && !(_status == DeviceStatus.Planned && _mode == WorkType.Clear);

    #region [ IDevice § IsActive ]

    public bool IsActive
    {
        get => _isActive;
    }

    #endregion [ IDevice § IsActive ]

    #region [ IDevice § IsEnabled ]

    public bool IsEnabled
    {
        get => _isEnabled;
    }

    #endregion [ IDevice § IsEnabled ]

    #region [ IDevice § IsVisible ]

    public bool IsVisible
    {
        get => _isVisible;
    }

    #endregion [ IDevice § IsVisible ]

    #region [ IDevice § IsReserved ]

    public bool IsReserved
    {
        get => _isReserved;
    }

    #endregion [ IDevice § IsReserved ]

    #region [ IDevice § IsLocked ]

    public bool IsLocked
    {
        get => _isLocked;
    }

    #endregion [ IDevice § IsLocked ]

    #region [ IDevice § Location ]

    public string Location
    {
        get => _location;
    }

    #endregion [ IDevice § Location ]

    #region [ IDevice § Priority ]

    public int Priority
    {
        get => _priority;
    }

    #endregion [ IDevice § Priority ]

    #region [ IDevice § ReferenceId ]

    public Guid ReferenceId
    {
        get => _referenceId;
    }

    #endregion [ IDevice § ReferenceId ]

    #region [ IDevice § LockBasis ]

    public LockPremise? LockBasis
    {
        get => _lockBasis;
    }

    #endregion [ IDevice § LockBasis ]

    #region [ IDevice § DisplayState ]

    public DisplayDeviceState DisplayState
    {
        get => _displayState;
    }

    #endregion [ IDevice § DisplayState ]

    #region [ IDevice § Description ]

    public string Description
    {
        get => _description;
    }

    #endregion [ IDevice § Description ]

    #region [ IDevice § DeviceName ]

    public string DeviceName
    {
        get => _deviceName;
    }

    #endregion [ IDevice § DeviceName ]

    #region [ IDevice § Status ]

    public DeviceStatus Status
    {
        get => _status;
    }

    #endregion [ IDevice § Status ]

    #region [ IDevice § Kind ]

    /// <summary>
    /// Not backed by a field: it always returns DeviceType.OnlineModule, whatever the constructor
    /// received.
    /// </summary>
    public DeviceType Kind
    {
        get => DeviceType.OnlineModule;
    }

    #endregion [ IDevice § Kind ]

    #region [ IDevice § Identifier ]

    public Guid Identifier
    {
        get => _identifier;
    }

    #endregion [ IDevice § Identifier ]

    #region [ IDevice § Mode ]

    public WorkType Mode
    {
        get => _mode;
    }

    #endregion [ IDevice § Mode ]

    #region [ IDevice § OwnerId ]

    public Guid? OwnerId
    {
        get => _ownerId;
    }

    #endregion [ IDevice § OwnerId ]

    #region [ IDevice § Code ]

    public string Code
    {
        get => _code;
    }

    #endregion [ IDevice § Code ]

    #region [ IDevice § Notes ]

    /// <summary>
    /// Always null; the snapshot stores no notes, and transientNote is not read here.
    /// </summary>
    public string? Notes
    {
        get => null;
    }

    #endregion [ IDevice § Notes ]

    #region [ IDevice § IsPaused ]

    public bool IsPaused
    {
        get => _isPaused;
    }

    #endregion [ IDevice § IsPaused ]

    #region [ IDevice § Schedule ]

    public LinkedNetworkModule Schedule
    {
        get => _schedule;
    }

    #endregion [ IDevice § Schedule ]

    #region [ IDevice § MinValue ]

    /// <summary>
    /// MinValue and MaxValue are stored as given with no check between them, so either may be null
    /// and MinValue may exceed MaxValue.
    /// </summary>
    public int? MinValue
    {
        get => _minValue;
    }

    #endregion [ IDevice § MinValue ]

    #region [ IDevice § MaxValue ]

    public int? MaxValue
    {
        get => _maxValue;
    }

    #endregion [ IDevice § MaxValue ]
}
