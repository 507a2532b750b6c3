/*
 * Four icon states; Spinner is zero and therefore the default value.
 */
namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestSoftwareUpdateDialog;

public enum RequestSoftwareUpdateIconState
{
    Spinner,
    Warning,
    Error,
    Approve
}
