/*
 * Clears a key through the queue processor base. CreateSteps supplies an ordered chain of five
 * steps for each record. HandleFailureAsync marks the clearing as failed, stops the run, resets
 * the packet service and reports the failure to the context before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Keys;
using JaldaTra.Shared.Keys;

public class KeyClearingHandler : QueueProcessor<KeyRecord>
{
    private readonly IHardPacketService _keyStore;
    private readonly IDeviceSession _appContext;
    private readonly IKeysProvider _keysProvider;
    private readonly IClientEvents _eventSource;

    public KeyClearingHandler(
        IHardPacketService keyStore,
        IDeviceSession appContext,
        IKeysProvider keysProvider,
        IClientEvents eventSource) 
        : base(eventSource)
    {
        _keyStore = keyStore;
        _appContext = appContext;
        _keysProvider = keysProvider;
        _eventSource = eventSource;
    }

    protected override async Task HandleFailureAsync(KeyRecord process, Exception e)
    {
        try
        {
            // Any error from recording ClearingFailed is swallowed, so the stop, reset and
            // notification below still run.
            await _keysProvider.UpdateKeyClearingState(process.Id, KeyClearingState.ClearingFailed);
        }
        catch (Exception)
        {
        }

        IsRunning = false;
        _keyStore.ResetPacket();
        Context().OnKeyProgrammingFailed(e.ToProgrammingException(), process);
        // The original exception goes back to the caller. KeyOperationHandler instead records the
        // failure and returns.
        throw e;
    }

    protected override IEnumerable<IConnectionChecker> CreateSteps(KeyRecord process)
    {
        // A new PageSource is created per record, and the clearing and reset actions both receive
        // this same instance.
        var pageSource = new PageSource();
        return new List<IConnectionChecker>
        {
            new ProgrammingWorkflow(process, _keyStore, _appContext, Context(), false),
            new KeyBlockWaiter(process, _keysProvider),
            new KeyClearingAction(process, pageSource, _keyStore, _keysProvider),
            new ResetAction(process, pageSource, _keyStore, _keysProvider),
            new CleanupAction(process, _keyStore, _appContext, _eventSource),
        };
    }
}
