/*
 * Drives clearing for a key by id: start, cancel, set a KeyClearingState, or complete.
 */
using JaldaTra.Shared.Keys;

public interface IKeyClearingService
{
    Task StartKeyClearing(Guid keyId);
    Task CancelKeyClearing(Guid keyId);
    Task SetKeyClearingState(Guid keyId, KeyClearingState state);
    Task CompleteKeyClearing(Guid keyId);
}
