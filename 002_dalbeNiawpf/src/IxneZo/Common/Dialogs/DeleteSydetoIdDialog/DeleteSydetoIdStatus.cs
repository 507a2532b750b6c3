/*
 * Three deletion outcomes; DeletionCancelled is zero, so it is the default value.
 */
namespace dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteSydetoIdDialog;

public enum DeleteSydetoIdStatus
{
    DeletionCancelled,
    DeletionFailed,
    DeletionSucceeded
}
