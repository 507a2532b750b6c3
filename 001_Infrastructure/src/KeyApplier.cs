using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

public sealed class KeyApplier(
    KeyRecord state,
    PageSource pageSource,
    IHardPacketService keyStore,
    IDeviceSession appContext,
    IClientEvents eventSource) : ProgrammingStep(state, keyStore, appContext, eventSource)
{
    protected override async Task RunCoreAsync(CancellationToken ct)
    {
        // A key already Programmed needs no transfer, so no verify id is stored.
        if (state.ProgrammingStatus == KeyProgrammingState.Programmed)
            return;

        try
        {
            ct.ThrowIfCancellationRequested();

            pageSource.SetVerifyId(await keyStore.GeneratePacket());
        }
        catch (ProgrammingException)
        {
            // Rethrown as is to avoid double wrapping; other errors become a ProgrammingException
            // with the full exception text.
            throw;
        }
        catch (Exception ex)
        {
            throw new ProgrammingException(ex.ToString());
        }
    }
}
