namespace JaldaTra.Shared.OnlineDevices;

public enum OnlineDeviceProductCode
{
    N500     = 0,
    N501     = 1,
    N502     = 2,
    /// <summary>
    /// N507 is 3 and precedes N504, so numeric order does not follow name order.
    /// </summary>
    N507     = 3,
    N504     = 4,
    N505     = 5,
    N506     = 6,
    N510_100 = 7,
    N510_110 = 8,
    N510_200 = 9,
    N510_220 = 10,

    Unknown = 11,

    UniCuBG11 = 12,
    UniCuBG35 = 13,
    BOG11 = 14,
    BOG35 = 15,
    UniCuBKG11 = 16,
    UniCuBKG35 = 17,
    BKG11 = 18,
    BKG35 = 19,
    UFC22_G11 = 20,
    UFC22_G35 = 21,
    Other = 22,
    AH30 = 23, // shown by the devices page's mark-for-clearing dialog (002 DevicesPageViewModel.OnlineDevicesContextMenu: AH30 devices get an extra note)
    UNKNOWN = Unknown
}
