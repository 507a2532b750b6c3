using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace dalbeNia.wpf.Converters;

/// <summary>
/// The inverse of BooleanToVisibilityConverter: true collapses, false (or a non-boolean value)
/// shows.
/// </summary>
public class BooleanNegationToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is true ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
