/*
 * Extension methods that turn transfer objects for online devices, network modules, module tasks
 * and attached devices into application types, mostly copying fields one to one. ToNetworkModule
 * builds on the others by mapping the DNS, network and server-pinning settings through their own
 * mappers and adding the filtered attached devices. Nested objects must be non-null, except the
 * diagnostics request, reboot details and module id, which are checked.
 */
using JaldaTra.Domain.NetworkModules;
using JaldaTra.Domain.NetworkModules.Get;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;

internal static class DtoMappers
{
    /// <summary>
    /// Flattens the premise into its name and id, so dto.Premise must be non-null; a missing
    /// diagnostics request stays null.
    /// </summary>
    public static OnlineDevice ToOnlineDevice(this OnlineDeviceDto dto)
        => new(
            dto.Id,
            dto.Name,
            dto.Premise.Name,
            dto.Premise.Id,
            dto.SerialNumber,
            dto.Type,
            dto.ProductCode,
            dto.Status,
            dto.LastConnectionDate,
            dto.DiagnosticsRequest?.ToDiagnosticsRequest(),
            dto.DiagnosticsStatus
        );

    public static DiagnosticsRequest? ToDiagnosticsRequest(this DiagnosticsRequestDto dto)
        => new(
            dto.StatusChangedAt,
            dto.ActiveDurationMinutes
        );

    /// <summary>
    /// The primary address goes into Label, the secondary address into Value and the
    /// automatic-resolution flag into IsActive.
    /// </summary>
    public static ConfigEntry ToDnsSettings(this DnsSettingsDto dto)
        => new()
        {
            Label = dto.PrimaryAddress,
            Value = dto.SecondaryAddress,
            IsActive = dto.UseAutomaticDnsResolution
        };

    /// <summary>
    /// Only the seconds-from-midnight value is taken from UpdateSettings. Attached devices without
    /// an OnlineModuleId are dropped before mapping, since ToAttachedDevice throws for them; three
    /// devices with one lacking an id give a two-item list.
    /// </summary>
    public static NetworkModuleConfig ToNetworkModule(this NetworkModuleDto dto)
        => new(
            dto.AuditTrailCollectionInterval,
            dto.CreatedAt,
            dto.CreatedBy,
            dto.DnsSettings.ToDnsSettings(),
            dto.Id,
            dto.IsActive,
            dto.IsInUse,
            dto.ModifiedAt,
            dto.ModifiedBy,
            dto.Name,
            dto.NetworkSettings.ToResponse(),
            dto.PremiseId,
            dto.SerialNumber,
            dto.ServerPinningSettings.ToResponse(),
            dto.TimeZoneId,
            dto.Type,
            dto.UpdateSettings.UpdateTimeFromMidnightInSeconds,
            [
                .. dto.AttachedDevices
                    .Where(it => it.OnlineModuleId != null)
                    .Select(it => it.ToAttachedDevice())
            ],
            dto.DiagnosticsRequest?.ToDiagnosticsRequest(),
            dto.DiagnosticsStatus
            );

    public static ModuleSchedule ToNetworkModuleTask(this NetworkModuleTaskDto dto)
    {
        // Stays null when the task has no reboot details.
        RebootTimestamp? rebootResponse = null;

        if (dto.RebootDetails is not null)
            rebootResponse = new(dto.RebootDetails.RebootTime);

        return new(
            dto.CreatedAt,
            rebootResponse,
            dto.Type
        );
    }

    public static OnlineDeviceInfo ToAttachedDevice(this AttachedDeviceDto dto)
    {
        // Callers must filter out devices with no module id first, as ToNetworkModule does, or
        // this throws.
        if (dto.OnlineModuleId is null)
        {
            throw new NotImplementedException(
                $"Null handling for {nameof(dto.OnlineModuleId)} not implemented");
        }

        return new(
            dto.Id,
            dto.Type,
            dto.ProductCode,
            dto.SerialNumber,
            dto.OnlineModuleId.Value);
    }

    /// <summary>
    /// Copies the gateway, mask, static address and DHCP and wireless flags unchanged.
    /// </summary>
    private static NetworkSettings ToResponse(this NetworkSettingsDto settings)
        => new()
        {
            DefaultGateway = settings.DefaultGateway,
            NetworkMask = settings.NetworkMask,
            StaticIpAddress = settings.StaticIpAddress,
            UseDhcp = settings.UseDhcp,
            UseWirelessNetwork = settings.UseWirelessNetwork
        };

    private static ModuleIdentity ToResponse(this ServerPinningSettingsDto settings)
        => new()
        {
            Identifier = settings.CertificatePublicKey,
            PinningMode = settings.PinningMode
        };
}
