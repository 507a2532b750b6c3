/*
 * Attached properties that work out whether a text is cut off, and use that to show or hide a
 * tooltip. SuppressToolTipWhenHintNotTrimmed hooks an element's ToolTipOpening and cancels the
 * tooltip unless the element's text, or its Material Design hint TextBlock, is wider than the
 * width it was given. The tooltip is also cancelled while keyboard focus is inside the element.
 * IsMonitoringTrim hooks Loaded and SizeChanged so that IsTextTrimmed is recomputed after each
 * layout change, which lets styles bind to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

public static class TextBlockHelper
{
    /// <summary>
    /// Setting this to true on any FrameworkElement adds OnHintToolTipOpening to its ToolTipOpening
    /// event, and setting it to false removes the handler again.
    /// </summary>
    public static readonly DependencyProperty SuppressToolTipWhenHintNotTrimmedProperty =
        DependencyProperty.RegisterAttached(
            "SuppressToolTipWhenHintNotTrimmed",
            typeof(bool),
            typeof(TextBlockHelper),
            new PropertyMetadata(false, OnSuppressToolTipWhenHintNotTrimmedChanged));

    /// <summary>
    /// Only UpdateIsTextTrimmed writes this value, and only while IsMonitoringTrim is on, so it
    /// stays false until a layout with a non-zero width has taken place.
    /// </summary>
    public static readonly DependencyProperty IsTextTrimmedProperty =
        DependencyProperty.RegisterAttached(
            "IsTextTrimmed",
            typeof(bool),
            typeof(TextBlockHelper),
            new PropertyMetadata(false));

    public static readonly DependencyProperty IsMonitoringTrimProperty =
        DependencyProperty.RegisterAttached(
            "IsMonitoringTrim",
            typeof(bool),
            typeof(TextBlockHelper),
            new PropertyMetadata(false, OnIsMonitoringTrimChanged));

    public static bool GetSuppressToolTipWhenHintNotTrimmed(FrameworkElement element) =>
        (bool)element.GetValue(SuppressToolTipWhenHintNotTrimmedProperty);

    public static void SetSuppressToolTipWhenHintNotTrimmed(FrameworkElement element, bool value) =>
        element.SetValue(SuppressToolTipWhenHintNotTrimmedProperty, value);

    public static bool GetIsTextTrimmed(TextBlock element) =>
        (bool)element.GetValue(IsTextTrimmedProperty);

    public static void SetIsTextTrimmed(TextBlock element, bool value) =>
        element.SetValue(IsTextTrimmedProperty, value);

    public static bool GetIsMonitoringTrim(TextBlock element) =>
        (bool)element.GetValue(IsMonitoringTrimProperty);

    public static void SetIsMonitoringTrim(TextBlock element, bool value) =>
        element.SetValue(IsMonitoringTrimProperty, value);

    private static void OnSuppressToolTipWhenHintNotTrimmedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not FrameworkElement element)
        {
            return;
        }

        // The changed callback only runs when the value really changes, so setting true twice does
        // not add the handler twice.
        if ((bool)e.NewValue)
        {
            element.ToolTipOpening += OnHintToolTipOpening;
        }
        else
        {
            element.ToolTipOpening -= OnHintToolTipOpening;
        }
    }

    private static void OnHintToolTipOpening(object? sender, ToolTipEventArgs e)
    {
        if (sender is not FrameworkElement parent)
        {
            return;
        }

        // Focus is checked before any measuring, so the tooltip stays hidden while the user works
        // in the field, even if the text is cut off.
        if (parent.IsKeyboardFocusWithin)
        {
            e.Handled = true;
            return;
        }

        // A TextBlock target is judged by its own text; any other element is judged by its hint.
        if (parent is TextBlock mainTextBlock)
        {
            if (IsTrimmed(mainTextBlock))
            {
                return;
            }

            e.Handled = true;
            return;
        }

        // A hint that is a plain string or null is not measured, and the tooltip is always
        // cancelled in that case.
        if (HintAssist.GetHint(parent) is not TextBlock hintTextBlock)
        {
            e.Handled = true;
            return;
        }

        // Returning without setting Handled lets the tooltip open.
        if (IsHintTrimmed(hintTextBlock, parent))
        {
            return;
        }

        e.Handled = true;
    }

    private static bool IsTrimmed(TextBlock textBlock)
    {
        // For example, a natural width of 180 against an ActualWidth of 150 returns true.
        return GetNaturalWidth(textBlock) > textBlock.ActualWidth;
    }

    private static bool IsHintTrimmed(TextBlock hintTextBlock, FrameworkElement parent)
    {
        // The hint text is measured through FormattedText, so the hint's own layout is not
        // touched.
        var typeface = new Typeface(
            hintTextBlock.FontFamily,
            hintTextBlock.FontStyle,
            hintTextBlock.FontWeight,
            hintTextBlock.FontStretch);

        var formattedText = new FormattedText(
            hintTextBlock.Text,
            System.Globalization.CultureInfo.CurrentCulture,
            hintTextBlock.FlowDirection,
            typeface,
            hintTextBlock.FontSize,
            hintTextBlock.Foreground,
            VisualTreeHelper.GetDpi(parent).PixelsPerDip);

        return formattedText.Width > hintTextBlock.ActualWidth;
    }

    private static void OnIsMonitoringTrimChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBlock textBlock)
        {
            return;
        }

        if ((bool)e.NewValue)
        {
            // Use Loaded event to ensure control is fully laid out
            textBlock.Loaded += OnTextBlockLoaded;
            textBlock.SizeChanged += OnTextBlockSizeChanged;
        }
        else
        {
            textBlock.Loaded -= OnTextBlockLoaded;
            textBlock.SizeChanged -= OnTextBlockSizeChanged;
        }
    }

    private static void OnTextBlockLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is TextBlock textBlock)
        {
            UpdateIsTextTrimmed(textBlock);
        }
    }

    private static void OnTextBlockSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (sender is not TextBlock textBlock)
        {
            return;
        }

        UpdateIsTextTrimmed(textBlock);
    }

    private static void UpdateIsTextTrimmed(TextBlock textBlock)
    {
        // Ensure layout is complete before measuring
        if (textBlock.ActualWidth == 0)
        {
            return;
        }

        // This recomputes on every Loaded and SizeChanged, so the flag follows resizing in both
        // directions.
        SetIsTextTrimmed(textBlock, IsTrimmed(textBlock));
    }

    /// <summary>
    /// Gets the natural (unconstrained) width of the text by measuring
    /// with infinite width constraints. Accounts for the TextBlock's
    /// margins so the result is comparable to ActualWidth.
    /// </summary>
    private static double GetNaturalWidth(TextBlock textBlock)
    {
        // The value is stored so that the limit set by the caller can be put back after the
        // unconstrained measure.
        var originalMaxWidth = textBlock.MaxWidth;

        // Temporarily remove width constraints so WPF measures the natural size
        textBlock.MaxWidth = double.PositiveInfinity;
        textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

        // DesiredSize includes margins, so subtract them to make it
        // comparable to ActualWidth which is the content-only width
        var naturalWidth = textBlock.DesiredSize.Width
            - textBlock.Margin.Left
            - textBlock.Margin.Right;

        // Restore original constraint
        textBlock.MaxWidth = originalMaxWidth;
        // The second measure uses the current ActualWidth, so DesiredSize no longer holds the
        // result of the unconstrained measure.
        textBlock.Measure(new Size(textBlock.ActualWidth, double.PositiveInfinity));

        return naturalWidth;
    }
}
