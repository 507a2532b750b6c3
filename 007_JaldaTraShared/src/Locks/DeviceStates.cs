/*
 * Decides whether a device status still allows preparation by checking it against a fixed list of
 * four statuses.
 */
namespace JaldaTra.Shared.Locks;

public static class DeviceStates
{
    private static readonly DeviceStatus[] _preparableDeviceStatuses =
    [
        DeviceStatus.Planned,
        DeviceStatus.PacketCreated,
        DeviceStatus.PacketRetrieved,
        DeviceStatus.ProgrammingStarted
    ];

    /// <summary>
    /// Any status outside the four listed, including an undefined enum value, yields false.
    /// </summary>
    public static bool IsPreparable(DeviceStatus deviceStatus)
    {
        return _preparableDeviceStatuses.Contains(deviceStatus);
    }
}
