using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.NetworkModules;

/// <summary>
/// Holds one network module's settings. Most properties can be reassigned after construction, but
/// Channel, Sink, Diagnostics and DisplayState are fixed at creation.
/// </summary>
public class NetworkModuleConfig(
	AuditTrailCollectionIntervalType auditTrailInterval,
	DateTime lastAuditTime,
	Guid moduleId,
	ConfigEntry schedule,
	Guid sessionId,
	bool isActive,
	bool isLocked,
	DateTime updatedAt,
	Guid ownerId,
	string? label,
	NetworkSettings? location,
	Guid groupId,
	int? retryCount,
	ModuleIdentity? firmware,
	string? description,
	NetworkModuleType moduleType,
	int channel,
	List<OnlineDeviceInfo> entries,
	DiagnosticsRequest sink,
	DiagnosticsState diagnostics)
{
	public AuditTrailCollectionIntervalType AuditTrailInterval { get; set; } = auditTrailInterval;
	public DateTime LastAuditTime { get; set; } = lastAuditTime;
	public Guid ModuleId { get; set; } = moduleId;
	public ConfigEntry Schedule { get; set; } = schedule;
	public Guid SessionId { get; set; } = sessionId;
	public bool IsActive { get; set; } = isActive;
	public bool IsLocked { get; set; } = isLocked;

	/// <summary>
	/// Computed once from the constructor's isLocked, so later changes to IsLocked do not update
	/// it; rebuild the object to refresh the display state.
	/// </summary>
	public DisplayDeviceState DisplayState { get; } = isLocked
		                                                  ? DisplayDeviceState.Programmed
		                                                  : DisplayDeviceState.Draft;

	public DateTime UpdatedAt { get; set; } = updatedAt;
	public Guid OwnerId { get; set; } = ownerId;
	public string? Label { get; set; } = label;
	public NetworkSettings? Location { get; set; } = location;
	public Guid GroupId { get; set; } = groupId;
	public int? RetryCount { get; set; } = retryCount;
	public ModuleIdentity? Firmware { get; set; } = firmware;
	public string? Description { get; set; } = description;
	public NetworkModuleType ModuleType { get; set; } = moduleType;
	public int Channel { get; } = channel;
	/// <summary>
	/// Keeps the caller's list instance, so changes made through either reference show up in both.
	/// </summary>
	public List<OnlineDeviceInfo> Entries { get; set; } = entries;
	public DiagnosticsRequest Sink { get; } = sink;
	public DiagnosticsState Diagnostics { get; } = diagnostics;
}
