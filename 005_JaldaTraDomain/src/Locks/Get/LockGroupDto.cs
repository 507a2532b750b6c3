namespace JaldaTra.Domain.Locks.Get;

/// <summary>
/// A lock group with the locks listed in it and the group's total lock count.
/// </summary>
public class LockGroupDto
{
    public Guid Id { get; set; }
    public string Name { get; set; } = default!;
    public string? Description { get; set; }
    public List<LockGroupLockDto> Locks { get; set; } = [];
    public int TotalLockCount { get; set; }
}
