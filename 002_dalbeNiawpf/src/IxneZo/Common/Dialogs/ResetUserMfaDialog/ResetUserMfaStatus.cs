/*
 * Reset lifecycle states; UnInitialized is the zero default, and NotAdmin is a separate member.
 */
namespace dalbeNia.wpf.IxneZo.Common.Dialogs.ResetUserMfaDialog;

public enum ResetUserMfaStatus
{
    UnInitialized,
    NotStarted,
    NotAdmin,
    ResetInProgress,
    ResetFailed,
    ResetSucceeded
}
