namespace JaldaTra.Application.Locks.Mappers;

public enum DisplayDeviceState
{
    /// <summary>
    /// Draft is 0, the default for an unset state.
    /// </summary>
    Draft,
    ChangesPlanned,
    ProgrammingPrepared,
    Programmed,
    ClearingPlanned,
    ClearingPending,
    ClearingPrepared,
    ProgrammingPending,
    ClearingIncomplete,
    ProgrammingIncomplete,
}
