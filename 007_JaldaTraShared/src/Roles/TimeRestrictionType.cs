namespace JaldaTra.Shared.Roles;

/// <summary>
/// Time restriction None, Common or AccessRightSpecific, with Unknown at 3.
/// </summary>
public enum TimeRestrictionType
{
    None                = 0,
    Common              = 1,
    AccessRightSpecific = 2,

    Unknown = 3
}
