/*
 * Turns a batch item state into a brush for a one-way WPF binding by looking up a resource key
 * through ResourceProvider. Each state maps to a key, and the lookup itself is left to the
 * provider.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JaldaTra.Application.Batching;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Common.Converters;

public class BatchResultToColorConverter : IValueConverter
{
    /// <summary>
    /// The internal setter lets code in the same assembly swap in another IResourceProvider in
    /// place of the default ResourceProvider.
    /// </summary>
    internal IResourceProvider ResourceProvider { get; set; } = new ResourceProvider();

    [SuppressMessage("ReSharper", "PatternAlwaysOfType")]
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null or any non-state value gets TertiaryBrush, the same brush as the default arm.
        if (value is not BatchItemState x)
        {
            return ResourceProvider.GetBrush("TertiaryBrush");
        }

        // Several states share a brush: Failed and Canceled both map to ErrorBrush. Running,
        // Success and CompletedWithErrors all map to TertiaryBrush. Queued alone gets
        // ExtendedOrangeBrush.
        return x switch
        {
            BatchItemState.Queued => ResourceProvider.GetBrush("ExtendedOrangeBrush"),
            BatchItemState.Initializing => ResourceProvider.GetBrush("OnSurfaceVariantBrush"),
            BatchItemState.Running => ResourceProvider.GetBrush("TertiaryBrush"),
            BatchItemState.Success => ResourceProvider.GetBrush("TertiaryBrush"),
            BatchItemState.Failed => ResourceProvider.GetBrush("ErrorBrush"),
            BatchItemState.Canceled => ResourceProvider.GetBrush("ErrorBrush"),
            BatchItemState.CompletedWithErrors => ResourceProvider.GetBrush("TertiaryBrush"),
            _ => ResourceProvider.GetBrush("TertiaryBrush")
        };
    }

    /// <summary>
    /// Only one-way bindings can use this converter, because converting back throws.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
