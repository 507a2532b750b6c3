namespace JaldaTra.Shared.Users;

/// <summary>
/// Validity period check result where zero is None, distinct from Ok at 1. Seven past, overlap or
/// conflict results follow, then Unknown at 9.
/// </summary>
public enum ValidityPeriodValidationResult
{
    None               = 0,
    Ok                 = 1,
    PastDate           = 2,
    PastTime           = 3,
    PastEndDate        = 4,
    PastEndTime        = 5,
    OverlappingDates   = 6,
    OverlappingTimes   = 7,
    ConflictingPeriods = 8,

    Unknown = 9
}
