/// <summary>
/// Parameters required for managing known devices. 
/// </summary>
public record ManageDevicesRouteParameters(
    IReadOnlyList<DeviceInformation> AddedDevices,
    IReadOnlyList<DeviceInformation> DeletedDevices,
    IReadOnlyList<DeviceInformation> UpdatedDevices);
