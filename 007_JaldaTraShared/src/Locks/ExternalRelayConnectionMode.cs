/*
 * External relay connection modes, Basic plus three others, with Unknown at 4.
 */
namespace JaldaTra.Shared.Locks;

public enum ExternalRelayConnectionMode
{
    Basic           = 0,
    OneTimesEight   = 1,
    TwoTimesEight   = 2,
    OneTimesSixteen = 3,

    Unknown = 4
}
