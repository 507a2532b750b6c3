namespace JaldaTra.Shared.Locks;

public enum LockQueryViewFilter
{
    Edit  = 0,
    Roles = 1,

    Unknown = 2,
    Devices = 3 // the devices page's lock grid (002 DevicesPageViewModel.GridDataAndModuleTasks LoadGridData)
}
