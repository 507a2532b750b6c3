/*
 * Three connection checks that each act on key state through IKeysProvider and report success.
 * KeyBlockWaiter asks the server to unblock a blocked key, then polls until the key no longer
 * reads as blocked. ProgrammingResultUpdater uploads any pending results held by PageSource and
 * then clears them. BlocklistUpdater sends the owner of a programmed key to UpdateBlocklistId.
 * None of them returns false; they either return true or let an exception end the check.
 */
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Shared.Keys;

internal sealed class KeyBlockWaiter : IConnectionChecker
{
    private readonly KeyRecord _keyProgrammingInfo;

    private readonly IKeysProvider _keysProvider;

    public KeyBlockWaiter(KeyRecord keyProgrammingInfo, IKeysProvider keysProvider)
    {
        _keyProgrammingInfo = keyProgrammingInfo;
        _keysProvider = keysProvider;
    }

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        // A key that is not blocked needs no server call, so the check passes at once.
        if (_keyProgrammingInfo.Blocking != BlockingState.Blocked)
        {
            return true;
        }

        cancellationToken.ThrowIfCancellationRequested();
        // The false argument requests an unblock, matching the UnblockBlockedKeyFailed exception
        // thrown when polling gives up.
        await _keysProvider.BlockOrUnblockKey(_keyProgrammingInfo.Id, false);
        await Task.Delay(3000, cancellationToken);

        // The count starts at 1, so the loop polls the server nine times. With the first delay,
        // that is about 30 seconds (10 × 3 s) of waiting before UnblockBlockedKeyFailed is thrown.
        var count = 1;
        KeyDto keyData;

        while (count < 10)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The key is re-read by Code rather than Id, and only this fetched state is tested,
            // since the local record's Blocking is never refreshed.
            keyData = await _keysProvider.GetKey(_keyProgrammingInfo.Code);

            if (keyData.BlockingState != BlockingState.Blocked)
            {
                return true;
            }

            await Task.Delay(3000, cancellationToken);
            count++;
        }

        throw new ProgrammingException(ProgrammingExceptionType.UnblockBlockedKeyFailed);
    }
}

internal sealed class ProgrammingResultUpdater : IConnectionChecker
{
    private readonly IKeysProvider _keysProvider;

    private readonly PageSource _pageSource;

    public ProgrammingResultUpdater(IKeysProvider keysProvider, PageSource pageSource)
    {
        _keysProvider = keysProvider;
        _pageSource = pageSource;
    }

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        if (string.IsNullOrEmpty(_pageSource.ProgrammingResults()))
        {
            return true;
        }

        cancellationToken.ThrowIfCancellationRequested();
        await _keysProvider.UpdateProgrammingResults(_pageSource.ProgrammingResults());
        // Results are cleared only after the upload returns; if UpdateProgrammingResults throws,
        // they stay in PageSource for a later call.
        _pageSource.SetProgrammingResults(string.Empty);

        return true;
    }
}

internal sealed class BlocklistUpdater : IConnectionChecker
{
    private readonly KeyRecord _keyProgrammingInfo;

    private readonly IKeysProvider _keys;

    public BlocklistUpdater(KeyRecord keyProgrammingInfo, IKeysProvider keys)
    {
        _keyProgrammingInfo = keyProgrammingInfo;
        _keys = keys;
    }

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        if (_keyProgrammingInfo.ProgrammingStatus != KeyProgrammingState.Programmed)
        {
            return true;
        }

        cancellationToken.ThrowIfCancellationRequested();

        // A key without an owner is skipped, so only keys with a set OwnerId reach
        // UpdateBlocklistId.
        if (_keyProgrammingInfo.OwnerId == Guid.Empty)
        {
            return true;
        }

        await _keys.UpdateBlocklistId(_keyProgrammingInfo.Id, _keyProgrammingInfo.OwnerId);

        return true;
    }
}
