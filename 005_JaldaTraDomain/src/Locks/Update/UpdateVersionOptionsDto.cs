/*
 * Holds four boolean option flags fixed at construction, since every property is get-only.
 */
namespace JaldaTra.Domain.Locks.Update;

public class UpdateVersionOptionsDto(bool isAuditTrailCollected, bool isFlopFlopped, bool isNetworkAuditTrailSaved, bool isOnlineOpeningRequired)
{
    public bool IsAuditTrailCollected { get; } = isAuditTrailCollected;
    /// <summary>
    /// The constructor parameter isFlopFlopped is what sets IsFlipFlopped.
    /// </summary>
    public bool IsFlipFlopped { get; } = isFlopFlopped;
    public bool IsNetworkModuleAuditTrailSaved { get; } = isNetworkAuditTrailSaved;
    public bool IsOnlineOpeningRequired { get; } = isOnlineOpeningRequired;
}
