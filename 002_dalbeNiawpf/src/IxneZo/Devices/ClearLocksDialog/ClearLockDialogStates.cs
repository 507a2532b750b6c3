/*
 * Enumerations for the clear-lock dialog: bit flags for connection and clearing progress, plus
 * single-choice values for its main text, sub text, icon and button.
 */
namespace dalbeNia.wpf.IxneZo.Devices.ClearLocksDialog;

/// <summary>
/// Members are distinct powers of two and combine bitwise; for example, a lock and a programming
/// key both connected is 1 | 2 = 3.
/// </summary>
[Flags]
public enum ConnectedLockClearingState
{
    LockConnected = 1 << 0, // 1
    ProgrammingKeyConnected = 1 << 1, // 2
    ClearingInProgress = 1 << 2, // 4
    ClearSuccessful = 1 << 3, // 8
    ClearFailed = 1 << 4, // 16
    ClearingInterrupted = 1 << 5, // 32
    ClearingRequiresConfirmation = 1 << 6, // 64
    InvalidProgrammingKeyConnected = 1 << 7, // 128
}

public enum ClearLockDialogMainTextState
{
    ProgrammingKeyNotConnected,
    LockNotConnected,
    LockConnected,
    LockCleared,
    LockClearedFailed,
    InvalidProgrammingKeyConnected
}

public enum ClearLockDialogSubTextState
{
    None,
    LockNotSelectedForClearing,
    LockClearing,
    LockClearedRemoveLock,
    LockClearFailedRemoveLock,
    LockClearFailedConnectProgrammingKey,
    LockClearFailedWaitAMoment,
    DisconnectProgrammingKeyAndTryAgainWithValidProgrammingKey
}

public enum ClearLockDialogIconState
{
    Alert,
    Warning,
    Clear,
    Approve,
    Spinner
}

public enum ClearLockDialogButtonState
{
    Cancel,
    CancelTryAgain,
    Clear,
    Close,
    Abort,
}
