/*
 * Key clearing runs from None through started to failed or successful. Unknown is 4.
 */
namespace JaldaTra.Shared.Keys;

public enum KeyClearingState
{
    None              = 0,
    ClearingStarted   = 1,
    ClearingFailed    = 2,
    ClearingSuccessful = 3,

    Unknown = 4
}
