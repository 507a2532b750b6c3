namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

/// <summary>
/// Values are implicit and start with Connect as zero. Inserting a member shifts every later value,
/// which affects anything that stores or compares these states numerically.
/// </summary>
public enum ReadAuditTrailDialogState
{
    /// <summary>
    /// Lock is mostly disconnected, only understandable message present at the top of the dialog
    /// </summary>
    Connect,

    /// <summary>
    /// Lock is connected, but information from the lock is not usable
    /// </summary>
    InvalidLockConnected,

    /// <summary>
    /// KeyFob is connected, but its not an actual programming key
    /// </summary>
    InvalidKeyFobConnected,

    /// <summary>
    /// KeyFob is detached and invalid, but the lock is still connected
    /// </summary>
    InvalidProgrammingKeyConnected,

    /// <summary>
    /// Closing or changing onto this step is blocked until audit trail is read, can clasify as the main state
    /// </summary>
    ReadingAuditTrail,

    /// <summary>
    /// All is done and user can press finish
    /// </summary>
    Done,

    /// <summary>
    /// User stopped the process in the middle
    /// </summary>
    UserInterrupted
}
