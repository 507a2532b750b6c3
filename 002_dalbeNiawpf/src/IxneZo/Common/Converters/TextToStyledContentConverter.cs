/*
 * One-way converter that hands a bound string to RichTextParser.Parse and returns its result for
 * display. Any non-string value, including null, gives null, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldaTra.Application.Common.StyledInline;

namespace dalbeNia.wpf.IxneZo.Common.Converters;

public class TextToStyledContentConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not string source)
        {
            return null;
        }

        // The binding target receives the styled items parsed from the source.
        return RichTextParser.Parse(source);
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
