/// <summary>
/// Answers a device's request for a packet; implemented by RequestPacketProcessor, under which
/// ContainerSetup registers it.
/// </summary>
public interface IPageService
{
    Task ProcessRequestAsync(string key, IDeviceSession2 context, CancellationToken cancellationToken);
}
