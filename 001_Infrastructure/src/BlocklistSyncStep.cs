/*
 * Fetches the blocklist packet for the current key and stores its version and increment packet in
 * the shared PageSource. Keys already blocked succeed without a fetch. The version to request
 * comes from PageSource, falling back to the key store's PacketSize, and the step fails without
 * fetching when neither supplies one.
 */
using JaldaTra.Domain.Blocklists;
using JaldaTra.Shared.Keys;

internal sealed class BlocklistSyncStep : IConnectionChecker
{
    private KeyRecord _keyContext;
    private PageSource _pageSource;
    private IHardPacketService _keyStore;
    private IBlocklistsProvider _blocklistsProvider;

    public BlocklistSyncStep(KeyRecord keyContext, PageSource pageSource, IHardPacketService keyStore, IBlocklistsProvider blocklistsProvider)
    {
        _keyContext = keyContext;
        _pageSource = pageSource;
        _keyStore = keyStore;
        _blocklistsProvider = blocklistsProvider;
    }

    public async Task<bool> CheckAsync(CancellationToken ct)
    {
        if(_keyContext.Blocking == BlockingState.Blocked)
        {
            return true;
        }

        if (!_pageSource.BlocklistVersion().HasValue)
        {
            // Fills the missing version from PacketSize, so a PageSource that already has a
            // version keeps it.
            _pageSource.SetBlocklistVersion(_keyStore.PacketSize);
        }

        if (!_pageSource.BlocklistVersion().HasValue)
        {
            return false;
        }

        ct.ThrowIfCancellationRequested();

        var blocklistPacket = await _blocklistsProvider.GetBlocklistPacket(_pageSource.BlocklistVersion().Value);

        // The returned version replaces the one requested.
        _pageSource.SetBlocklistVersion(blocklistPacket.Version);
        _pageSource.SetIncrementPacket(blocklistPacket.IncrementPacket);

        return true;
    }
}
