namespace JaldaTra.Application.Messaging.Contracts.Devices.Handle.Route;

/// <summary>
/// One device the signed-in user may handle, as an item of GetAllDevicesRouteResponse. Written for
/// that record, which uses it but did not declare it; nothing reads a member of it, so it declares
/// none.
/// </summary>
public sealed record AuthorizedUserDeviceResponse;
