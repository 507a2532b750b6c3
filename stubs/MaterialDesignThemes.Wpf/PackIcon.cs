// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository (002 dialogs and OverflowButtonBarControl): an icon of the given Kind, drawn here with
// plain strokes in the Foreground brush.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf;

public class PackIcon : Control
{
    private const double DefaultSize = 24;

    public static readonly DependencyProperty KindProperty =
        DependencyProperty.Register(nameof(Kind), typeof(PackIconKind), typeof(PackIcon),
            new FrameworkPropertyMetadata(PackIconKind.None, FrameworkPropertyMetadataOptions.AffectsRender));

    public PackIconKind Kind
    {
        get => (PackIconKind)GetValue(KindProperty);
        set => SetValue(KindProperty, value);
    }

    protected override Size MeasureOverride(Size constraint) =>
        new(Math.Min(DefaultSize, constraint.Width), Math.Min(DefaultSize, constraint.Height));

    protected override Size ArrangeOverride(Size arrangeBounds) => arrangeBounds;

    /// <summary>Draws on a 24 x 24 grid, scaled to the icon's size.</summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
        double scale = Math.Min(ActualWidth, ActualHeight) / DefaultSize;
        if (scale <= 0 || Kind == PackIconKind.None)
        {
            return;
        }

        Brush brush = Foreground ?? Brushes.Black;
        drawingContext.PushTransform(new ScaleTransform(scale, scale));
        switch (Kind)
        {
            case PackIconKind.Close:
                var pen = new Pen(brush, 2) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
                drawingContext.DrawLine(pen, new Point(6, 6), new Point(18, 18));
                drawingContext.DrawLine(pen, new Point(18, 6), new Point(6, 18));
                break;
            case PackIconKind.DotsVertical:
                foreach (double y in new[] { 5d, 12d, 19d })
                {
                    drawingContext.DrawEllipse(brush, null, new Point(12, y), 2, 2);
                }

                break;
        }

        drawingContext.Pop();
    }
}
