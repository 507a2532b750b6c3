/*
 * Reports allowed and required AccessType lists plus an access description.
 */
using JaldaTra.Shared.Locks;

public interface ILockAccessInfo
{
    List<AccessType> GetAllowedAccessTypes();
    List<AccessType> GetRequiredAccessTypes();
    string GetAccessDescription();
}
