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
    NotConnected, // an online device's link state, shown by the devices page (002 LockMappers, DevicesPageViewModel.OnlineDeviceDetails)
    Connected,    // an online device's link state, shown by the devices page (002 DevicesPageViewModel.OnlineDeviceDetails)
}
