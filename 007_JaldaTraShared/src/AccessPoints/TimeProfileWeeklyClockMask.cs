/*
 * Flag set choosing which of two time limits apply, with None at zero; Unknown combines both bits,
 * giving value 3.
 */
namespace JaldaTra.Shared.AccessPoints;

[Flags]
public enum TimeProfileWeeklyClockMask
{
    None,
    UseTimeLimit1,
    UseTimeLimit2,
    Unknown = UseTimeLimit1 | UseTimeLimit2
}
