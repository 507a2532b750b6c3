using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get;

/// <summary>
/// A lock as the locks endpoints list it; Device is null for a lock without a device.
/// </summary>
public class LockDto
{
    public Guid Id { get; set; }
    public string Name { get; set; } = default!;
    public string? PlacementCode { get; set; }
    public LockType Type { get; set; }
    public bool InUse { get; set; }
    public DateTime CreatedAt { get; set; }
    public Guid CreatedBy { get; set; }
    public DateTime ModifiedAt { get; set; }
    public Guid ModifiedBy { get; set; }
    public PremiseDto Premise { get; set; } = default!;
    public List<AccessType> AccessTypes { get; set; } = [];
    public DeviceDto? Device { get; set; }
}
