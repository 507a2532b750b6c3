/*
 * Enumerates the states a connected device can be in, from disconnected or valid through invalid,
 * waiting to retry and timed out.
 */
namespace JaldaTra.Shared;

public enum DeviceState
{
    Disconnected,
    Valid,
    Empty,
    Invalid,
    Unsupported,
    Unknown,
    WaitingToBeRetry,
    Timeout
}
