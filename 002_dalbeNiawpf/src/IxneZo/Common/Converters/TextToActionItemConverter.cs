/*
 * Wraps a bound string in an ActionItem with icon type OCP. It can first pass the string through a
 * format string given as the converter parameter. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldaTra.Application.Common.Wizards;

namespace dalbeNia.wpf.IxneZo.Common.Converters;

public class TextToActionItemConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var text = value as string;
        var format = parameter as string;

        // Example: value "Setup" with parameter "Run {0}" gives Text "Run Setup". Without a string
        // parameter the text is used as is.
        if (format != null && text != null)
        {
            return new ActionItem()
            {
                Text = String.Format(format, value),
                Type = ActionItemIconType.OCP,
            };
        }

        // A null or non-string value gives null rather than an empty item.
        if (text == null)
        {
            return null;
        }

        return new ActionItem()
        {
            Text = text,
            Type = ActionItemIconType.OCP,
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
