using JaldaTra.Shared.Roles;

/// <summary>
/// One validity period of a role held by a user: Id is the role, GroupId the validity period,
/// Description the period's time zone. Written for the first commit's callers (RangeMerger,
/// FobChangeCalculator, the user change sets), which use it but did not declare it.
/// </summary>
public sealed record GroupKey(
    Guid Id,
    Guid GroupId,
    string Title,
    DateTime? StartDate,
    DateTime? EndDate,
    bool IsLocked,
    bool IsDefault,
    RoleType Role,
    string? Description,
    bool IsEnabled);

/// <summary>
/// Two entries are the same period when validity period, start, end and time zone all match, so a
/// set difference yields the periods that were removed or changed.
/// </summary>
public sealed class GroupKeyComparer : IEqualityComparer<GroupKey>
{
    public bool Equals(GroupKey? x, GroupKey? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (x == null || y == null)
        {
            return false;
        }

        return x.GroupId == y.GroupId && x.StartDate == y.StartDate && x.EndDate == y.EndDate && x.Description == y.Description;
    }

    public int GetHashCode(GroupKey obj) => HashCode.Combine(obj.GroupId, obj.StartDate, obj.EndDate, obj.Description);
}
