/*
 * WPF value converter that maps a TagType to a foreground brush from application resources. Error
 * and Aborted use the On-prefixed brushes, the counterparts of the background converter's keys.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common.Tags;

public class TagTypeToForegroundConverter : IValueConverter
{
    /// <inheritdoc />
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        object? result;

        if (value is not TagType tagType)
        {
            return Binding.DoNothing;
        }

        switch (tagType)
        {
            case TagType.Error:
                // If there is no current Application or the resource is not a Brush, this falls
                // back to Binding.DoNothing, so the target keeps its value instead of receiving
                // null.
                result = Application.Current?.FindResource("OnErrorBrush") as Brush ?? Binding.DoNothing;
                break;
            case TagType.Aborted:
                result = Application.Current?.FindResource("OnErrorContainerBrush") as Brush ?? Binding.DoNothing;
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
