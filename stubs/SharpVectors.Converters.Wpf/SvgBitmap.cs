// Stand-in for the unserved SharpVectors (Converters.Wpf) package, written from its callers in this
// repository: an Image that keeps its SVG source (UriSource) and shows a blank placeholder of the
// size that the SVG declares; the SVG itself is not drawn.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SharpVectors.Converters;

public class SvgBitmap : Image
{
    public static readonly DependencyProperty UriSourceProperty =
        DependencyProperty.Register(nameof(UriSource), typeof(Uri), typeof(SvgBitmap),
            new PropertyMetadata(null, OnUriSourceChanged));

    public Uri? UriSource
    {
        get => (Uri?)GetValue(UriSourceProperty);
        set => SetValue(UriSourceProperty, value);
    }

    private static void OnUriSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var bitmap = (SvgBitmap)d;
        Size? size = SvgSize.Read(e.NewValue as Uri);
        bitmap.Source = size is { } s
            ? new DrawingImage(new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(s))))
            : null;
    }
}
