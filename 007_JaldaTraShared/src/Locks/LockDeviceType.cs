/*
 * Lock device kinds S50 or Online, with Unknown at 2.
 */
namespace JaldaTra.Shared.Locks;

public enum LockDeviceType
{
    S50     = 0,
    Online  = 1,

    Unknown = 2
}
