namespace JaldaTra.Shared.Roles;

/// <summary>
/// Validity period status Any, Active or CurrentlyActive, with Unknown at 3.
/// </summary>
public enum ValidityPeriodStatus
{
    Any              = 0,
    Active           = 1,
    CurrentlyActive  = 2,

    Unknown = 3
}
