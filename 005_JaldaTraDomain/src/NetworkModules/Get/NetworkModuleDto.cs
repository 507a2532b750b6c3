/*
 * Holds a network module's identity, audit stamps, settings groups, diagnostics state and attached
 * devices as a mutable data object with no logic; nested settings use their own DTO types.
 */
using JaldaTra.Domain.NetworkModules.Create;
using JaldaTra.Shared.NetworkModules;

namespace JaldaTra.Domain.NetworkModules.Get;

public class NetworkModuleDto
{
    public AuditTrailCollectionIntervalType AuditTrailCollectionInterval { get; set; }
    public DateTime CreatedAt { get; set; }
    public Guid CreatedBy { get; set; }
    public DiagnosticsRequestDto? DiagnosticsRequest { get; set; }
    public DiagnosticsState DiagnosticsStatus { get; set; }
    /// <summary>
    /// null! only silences nullable warnings, so this and the other null! properties stay null
    /// until a caller assigns them.
    /// </summary>
    public DnsSettingsDto DnsSettings { get; set; } = null!;
    public Guid Id { get; set; }
    public bool IsActive { get; set; }
    public bool IsInUse { get; set; }
    public DateTime ModifiedAt { get; set; }
    public Guid ModifiedBy { get; set; }
    public string Name { get; set; } = null!;
    public NetworkSettingsDto NetworkSettings { get; set; } = null!;
    public Guid PremiseId { get; set; }
    public int? SerialNumber { get; set; }
    public ServerPinningSettingsDto ServerPinningSettings { get; set; } = null!;
    public string TimeZoneId { get; set; } = null!;
    public NetworkModuleType Type { get; set; }
    public UpdateSettingsDto UpdateSettings { get; set; } = null!;
    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List<AttachedDeviceDto> AttachedDevices { get; set; } = [];
}
