/*
 * Sends the time-zone packet through the lock session, but only when the session's TimeoutSeconds
 * is below the page source's time-zone version. It returns true after a successful send, or at
 * once when no send is needed. A single ProgrammingException that IsRetryable accepts leads to one
 * delayed resend.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldaTra.Domain.Common.Exceptions;

internal sealed class PageKeyFetcher : IConnectionChecker
{
    private readonly PageSource _pageSource;
    private readonly ILockDeviceSession _lockSession;
    private readonly IProgrammingErrorClassifier _packetFactory;

    public PageKeyFetcher(PageSource pageSource, ILockDeviceSession lockSession, IProgrammingErrorClassifier packetFactory)
    {
        _pageSource = pageSource;
        _lockSession = lockSession;
        _packetFactory = packetFactory;
    }

    #region Methods

    /// <inheritdoc />
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        // Example: TimeoutSeconds 10 with version 12 sends the packet, while 12 with 12 returns
        // true at once.
        if (_lockSession.TimeoutSeconds < _pageSource.GetTimeZoneVersion())
        {
            // The packet is read once, before the loop, so a retry resends this same value rather
            // than fetching it again.
            string key = _pageSource.GetTimeZonePacket();
            int attempt = 0;
            while (attempt < 2)
            {
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await _lockSession.SendCommand(key ?? string.Empty);
                    cancellationToken.ThrowIfCancellationRequested();

                    return true;
                }
                catch (ProgrammingException ex)
                {
                    // A second failure, or one that IsRetryable rejects, propagates instead of retrying.
                    if (!_packetFactory.IsRetryable(ex) || attempt != 0)
                        throw;

                    attempt++;
                    // Cancelling during this wait throws out of the method instead of retrying.
                    await Task.Delay(_packetFactory.ErrorCode, cancellationToken);
                }
            }

            return false;
        }

        return true;
    }
    #endregion
}
