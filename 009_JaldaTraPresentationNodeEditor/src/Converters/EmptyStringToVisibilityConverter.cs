/*
 * Shows an element only when the bound value is a string containing at least one non-whitespace
 * character.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace JaldaTra.Presentation.NodeEditor.Converters
{
    public class EmptyStringToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The "as" cast gives null for non-string values, so numbers or other objects also
            // collapse.
            var str = value as string;

            if (str != null)
            {
                // For example, "  " gives Collapsed, while " a " gives Visible.
                if (!string.IsNullOrWhiteSpace(str))
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
