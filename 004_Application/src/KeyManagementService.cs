/*
 * Carries out the key clearing steps by forwarding each one as a single call to the injected keys
 * provider, which does the actual work.
 */
using JaldaTra.Domain.Keys;
using JaldaTra.Shared.Keys;

public class KeyManagementService : IKeyClearingService
{
    private readonly IKeysProvider keysProvider;

    public KeyManagementService(IKeysProvider keysProvider)
    {
        this.keysProvider = keysProvider;
    }

    /// <summary>
    /// Start and cancel use the same provider call and differ only in the flag, which is false here
    /// and true on cancel.
    /// </summary>
    public async Task StartKeyClearing(Guid keyId)
    {
        await keysProvider.BlockOrUnblockKey(keyId, false);
    }
        
    public async Task CancelKeyClearing(Guid keyId)
    {
        await keysProvider.BlockOrUnblockKey(keyId, true);
    }
        
    public async Task SetKeyClearingState(Guid keyId, KeyClearingState clearingState)
    {
        await keysProvider.UpdateKeyClearingState(keyId, clearingState);
    }
        
    public Task CompleteKeyClearing(Guid keyId)
    {
        return keysProvider.SoftDeleteKey(keyId);
    }
}
