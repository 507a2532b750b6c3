using System;
using System.Globalization;
using System.Windows.Data;

namespace dalbeNia.wpf.Converters;

/// <summary>
/// Shows a dash for a missing cell value (null or an empty string); any other value passes
/// through. Written for the data grid's bound text columns, which name it.
/// </summary>
public class NullOrEmptyToDashConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null || value is string text && text.Length == 0)
        {
            return "-";
        }

        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
