/// <summary>
/// Carries existing, added, deleted and updated lock group documents; any of the four lists may be
/// null.
/// </summary>
public record ManageLockGroupsRouteParameters(
    List<Document>? ExistingLockGroups,
    List<Document>? AddedLockGroups,
    List<Document>? DeletedLockGroups,
    List<Document>? UpdatedLockGroups);
