/*
 * Carries one device's identity, type, product code and serial number as plain settable
 * properties, with no logic.
 */
using JaldaTra.Shared.OnlineDevices;

namespace JaldaTra.Domain.NetworkModules.Get;
public class AttachedDeviceDto
{
    public Guid Id { get; set; }
    public OnlineDeviceType Type { get; set; }
    public OnlineDeviceProductCode ProductCode { get; set; }
    public string SerialNumber { get; set; }
    /// <summary>
    /// Nullable, so a device may exist without a module link.
    /// </summary>
    public Guid? OnlineModuleId { get; set; }
}
