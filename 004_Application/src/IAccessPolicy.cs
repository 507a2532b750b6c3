/*
 * Contract for checking role-parameter overlap and formatting access times.
 */
using JaldaTra.Domain.Common;

public interface IAccessPolicy {
    bool IsOverlapping(UserRoleParameters first, UserRoleParameters second);
    string FormatAccessTime(AccessTime accessTime);
}
