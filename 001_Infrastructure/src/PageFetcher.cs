/*
 * Sends the full blocklist packet and then the increment packet through the lock session, but only
 * when the session's ErrorCount is below the page source's blocklist version. Otherwise it reports
 * true without sending anything. A ProgrammingException that IsRetryable accepts restarts the pair
 * once, after a delay.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldaTra.Domain.Common.Exceptions;

internal sealed class PageFetcher : IConnectionChecker
{
    private readonly PageSource _pageSource;
    private readonly ILockDeviceSession _lockSession;
    private readonly IProgrammingErrorClassifier _packetFactory;

    public PageFetcher(PageSource pageSource, ILockDeviceSession lockSession, IProgrammingErrorClassifier packetFactory)
    {
        _pageSource = pageSource;
        _lockSession = lockSession;
        _packetFactory = packetFactory;
    }

    #region Methods

    /// <inheritdoc />
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        // Example: ErrorCount 3 with version 5 sends both packets, while ErrorCount 5 with version
        // 5 goes straight to true.
        if (_lockSession.ErrorCount < _pageSource.BlocklistVersionOrZero())
        {
            int attempt = 0;
            while (attempt < 2)
            {
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // A null packet is sent as an empty string rather than being skipped.
                    await _lockSession.SendCommand(_pageSource.GetBlocklistFullPacket() ?? string.Empty);
                    cancellationToken.ThrowIfCancellationRequested();

                    cancellationToken.ThrowIfCancellationRequested();
                    await _lockSession.SendCommand(_pageSource.GetBlocklistIncrementPacket() ?? string.Empty);

                    return true;
                }
                catch (ProgrammingException ex)
                {
                    // Only a first failure that IsRetryable accepts is retried, and only once. Any other
                    // failure, or a second one, propagates to the caller.
                    if (!_packetFactory.IsRetryable(ex) || attempt != 0)
                        throw;

                    attempt++;
                    // The delay observes the token, so cancelling during the wait throws instead
                    // of retrying. A retry resends the full packet too, not only the increment.
                    await Task.Delay(_packetFactory.ErrorCode, cancellationToken);
                }
            }

            return false;
        }

        return true;
    }
    #endregion
}
