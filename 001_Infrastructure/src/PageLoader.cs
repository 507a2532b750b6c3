/*
 * As one programming step, reads the next page of keys from the key store and saves the returned
 * token as the new next-page token, so repeated runs walk through the pages.
 */
using JaldaTra.Domain.Common.Exceptions;

// Loads the next page of keys while fewer keys are loaded than the source reports.
internal sealed class PageLoader : ProgrammingStep
{
    private PageSource _pageSource;
    private readonly IHardPacketService _keyStore;

    public PageLoader
        (
           KeyRecord keyContext,
           PageSource pageSource,
           IHardPacketService keyStore,
           IDeviceSession appContext,
           IClientEvents eventSource
        )
        : base
        (
            keyContext,
            keyStore,
            appContext,
            eventSource
        )
    {
        _pageSource = pageSource;
        _keyStore = keyStore;
    }

    protected override async Task RunCoreAsync(CancellationToken token)
    {
        // A null token means no further page, so nothing is read.
        if (_pageSource.GetNextPageToken() is null)
        {
            return;
        }

        // With 50 keys held and a total of 50, it stops; with 40 of 50, it reads.
        if (_keyStore.PacketSize >= _pageSource.GetTotalCount())
        {
            return;
        }

        try
        {
            token.ThrowIfCancellationRequested();
            _pageSource.SetNextPageToken(await _keyStore.ReadPacket(_pageSource.GetNextPageToken()));
        }
        catch (ProgrammingException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Other failures are wrapped, keeping their full text, so callers see only
            // ProgrammingException.
            throw new ProgrammingException(ex.ToString());
        }
    }
}
