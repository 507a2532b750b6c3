/*
 * Measures how wide a string renders in the app's UI font at a given size, scaled for the main
 * window's DPI.
 */
using JaldaTra.Presentation;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace dalbeNia.wpf
{
    internal static class ControlHelpers
    {
        public static double GetTextWidth(string text, double size)
        {
            // Reads DPI from Application.Current.MainWindow, so call this only after the main
            // window has been assigned.
            var formattedText = new FormattedText(
                text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(UserInterfaceConstants.FontFamilyName),
                size,
                Brushes.Black,
                VisualTreeHelper.GetDpi(Application.Current.MainWindow).PixelsPerDip);

            return formattedText.WidthIncludingTrailingWhitespace;
        }
    }
}
