/// <summary>
/// Answers a device's request for a packet; implemented by RequestPacketProcessor, under which
/// ContainerSetup registers it.
/// </summary>
public interface IPageService
{
    Task ProcessRequestAsync(string serialNumber, ILockDeviceSession context, CancellationToken cancellationToken);
}
