using System.Windows;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

/// <summary>
/// Sizes a field from the width of the panel that holds it, so it follows the panel when the
/// page is resized.
/// </summary>
public static class WidthExtensions
{
    public static void AdjustWidth(this FrameworkElement element, double width)
    {
        element.Width = width;
    }
}
