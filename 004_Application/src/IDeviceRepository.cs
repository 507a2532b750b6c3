/// <summary>
/// Asynchronous device lookups: a PremiseRoleAssignment by Guid through three methods, all devices
/// as ItemBatch values, or snapshots for several ids.
/// </summary>
public interface IDeviceRepository
{
    Task<PremiseRoleAssignment> GetDevice(Guid id);

    Task<IEnumerable<ItemBatch>> GetAllDevices();

    Task<PremiseRoleAssignment> GetDeviceById(Guid id);

    Task<PremiseRoleAssignment> GetDeviceDetails(Guid id);

    Task<List<PremiseSnapshot>> GetDevicesByIds(IEnumerable<Guid> ids);
}
