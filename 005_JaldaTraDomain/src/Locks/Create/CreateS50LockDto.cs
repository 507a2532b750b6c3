/*
 * Holds the input for creating an S50 lock: a name, placement code, premise ID and a nested device
 * block.
 */
namespace JaldaTra.Domain.Locks.Create;

public class CreateS50LockDto(string placementCode, Guid premiseId, string name, CreateS50LockDeviceDto device)
{
    /// <summary>Bundled device registration fields.</summary>
    public CreateS50LockDeviceDto Device { get; init; } = device;

    /// <summary>Human-readable lock name.</summary>
    public string Name { get; init; } = name;

    /// <summary>
    /// Assigned once, at construction or in an object initializer.
    /// </summary>
    public string PlacementCode { get; init; } = placementCode;
    public Guid PremiseId { get; init; } = premiseId;
}
