/// <summary>
/// Version segment of the backend API paths (api/v{Version}/...), as in the api/v1 paths used beside it.
/// </summary>
internal static class EndpointInfo
{
    public const int Version = 1;
}
