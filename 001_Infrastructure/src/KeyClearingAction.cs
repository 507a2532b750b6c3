/*
 * Looks up the hard packet for the current key, formats its serial number, key number and data
 * version into a header string, and passes that string to the page source. The check returns true
 * on every path that completes, even when no header was built.
 */
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Domain.Keys.Update;
using JaldaTra.Shared.Keys;
using System.Threading;
using System.Threading.Tasks;

internal sealed class KeyClearingAction : IConnectionChecker
{
    private readonly KeyRecord _keyContext;
    private readonly PageSource _pageSource;
    private readonly IHardPacketService _keyStore;
    private readonly IKeysProvider _keysProvider;

    public KeyClearingAction(KeyRecord keyContext, PageSource pageSource, IHardPacketService keyStore, IKeysProvider keysProvider)
    {
        _keyContext = keyContext;
        _pageSource = pageSource;
        _keyStore = keyStore;
        _keysProvider = keysProvider;
    }

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        // Cancellation is only checked here, before any work. The awaited provider calls are not
        // given the token, so once started they run to completion.
        cancellationToken.ThrowIfCancellationRequested();
        string? keyData = null;
        var keyType = _keyContext.Kind;
        // Only key fobs and K5 keys yield data; any other key type leaves keyData null.
        switch (keyType)
        {
            case KeyType.KeyFob:
                {
                    KeyHardPacketInformationQueryResponseDto hardPacket = await _keysProvider.GetHardPacket(_keyContext.Id);
                    keyData = _keyStore.FormatPacketHeader(hardPacket.SerialNumber, hardPacket.KeyNumber, hardPacket.DataVersion);
                    break;
                }
            case KeyType.K5Key:
                {
                    // K5 keys need a different query, whose version field is
                    // DataVersionHardPacket, but the result goes to FormatPacketHeader the same way.
                    K5KeyHardPacketDataQueryResponseDto dataHardPacket = await _keysProvider.GetHardPacketData(_keyContext.Id);
                    keyData = _keyStore.FormatPacketHeader(dataHardPacket.SerialNumber, dataHardPacket.KeyNumber, dataHardPacket.DataVersionHardPacket);
                    break;
                }
        }
        // Reached for every key type, so the page source receives null whenever neither case
        // matched.
        _pageSource.SetKeyData(keyData);
        return true;
    }
}
