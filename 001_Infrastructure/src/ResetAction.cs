using JaldaTra.Domain.Keys;
using JaldaTra.Shared.Keys;
using System.Threading;
using System.Threading.Tasks;

internal sealed class ResetAction : IConnectionChecker
{
    private readonly KeyRecord _keyContext;
    private readonly PageSource _pageSource;
    private readonly IHardPacketService _keyStore;
    private readonly IKeysProvider _keysProvider;

    public ResetAction(KeyRecord keyContext, PageSource pageSource, IHardPacketService keyStore, IKeysProvider keysProvider)
    {
        _keyContext = keyContext;
        _pageSource = pageSource;
        _keyStore = keyStore;
        _keysProvider = keysProvider;
    }

    /// <summary>
    /// The order matters: the state is set to ClearingSuccessful, stored data is handled, then the
    /// state returns to ClearingStarted. A cancellation between steps can leave the key at
    /// ClearingSuccessful.
    /// </summary>
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        await _keysProvider.UpdateKeyClearingState(_keyContext.Id, KeyClearingState.ClearingSuccessful);
        cancellationToken.ThrowIfCancellationRequested();
        await _keyStore.WritePacket(_pageSource.GetSavedText());
        cancellationToken.ThrowIfCancellationRequested();
        await _keysProvider.UpdateKeyClearingState(_keyContext.Id, KeyClearingState.ClearingStarted);
        // Always true when reached; failures surface as exceptions.
        return true;
    }
}
