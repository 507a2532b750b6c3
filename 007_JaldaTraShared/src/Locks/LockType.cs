namespace JaldaTra.Shared.Locks;

public enum LockType
{
    None   = 0,
    S50    = 1,
    C50    = 2,
    Online = 3,
    Relay  = 4,
    Hybrid = 5,

    Unknown = 6,
    CylinderA1 = 7, // shown by the devices page's lock grid (002 LockMappers type tags)
    CylinderA2 = 8, // shown by the devices page's lock grid (002 LockMappers type tags)
    T90 = 9,        // shown by the devices page's lock grid (002 LockMappers, high-security tag)
    F10 = 10,       // shown by the devices page's lock grid (002 LockMappers, high-security tag when the device says so)
    RelayIp = 11    // shown by the devices page's lock grid (002 LockMappers, relay-lock tag and inactive state)
}
