/*
 * Device stages from Planned through Programmed to Cleared, numbered 0 to 5. Unknown is 6.
 */
namespace JaldaTra.Shared.Locks;

public enum DeviceStatus
{
    Planned            = 0,
    PacketCreated      = 1,
    PacketRetrieved    = 2,
    ProgrammingStarted = 3,
    Programmed         = 4,
    Cleared            = 5,

    Unknown = 6
}
