/*
 * WPF value converter that maps a TagType to a background brush looked up in the application's
 * resources. Only Error and Aborted get a brush, and every other value leaves the bound property
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common.Tags;

public class TagTypeToBackgroundConverter : IValueConverter
{
    /// <inheritdoc />
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        object? result;

        if (value is not TagType tagType)
        {
            // Binding.DoNothing tells the binding to keep the target's current value rather than
            // set null.
            return Binding.DoNothing;
        }

        switch (tagType)
        {
            case TagType.Error:
                // If the resource is not a Brush, the cast yields null and the binding applies it.
                result = Application.Current.FindResource("ErrorBrush") as Brush;
                break;
            case TagType.Aborted:
                result = Application.Current.FindResource("ErrorContainerBrush") as Brush;
                break;
            default:
                result = Binding.DoNothing;
                break;
        }

        return result;
    }

    /// <inheritdoc />
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
