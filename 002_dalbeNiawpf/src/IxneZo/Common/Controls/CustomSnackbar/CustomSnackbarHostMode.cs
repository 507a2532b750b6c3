/*
 * Two hosting modes, Window (0, the default value) and Popup (1).
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls.CustomSnackbar;

public enum CustomSnackbarHostMode
{
    Window = 0,
    Popup = 1,
}
