/*
 * Maps lock group DTOs to Document objects. Each group's nested lock DTOs become LockPlacement
 * objects, and its total lock count is copied unchanged.
 */
using JaldaTra.Domain.Locks.Get;

internal static class LockGroupMappingExtensions
{
    public static List <Document> ToLockGroupSummaries(this List <LockGroupDto > dtos) =>
        dtos.Select(dto => new Document(dto.Id, dto.Name, dto.Description, dto.Locks.ToLockSummaries(), dto.TotalLockCount)).ToList();
    public static List <LockPlacement > ToLockSummaries(this IEnumerable<LockGroupLockDto > lockGroupLockDtos) =>
        lockGroupLockDtos.Select(dto =>
        {
            var placement = new LockPlacement(dto.Id, dto.PlacementCode, dto.Name, dto.InUse);
            // Group status is applied through SetLinkStatus after construction, because the
            // constructor does not take it.
            placement.SetLinkStatus(dto.GroupStatus);
            return placement;
        }).ToList();
}
