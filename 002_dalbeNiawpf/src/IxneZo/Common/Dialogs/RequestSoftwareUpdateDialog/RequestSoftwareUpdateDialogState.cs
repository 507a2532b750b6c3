/*
 * Four dialog states; CheckUpdates is zero, so it is the default value.
 */
namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestSoftwareUpdateDialog;

public enum RequestSoftwareUpdateDialogState
{
    CheckUpdates,
    ConfirmUpdate,
    SoftwareUpToDate,
    CheckingUpdatesFailed
}
