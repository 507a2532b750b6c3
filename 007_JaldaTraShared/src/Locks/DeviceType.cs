/*
 * Device kinds where S50StandAloneReader takes 6, after Unknown at 5, so Unknown is not the
 * highest value.
 */
namespace JaldaTra.Shared.Locks;

public enum DeviceType
{
    NetworkModule  = 0,
    S50            = 1,
    Hybrid         = 2,
    OnlineModule   = 3,
    Maximus        = 4,

    Unknown = 5,

    S50StandAloneReader = 6
}
