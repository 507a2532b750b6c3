/*
 * Turns a batch item state into a bool for a one-way WPF binding. Running, Success, Failed,
 * Canceled and CompletedWithErrors give true; other states give false.
 */
using System;
using System.Globalization;
using JaldaTra.Application.Batching;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Common.Converters;

public class BatchResultToAnimationStateConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A value that is not a BatchItemState, null included, returns Binding.DoNothing, so the
        // binding engine leaves the target's current value as it is.
        if (!(value is BatchItemState x))
        {
            return Binding.DoNothing;
        }

        // States not listed here, such as Queued or Initializing, fall to the default arm and give
        // false.
        return x switch
        {
            BatchItemState.Running => true,
            BatchItemState.Success => true,
            BatchItemState.Failed => true,
            BatchItemState.Canceled => true,
            BatchItemState.CompletedWithErrors => true,
            _ => false
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
