/*
 * Holds the inputs for creating a network module, set once through the primary constructor and
 * exposed as get-only properties. No value is checked: null settings objects or an empty name are
 * kept as given, and SerialNumber alone may be null.
 */
using JaldaTra.Shared.NetworkModules;

namespace JaldaTra.Domain.NetworkModules.Create;

public class CreateNetworkModuleDto(
    AuditTrailCollectionIntervalType auditTrailCollectionInterval,
    DnsSettingsDto dnsSettings,
    bool isActive,
    string name,
    NetworkSettingsDto networkSettings,
    Guid premiseId,
    int? serialNumber,
    ServerPinningSettingsDto serverPinningSettings,
    string timeZoneId,
    NetworkModuleType type,
    UpdateSettingsDto updateSettings
)
{
    public AuditTrailCollectionIntervalType AuditTrailCollectionInterval { get; } = auditTrailCollectionInterval;
    public DnsSettingsDto DnsSettings { get; } = dnsSettings;
    public bool IsActive { get; } = isActive;
    public string Name { get; } = name;
    public NetworkSettingsDto NetworkSettings { get; } = networkSettings;
    public Guid PremiseId { get; } = premiseId;
    public int? SerialNumber { get; } = serialNumber;
    public ServerPinningSettingsDto ServerPinningSettings { get; } = serverPinningSettings;
    public string TimeZoneId { get; } = timeZoneId;
    public NetworkModuleType Type { get; } = type;
    /// <summary>
    /// Only the reference is fixed, because UpdateSettingsDto has public setters.
    /// </summary>
    public UpdateSettingsDto UpdateSettings { get; } = updateSettings;
}
