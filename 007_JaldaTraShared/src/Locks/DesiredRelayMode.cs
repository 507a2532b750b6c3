/*
 * Desired relay mode is Active, Inactive, or Unknown at 2.
 */
namespace JaldaTra.Shared.Locks;

public enum DesiredRelayMode
{
    Active   = 0,
    Inactive = 1,

    Unknown = 2
}
