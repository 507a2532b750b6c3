using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.Keys;

/// <summary>
/// Immutable snapshot of a key: every property is get-only and set once from the constructor, so a
/// change means building a new instance. Roles keeps the sequence passed in as is, so a lazy query
/// runs again on every read; pass a materialized collection. The constructor checks nothing, and
/// equality stays by reference.
/// </summary>
public class Key(Guid id, KeyType type, IEnumerable<Guid> roles, int hiddenRolesCount, string serialNumber, string label, KeyProgrammingState state, Guid userId, Guid blocklistId, bool isActive, BlockingState blockingState, DeviceType deviceType, string activationCode, Guid lockCustomerId, Guid? locationId, bool canBeCleared)
{
    /// <summary>
    /// Id of the key used as public and unchangeable identifier.
    /// </summary>
    public Guid Id { get; } = id;
        
    /// <summary>
    /// This property determines the key type.
    /// </summary>
    public KeyType Type { get; } = type;

    /// <summary>
    /// The serial number printed on the back side of the key. This value is read only and cannot be changed by the user.
    /// </summary>
    public string SerialNumber { get; } = serialNumber;

    /// <summary>
    /// The label of the key. This is a user defined value that can be used to identify the key on the GUI. This value
    /// can and should be changed by the user.
    /// </summary>
    public string Label { get; } = label;
    
    /// <summary>
    /// Id of the user that owns the key.
    /// </summary>
    public Guid UserId { get; } = userId;
    
    /// <summary>
    /// Defines if the key is active and therefore known by the back-end or not.
    /// </summary>
    public bool IsActive { get; } = isActive;
    
    /// <summary>
    /// Defines which roles are present in this key.
    /// </summary>
    public IEnumerable<Guid> Roles { get; } = roles;
    
    /// <summary>
    /// Defines how many hidden roles are present in this key.
    /// </summary>
    public int HiddenRolesCount { get; } = hiddenRolesCount;
    
    /// <summary>
    /// Gets the programming state of the key.
    /// </summary>
    public KeyProgrammingState State { get; } = state;
    
    /// <summary>
    /// Gets the blocking status on last blocklist synchronization.
    /// </summary>
    public BlockingState BlockingState { get; } = blockingState;

    /// <summary>
    /// Id of the blocklist of the key.
    /// </summary>
    public Guid BlocklistId { get; } = blocklistId;

    /// <summary>
    /// Type of the device the key is programmed for, handed to the programming queue when the key is cleared.
    /// </summary>
    public DeviceType DeviceType { get; } = deviceType;

    /// <summary>
    /// Activation code of the key, handed to the programming queue when the key is cleared.
    /// </summary>
    public string ActivationCode { get; } = activationCode;

    /// <summary>
    /// Customer id of the locks the key is programmed for.
    /// </summary>
    public Guid LockCustomerId { get; } = lockCustomerId;

    /// <summary>
    /// Id of the key's location, if it has one.
    /// </summary>
    public Guid? LocationId { get; } = locationId;

    /// <summary>
    /// Whether the back-end allows the key to be cleared.
    /// </summary>
    public bool CanBeCleared { get; } = canBeCleared;
}
