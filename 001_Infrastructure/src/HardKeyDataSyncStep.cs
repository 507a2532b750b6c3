/*
 * Loads the hard packet data for the current key's Id and records its blocklist number as the
 * PageSource blocklist version, always reporting success.
 */
using JaldaTra.Domain.Keys;

internal sealed class HardKeyDataSyncStep : IConnectionChecker
{
    private KeyRecord _keyContext;
    private IKeysProvider _keysProvider;
    private PageSource _pageSource;

    public HardKeyDataSyncStep(KeyRecord keyContext, IKeysProvider keysProvider, PageSource pageSource)
    {
        _keyContext = keyContext;
        _keysProvider = keysProvider;
        _pageSource = pageSource;
    }

    public async Task<bool> CheckAsync(CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        var hardPacketData = await _keysProvider.GetHardPacketData(_keyContext.Id);

        // When this has a value, BlocklistSyncStep requests that version instead of falling back
        // to PacketSize.
        _pageSource.SetBlocklistVersion(hardPacketData.BlocklistNumber);

        return true;
    }
}
