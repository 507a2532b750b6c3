// Stand-in for the unserved Nodify package, written from its caller in this repository (009
// ActiveConnector): a straight line from Source to Target.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Nodify;

public class LineConnection : Shape
{
    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register(nameof(Source), typeof(Point), typeof(LineConnection),
            new FrameworkPropertyMetadata(default(Point), FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty TargetProperty =
        DependencyProperty.Register(nameof(Target), typeof(Point), typeof(LineConnection),
            new FrameworkPropertyMetadata(default(Point), FrameworkPropertyMetadataOptions.AffectsRender));

    public Point Source
    {
        get => (Point)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public Point Target
    {
        get => (Point)GetValue(TargetProperty);
        set => SetValue(TargetProperty, value);
    }

    protected override Geometry DefiningGeometry => new LineGeometry(Source, Target);
}
