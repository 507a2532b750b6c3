namespace JaldaTra.Shared.Licenses;

/// <summary>
/// License segments UTILITY, RESIDENTIAL and COMMON, followed by Unknown at 3.
/// </summary>
public enum Segment
{
    UTILITY     = 0,
    RESIDENTIAL = 1,
    COMMON      = 2,

    Unknown = 3
}
