/*
 * Removal lifecycle states; UnInitialized is zero, the value a field holds before assignment.
 */
namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RemoveUserDialog;

public enum RemoveUserStatus
{
    UnInitialized,
    NotStarted,
    RemovalInProgress,
    RemovalFailed,
    RemovalSucceeded
}
