namespace JaldaTra.Shared.Licenses;

/// <summary>
/// License status ACTIVE or INACTIVE, with Unknown as the third value.
/// </summary>
public enum Status
{
    ACTIVE   = 0,
    INACTIVE = 1,

    Unknown = 2
}
