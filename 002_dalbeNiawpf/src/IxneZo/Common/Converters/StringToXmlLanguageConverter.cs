/*
 * Two-way converter between a language tag string and a WPF XmlLanguage. Input of any other type
 * is ignored in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace dalbeNia.wpf.IxneZo.Common.Converters;

public sealed class StringToXmlLanguageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string stringValue)
        {
            return XmlLanguage.GetLanguage(stringValue);
        }

        // Binding.DoNothing leaves the target as it was instead of writing null, so a null or
        // non-string value keeps the previous language.
        return Binding.DoNothing;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is XmlLanguage xmlLanguage)
        {
            return xmlLanguage.IetfLanguageTag;
        }

        return Binding.DoNothing;
    }
}
