// Stand-in for the unserved SharpVectors (Converters.Wpf) package, written from its callers in this
// repository: a Viewbox that keeps its SVG source (Source or StreamSource) and shows a blank
// placeholder of the size that the SVG declares; the SVG itself is not drawn.
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SharpVectors.Converters;

public class SvgViewbox : Viewbox
{
    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register(nameof(Source), typeof(Uri), typeof(SvgViewbox),
            new PropertyMetadata(null, OnSourceChanged));

    private Stream? _streamSource;

    public Uri? Source
    {
        get => (Uri?)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    /// <summary>
    /// The stream is read when it is set, so its owner may dispose of it afterwards.
    /// </summary>
    public Stream? StreamSource
    {
        get => _streamSource;
        set
        {
            _streamSource = value;
            ShowPlaceholder(SvgSize.Read(value));
        }
    }

    private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var viewbox = (SvgViewbox)d;
        viewbox.ShowPlaceholder(SvgSize.Read(e.NewValue as Uri));
    }

    private void ShowPlaceholder(Size? size)
    {
        Child = size is { } s
            ? new Rectangle { Width = s.Width, Height = s.Height, Fill = Brushes.Transparent }
            : null;
    }
}
