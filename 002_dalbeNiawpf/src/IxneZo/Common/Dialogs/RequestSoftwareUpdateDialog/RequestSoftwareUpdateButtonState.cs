/*
 * Three button states, Abort, RequestUpdate and Close; Abort is the zero default.
 */
namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestSoftwareUpdateDialog;

public enum RequestSoftwareUpdateButtonState
{
    Abort,
    RequestUpdate,
    Close
}
