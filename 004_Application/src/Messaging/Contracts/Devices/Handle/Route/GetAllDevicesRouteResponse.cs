/*
 * Response holding the device items for a route; Items may be null.
 */
namespace JaldaTra.Application.Messaging.Contracts.Devices.Handle.Route;

public sealed record GetAllDevicesRouteResponse(IEnumerable<AuthorizedUserDeviceResponse>? Items);
