using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.NetworkModules;

/// <summary>
/// Holds one network module's settings. Most properties can be reassigned after construction, but
/// UpdateTimeFromMidnightInSeconds, DiagnosticsRequest, Diagnostics and DisplayState are fixed at
/// creation.
/// </summary>
public class NetworkModuleConfig(
	AuditTrailCollectionIntervalType auditTrailInterval,
	DateTime createdAt,
	Guid createdBy,
	ConfigEntry dnsSettings,
	Guid id,
	bool isActive,
	bool isInUse,
	DateTime updatedAt,
	Guid modifiedBy,
	string? label,
	NetworkSettings? networkSettings,
	Guid premiseId,
	int? serialNumber,
	ModuleIdentity? serverPinningSettings,
	string? timeZoneId,
	NetworkModuleType moduleType,
	int updateTimeFromMidnightInSeconds,
	List<OnlineDeviceInfo> attachedDevices,
	DiagnosticsRequest diagnosticsRequest,
	DiagnosticsState diagnostics)
{
	public AuditTrailCollectionIntervalType AuditTrailInterval { get; set; } = auditTrailInterval;
	public DateTime CreatedAt { get; set; } = createdAt;
	public Guid CreatedBy { get; set; } = createdBy;
	public ConfigEntry DnsSettings { get; set; } = dnsSettings;
	public Guid Id { get; set; } = id;
	public bool IsActive { get; set; } = isActive;
	public bool IsInUse { get; set; } = isInUse;

	/// <summary>
	/// Computed once from the constructor's isInUse, so later changes to IsInUse do not update
	/// it; rebuild the object to refresh the display state.
	/// </summary>
	public DisplayDeviceState DisplayState { get; } = isInUse
		                                                  ? DisplayDeviceState.Programmed
		                                                  : DisplayDeviceState.Draft;

	public DateTime UpdatedAt { get; set; } = updatedAt;
	public Guid ModifiedBy { get; set; } = modifiedBy;
	public string? Label { get; set; } = label;
	public NetworkSettings? NetworkSettings { get; set; } = networkSettings;
	public Guid PremiseId { get; set; } = premiseId;
	public int? SerialNumber { get; set; } = serialNumber;
	public ModuleIdentity? ServerPinningSettings { get; set; } = serverPinningSettings;
	public string? TimeZoneId { get; set; } = timeZoneId;
	public NetworkModuleType ModuleType { get; set; } = moduleType;
	public int UpdateTimeFromMidnightInSeconds { get; } = updateTimeFromMidnightInSeconds;
	/// <summary>
	/// Keeps the caller's list instance, so changes made through either reference show up in both.
	/// </summary>
	public List<OnlineDeviceInfo> AttachedDevices { get; set; } = attachedDevices;
	public DiagnosticsRequest DiagnosticsRequest { get; } = diagnosticsRequest;
	public DiagnosticsState Diagnostics { get; } = diagnostics;
}
