namespace JaldaTra.Shared.Premises;

/// <summary>
/// Premise icons are numbered 0 to 17 with no gaps. Unknown sits far apart at 9999, leaving numbers
/// from 18 free for new icons.
/// </summary>
public enum PremiseIcon
{
    Region    = 0,
    Country   = 1,
    City      = 2,
    Building  = 3,
    Staircase = 4,
    Floor     = 5,
    Apartment = 6,
    CommonSpace = 7,
    Garage    = 8,
    Storage   = 9,
    Warehouse = 10,
    LockedArea = 11,
    Yard       = 12,
    Site       = 13,
    Tower      = 14,
    Office     = 15,
    Hospital   = 16,
    School     = 17,

    Unknown = 9999
}
