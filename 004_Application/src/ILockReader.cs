/// <summary>
/// The device reads of DeviceRouteLoader, under which ServiceRegistry registers it. Written from
/// DeviceRouteLoader's public member, which the first commit declared without the interface.
/// </summary>
public interface ILockReader
{
    Task<IEnumerable<OnlineModuleSnapshot>> ReadLockKeys(Guid networkModuleId);
}
