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
        if (_keyContext.ProgrammingState() == KeyProgrammingState.Blocked)
        {
            return true;
        }

        ct.ThrowIfCancellationRequested();

        var keyType = _keyContext.GetKeyType();

        if (keyType == KeyType.P10)
        {
            var keyPacketData = await _keysProvider.GetKeyPacketData(_keyContext.P10IIdentifier());

            _keyContext.SetLogicalKeyId(keyPacketData.LogicalKeyId);

            // A null or empty packet list leaves the page source's key packets as they were. The
            // logical key id is set either way.
            if (keyPacketData.KeyPackets != null && keyPacketData.KeyPackets.Count != 0)
            {
                _pageSource.SetKeyPackets(keyPacketData.KeyPackets.ToList());
            }
        }
        else if (keyType == KeyType.K5)
        {
            var k5KeyPacketData = await _keysProvider.GetK5KeyPacketData(_keyContext.P10IIdentifier());

            _keyContext.SetLogicalKeyId(k5KeyPacketData.LogicalKeyId);
            // K5 data carries one packet, wrapped as a single-item list.
            _pageSource.SetKeyPackets(new List<string> { k5KeyPacketData.KeyPacket });
        }

        // Key types other than P10 and K5 fetch nothing and still succeed.
        return true;
    }
}
