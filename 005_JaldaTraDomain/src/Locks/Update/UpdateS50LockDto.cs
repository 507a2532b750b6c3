/*
 * Bundles a name, placement code, premise id and nested device DTO; constructor arguments only
 * seed properties that stay settable afterwards.
 */
namespace JaldaTra.Domain.Locks.Update;

public class UpdateS50LockDto(string name, string placementCode, UpdateS50LockDeviceDto device, Guid premiseId)
{
    public UpdateS50LockDeviceDto Device { get; set; } = device;
    public string Name { get; set; } = name;
    public string PlacementCode { get; set; } = placementCode;
    public Guid PremiseId { get; set; } = premiseId;
}
