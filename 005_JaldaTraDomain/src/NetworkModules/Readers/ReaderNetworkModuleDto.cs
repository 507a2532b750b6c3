/*
 * Carries a module's identity and status, plus an optional name, product code, serial number and
 * last connection time.
 */
using JaldaTra.Shared.OnlineDevices;

namespace JaldaTra.Domain.NetworkModules.Readers;
public class ReaderNetworkModuleDto
{
    public Guid Id { get; set; }
    public DateTime? LastConnectionDate { get; set; }
    public string? Name { get; set; }
    public string? ProductCode { get; set; }
    public string? SerialNumber { get; set; }
    public OnlineDeviceStatus Status { get; set; }
}
