using System;
using System.Globalization;
using System.Windows.Data;
using JaldaTra.Presentation.Wpf.Controls.StyledContent;
using JaldaTra.Presentation.Wpf.Controls.StyledContent.MarkDownParser;

namespace dalbeNia.wpf.IxneZo.Common.Converters;

public class TextToStyledContentConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not string source)
        {
            return null;
        }

        // Each conversion creates a fresh tokenizer. The binding target receives the tokenizer
        // itself after it has parsed the source.
        var tokenizer = new StyledContentTokenizer();
        tokenizer.Tokenize(source);
        return tokenizer;
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
