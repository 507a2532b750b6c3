/*
 * Colours a window's title bar from an application resource by turning the resource's text into a
 * Win32 BGR value and passing it to DwmSetWindowAttribute as the caption-colour attribute.
 */
using System.Globalization;
using System.Runtime.InteropServices;

namespace dalbeNia.wpf.Common;

public static class WinApiHelper
{
    private const int DwwmaCaptionColor = 35;

    [DllImport("DwmApi")]
    private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, int[] attrValue, int attrSize);

    public static void SetWindowTitleBarColor(System.Windows.Window window, string resourceColorKey)
    {
        var resourceValue = System.Windows.Application.Current.TryFindResource(resourceColorKey);

        if (resourceValue == null)
        {
            return;
        }

        // Expects text of the form #AARRGGBB, so dropping three characters leaves RRGGBB; for
        // example, #FF1E90FF becomes 1E90FF.
        var rgbInText = resourceValue.ToString()![3..];
        var hWnd = new System.Windows.Interop.WindowInteropHelper(window).EnsureHandle();
        // Swaps the order to BBGGRR, so 1E90FF parses as 0xFF901E.
        var rgbValue = int.Parse(rgbInText.Substring(4, 2) + rgbInText.Substring(2, 2) + rgbInText.Substring(0, 2), NumberStyles.HexNumber);
        DwmSetWindowAttribute(hWnd, DwwmaCaptionColor, [rgbValue], 4);
    }
}
