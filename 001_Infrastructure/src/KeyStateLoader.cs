using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

// Reloads the stored key data unless the current key is being cleared.
internal sealed class KeyStateLoader : ProgrammingStep
{
    private readonly IHardPacketService _keyStore;
    private readonly KeyRecord _keyContext;

    public KeyStateLoader
        (
           KeyRecord keyContext,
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
        _keyStore = keyStore;
        _keyContext = keyContext;
    }

    protected override async Task RunCoreAsync(CancellationToken token)
    {
        // A key being cleared skips the reload without checking the token or throwing.
        if (_keyContext.ProgrammingStatus == KeyProgrammingState.ClearingStarted)
        {
            return;
        }

        // Cancellation from the token check is wrapped like any other failure, so callers see only
        // ProgrammingException.
        try
        {
            token.ThrowIfCancellationRequested();
            await _keyStore.SubmitPacket(false);
        }
        catch (ProgrammingException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // ToString keeps the stack trace in the message.
            throw new ProgrammingException(ex.ToString());
        }
    }
}
