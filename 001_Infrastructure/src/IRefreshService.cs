/// <summary>
/// Brings the blocklist on a connected key up to date; implemented by BlocklistSyncer, under which
/// ContainerSetup registers it.
/// </summary>
public interface IRefreshService
{
    Task SyncBlocklistsAsync(IHardPacketService keyStore, CancellationToken stopToken);
}
