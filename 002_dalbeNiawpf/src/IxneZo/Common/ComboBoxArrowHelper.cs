/*
 * Attached properties ArrowSize and ArrowMargin let markup resize and offset the Path named
 * "arrow" inside a ComboBox. Setting either property on a ComboBox only hooks its Loaded event.
 * The Loaded handler then finds the arrow and applies whichever values were set. A value changed
 * after Loaded has run is not applied until the ComboBox loads again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Common;

static class ComboBoxArrowHelper
{
    private const string ArrowElementName = "arrow";

    /// <summary>
    /// The NaN default means no size was given, so the Loaded handler leaves the arrow's Width and
    /// Height as they are.
    /// </summary>
    public static readonly DependencyProperty ArrowSizeProperty =
        DependencyProperty.RegisterAttached("ArrowSize", typeof(double), typeof(ComboBoxArrowHelper),
            new PropertyMetadata(double.NaN, OnArrowPropertyChanged));

    public static double GetArrowSize(DependencyObject obj)
    {
        return (double)obj.GetValue(ArrowSizeProperty);
    }

    public static void SetArrowSize(DependencyObject obj, double value)
    {
        obj.SetValue(ArrowSizeProperty, value);
    }


    public static readonly DependencyProperty ArrowMarginProperty =
        DependencyProperty.RegisterAttached("ArrowMargin", typeof(Thickness), typeof(ComboBoxArrowHelper),
            new PropertyMetadata(default(Thickness), OnArrowPropertyChanged));

    public static Thickness GetArrowMargin(DependencyObject obj)
    {
        return (Thickness)obj.GetValue(ArrowMarginProperty);
    }

    public static void SetArrowMargin(DependencyObject obj, Thickness value)
    {
        obj.SetValue(ArrowMarginProperty, value);
    }

    private static void OnArrowPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ComboBox comboBox)
        {
            return;
        }

        // Removing before adding keeps one subscription, so setting both properties, or one
        // property repeatedly, still runs the handler once per load.
        comboBox.Loaded -= ComboBox_Loaded;
        comboBox.Loaded += ComboBox_Loaded;
    }

    private static void ComboBox_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not ComboBox comboBox)
        {
            return;
        }

        Path arrow = comboBox.FindChild<Path>(ArrowElementName);
#pragma warning disable CA1508 // Avoid dead conditional code
        // When no arrow Path is found, the ComboBox is left unchanged.
        if (arrow == null)
        {
            return;
        }
#pragma warning restore CA1508 // Avoid dead conditional code

        // For example, an ArrowSize of 8 makes the arrow 8 by 8, while an unset size (NaN) keeps
        // the template's own size.
        double arrowSize = GetArrowSize(comboBox);
        if (!double.IsNaN(arrowSize))
        {
            arrow.Width = arrowSize;
            arrow.Height = arrowSize;
        }

        // The margin is copied only when ArrowMargin was set somewhere, so an unset property does
        // not replace the template's arrow margin with zero thickness; sizing runs first because
        // this check returns early.
        var valueSource = DependencyPropertyHelper.GetValueSource(comboBox, ArrowMarginProperty);
        if (valueSource.BaseValueSource == BaseValueSource.Default)
        {
            return;
        }

        arrow.Margin = GetArrowMargin(comboBox);
    }
}
