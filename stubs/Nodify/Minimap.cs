// Stand-in for the unserved Nodify package, written from its callers in this repository (009
// NodeEditorControl, NodeViewerControl): shows where the editor's viewport lies, and turns the mouse
// wheel over it into a Zoom request around the graph point under the mouse.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Nodify.Events;

namespace Nodify;

public class Minimap : ItemsControl
{
    private const double WheelZoomStep = 1.1;

    public static readonly DependencyProperty ViewportLocationProperty =
        DependencyProperty.Register(nameof(ViewportLocation), typeof(Point), typeof(Minimap),
            new FrameworkPropertyMetadata(default(Point), FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty ViewportSizeProperty =
        DependencyProperty.Register(nameof(ViewportSize), typeof(Size), typeof(Minimap),
            new FrameworkPropertyMetadata(Size.Empty, FrameworkPropertyMetadataOptions.AffectsRender));

    private static readonly Brush DefaultBackground = new SolidColorBrush(Color.FromArgb(0x40, 0x80, 0x80, 0x80));
    private static readonly Pen ViewportPen = new(Brushes.DimGray, 1);

    static Minimap()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(Minimap), new FrameworkPropertyMetadata(typeof(Minimap)));
    }

    public event EventHandler<ZoomEventArgs>? Zoom;

    public Point ViewportLocation
    {
        get => (Point)GetValue(ViewportLocationProperty);
        set => SetValue(ViewportLocationProperty, value);
    }

    public Size ViewportSize
    {
        get => (Size)GetValue(ViewportSizeProperty);
        set => SetValue(ViewportSizeProperty, value);
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        drawingContext.DrawRectangle(Background ?? DefaultBackground, null, new Rect(RenderSize));
        if (ViewportSize.IsEmpty || GetScale() is not { } scale)
        {
            return;
        }

        Rect extent = GetExtent();
        drawingContext.DrawRectangle(null, ViewportPen, new Rect(
            (ViewportLocation.X - extent.X) * scale,
            (ViewportLocation.Y - extent.Y) * scale,
            ViewportSize.Width * scale,
            ViewportSize.Height * scale));
    }

    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
        base.OnMouseWheel(e);
        if (GetScale() is not { } scale)
        {
            return;
        }

        Rect extent = GetExtent();
        Point mouse = e.GetPosition(this);
        var location = new Point(mouse.X / scale + extent.X, mouse.Y / scale + extent.Y);
        Zoom?.Invoke(this, new ZoomEventArgs(e.Delta > 0 ? WheelZoomStep : 1 / WheelZoomStep, location));
        e.Handled = true;
    }

    /// <summary>The graph area shown: the origin and the viewport.</summary>
    private Rect GetExtent()
    {
        var extent = new Rect(new Point(0, 0), new Size(0, 0));
        if (!ViewportSize.IsEmpty)
        {
            extent.Union(new Rect(ViewportLocation, ViewportSize));
        }

        return extent;
    }

    private double? GetScale()
    {
        Rect extent = GetExtent();
        if (extent.Width <= 0 || extent.Height <= 0 || ActualWidth <= 0 || ActualHeight <= 0)
        {
            return null;
        }

        return Math.Min(ActualWidth / extent.Width, ActualHeight / extent.Height);
    }
}
