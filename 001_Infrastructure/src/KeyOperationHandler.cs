/*
 * Base handler for key operations. Each queued KeyRecord is labelled by its title, falling back to
 * its code, and identified by its Id. A failure is recorded in results rather than rethrown.
 */
using System;
using System.Threading.Tasks;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Keys;
using JaldaTra.Shared.Keys;

public class KeyOperationHandler : QueueProcessor<KeyRecord>
{
    private IKeysProvider _keysProvider;
    private IHardPacketService _keyStore;

    public KeyOperationHandler(
        IClientEvents eventSource,
        IKeysProvider keysProvider,
        IHardPacketService keyStore) : base(eventSource)
    {
        _keysProvider = keysProvider;
        _keyStore = keyStore;
    }

    protected override string DescribeItem(KeyRecord process)
    {
        // A null Title falls back to Code. For example, Title null and Code "A1" gives "A1".
        return process.Title ?? process.Code;
    }

    protected override Guid? GetItemId(KeyRecord process)
    {
        return process.Id;
    }

    protected override async Task HandleFailureAsync(KeyRecord process, Exception e)
    {
        // ProgrammingFailed is written only when a LinkedId exists, because UpdateKeyState needs
        // its value. Errors from that update are ignored.
        var processId = process.LinkedId;
        if (processId.HasValue)
        {
            try
            {
                await _keysProvider.UpdateKeyState(process.Id, process.LinkedId.Value, KeyProgrammingState.ProgrammingFailed);
            }
            catch (Exception)
            {
            }
        }

        IsRunning = false;
        _keyStore.ResetPacket();
        Context().OnKeyProgrammingFailed(e.ToProgrammingException(), process);
        // The exception is not rethrown here. It is converted and added to results under the same
        // title-or-code label that DescribeItem uses.
        results.Add(ErrorReport.CreateFromException(process.Title ?? process.Code, process.Id, (Exception)e.ToProgrammingException()));
    }
}
