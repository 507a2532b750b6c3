using JaldaTra.Domain.Keys;
using JaldaTra.Shared.Keys;

// Notifies listeners about the current key and marks it as programmed
// once a programming id is known.
internal sealed class KeyStateUpdater : IConnectionChecker
{
    private KeyRecord _keyContext;
    private IKeysProvider _keysProvider;
    private IClientEvents _eventSource;

    public KeyStateUpdater
        (
           KeyRecord keyContext,
           IKeysProvider keysProvider,
           IClientEvents eventSource
        )
    {
        _keyContext = keyContext;
        _keysProvider = keysProvider;
        _eventSource = eventSource;
    }

    public async Task<bool> CheckAsync(CancellationToken token)
    {
        // A key being cleared counts as handled, and nothing is published.
        if (_keyContext.ProgrammingStatus == KeyProgrammingState.ClearingStarted)
        {
            return true;
        }

        // Publishing comes before the id check, so listeners are notified even when false is
        // returned.
        _eventSource.OnKeyProgrammed(_keyContext);

        if (!_keyContext.LinkedId.HasValue)
        {
            return false;
        }

        token.ThrowIfCancellationRequested();
        // The token is not passed on, so the update cannot be cancelled once started.
        await _keysProvider.UpdateKeyState(
            _keyContext.Id,
            _keyContext.LinkedId!.Value,
            KeyProgrammingState.Programmed);

        return true;
    }
}
