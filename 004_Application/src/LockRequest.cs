using System;
using JaldaTra.Shared.Locks;

/// <summary>
/// Represents an item to be programmed
/// </summary>
/// <param name="connectionId">The connection id</param>
/// <param name="lockId">Id of the lock to be programmed</param>
/// <param name="communicationPort">Serial communication port</param>
/// <param name="deviceName">Name of the lock to be programmed</param>
/// <param name="groupName">Group of the lock to be programmed</param>
/// <param name="status">Indicates of the device is faulty</param>
/// <param name="deviceType">Device type of the lock to be programmed</param>
/// <param name="cabinetId">The cabinet id</param>
/// <param name="side">The side of the lock</param>
/// <param name="workType">Type of the lock programming work</param>
public class LockRequest(
    Guid connectionId,
    Guid lockId,
    string? communicationPort,
    string deviceName,
    string? groupName,
    DeviceStatus status,
    DeviceType deviceType,
    string? cabinetId,
    string side,
    WorkType workType
)
{
    /// <summary>
    /// Represents the id of the lock to be programmed
    /// </summary>
    public Guid SessionId { get; set; } = lockId;

    /// <summary>
    /// Represents the serial communication port
    /// </summary>
    public string? LockName { get; } = communicationPort;

    /// <summary>
    /// Represents the name of the lock
    /// </summary>
    public string Label { get; } = deviceName ?? string.Empty;

    /// <summary>
    /// Represents the status of the programming device
    /// </summary>
    public DeviceStatus Status { get; set; } = status;

    /// <summary>
    /// Gets the device type of the programming device
    /// </summary>
    public DeviceType Kind { get; } = deviceType;

    /// <summary>
    /// Represents the connection id
    /// </summary>
    public Guid OwnerId { get; } = connectionId;

    /// <summary>
    /// Represents the cabinet assigned to the programming device
    /// to be programmed.
    /// </summary>
    public string? Reference { get; set; } = cabinetId;

    /// <summary>
    /// Represents the group of the device i.e. cabinet or group of locks
    /// </summary>
    public string? LockDescription { get; } = groupName;

    /// <summary>
    /// Represents the side of the lock
    /// </summary>
    public string Notes { get; } = side;

    /// <summary>
    /// Represents the type of the work
    /// </summary>
    public WorkType Operation { get; set; } = workType;
}
