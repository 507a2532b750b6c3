/*
 * Draws a fixed suffix string over a TextBox, just to the right of the text it currently holds.
 * The adorner does not watch the TextBox, so callers use Invalidate to redraw it after the text or
 * font size changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Documents;
using System.Windows.Media;
using JaldaTra.Presentation;
using dalbeNia.wpf.IxneZo.Common.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Adorners;

internal sealed class SuffixAdorner : Adorner
{
    private TextBox _tb;
    private string _suffix;
    private Brush _brush;

    public SuffixAdorner(TextBox textBox, string suffix, Brush brush)
        : base(textBox)
    {
        _tb = textBox;
        _suffix = suffix;
        _brush = brush;
    }

    public void Invalidate() => InvalidateVisual();

    protected override void OnRender(DrawingContext dc)
    {
        base.OnRender(dc);

        // The font family comes from UserInterfaceConstants, not from the TextBox; only the size
        // follows the TextBox.
        var text = new FormattedText(
            _suffix,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface(UserInterfaceConstants.FontFamilyName),
            _tb.FontSize,
            _brush,
            VisualTreeHelper.GetDpi(this).PixelsPerDip);

        double width = ControlHelpers.GetTextWidth(_tb.Text, _tb.FontSize);
        // The suffix starts 30 units past the measured text width and 4 below the bottom padding,
        // so a text width of 40 puts it at x = 70.
        dc.DrawText(text, new Point(width + 30, _tb.Padding.Bottom + 4));
    }

}
