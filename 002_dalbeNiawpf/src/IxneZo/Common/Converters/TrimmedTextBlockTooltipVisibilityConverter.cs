/*
 * Decides whether to show a tooltip for a text element by checking whether its content is wider
 * than the width it was given.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Common.Converters;

public sealed class TrimmedTextBlockTooltipVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return Visibility.Collapsed;
        }

        ((FrameworkElement)value).Measure(new Size(
            double.PositiveInfinity,
            double.PositiveInfinity));

        // Measuring with infinite size makes DesiredSize the full untrimmed width. If the rendered
        // ActualWidth is smaller, the text is cut off: 120 actual against 180 desired shows the
        // tooltip. The value must be a FrameworkElement or the cast throws.
        return ((FrameworkElement)value).ActualWidth < ((FrameworkElement)value).DesiredSize.Width
            ? Visibility.Visible
            : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
