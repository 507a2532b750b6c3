/*
 * Blocklist state is Ok, MaximumLimitExceededError, or Unknown at 2.
 */
namespace JaldaTra.Shared.Blocklists;

public enum BlocklistState
{
    Ok                        = 0,
    MaximumLimitExceededError = 1,

    Unknown = 2
}
