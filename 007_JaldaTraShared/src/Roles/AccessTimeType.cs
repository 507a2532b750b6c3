namespace JaldaTra.Shared.Roles;

/// <summary>
/// Access time type None, Common or Unique, with Unknown at 3.
/// </summary>
public enum AccessTimeType
{
    None   = 0,
    Common = 1,
    Unique = 2,

    Unknown = 3
}
