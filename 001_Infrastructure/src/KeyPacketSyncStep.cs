/*
 * Fetches key packets for the current key according to its kind, stores them in PageSource and
 * records the logical key id on the KeyRecord. Key fobs return a list, while a K5 key returns one
 * packet that is wrapped in a list. Keys whose packets cannot be created succeed without any
 * fetch.
 */
using JaldaTra.Domain.Keys;
using JaldaTra.Shared.Keys;

internal sealed class KeyPacketSyncStep : IConnectionChecker
{
    private KeyRecord _keyContext;
    private PageSource _pageSource;
    private IKeysProvider _keysProvider;

    public KeyPacketSyncStep(KeyRecord keyContext, PageSource pageSource, IKeysProvider keysProvider)
    {
        _keyContext = keyContext;
        _pageSource = pageSource;
        _keysProvider = keysProvider;
    }

    public async Task<bool> CheckAsync(CancellationToken ct)
    {
        if (_keyContext.ProgrammingStatus == KeyProgrammingState.PacketsCannotBeCreated)
        {
            return true;
        }

        ct.ThrowIfCancellationRequested();

        var keyType = _keyContext.Kind;

        if (keyType == KeyType.KeyFob)
        {
            var keyPacketData = await _keysProvider.GetKeyPacketData(_keyContext.Id);

            // LinkedId is updated even when the fob returns no packets.
            _keyContext.LinkedId = keyPacketData.LogicalKeyId;

            // A null or empty list leaves PageSource's key packets as they were rather than
            // clearing them.
            if (keyPacketData.KeyPackets != null && keyPacketData.KeyPackets.Count != 0)
            {
                _pageSource.SetKeyPackets(keyPacketData.KeyPackets.ToList());
            }
        }
        else if (keyType == KeyType.K5Key)
        {
            var k5KeyPacketData = await _keysProvider.GetK5KeyPacketData(_keyContext.Id);

            _keyContext.LinkedId = k5KeyPacketData.LogicalKeyId;
            // A K5 key has no emptiness check, so its single packet is always stored.
            _pageSource.SetKeyPackets(new List<string> { k5KeyPacketData.KeyPacket });
        }

        // Key types other than key fobs and K5 keys fetch nothing and still succeed.
        return true;
    }
}
