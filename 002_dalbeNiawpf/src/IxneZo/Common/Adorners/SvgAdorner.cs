/*
 * Shows one supplied element as the only visual child of an adorner. The child is measured against
 * the adorner's constraint and placed at the top-left corner at its own desired size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common.Adorners;
internal class SvgAdorner : Adorner
{
    private readonly FrameworkElement _child;

    public SvgAdorner(UIElement adornedElement, FrameworkElement svgContent)
        : base(adornedElement)
    {
        _child = svgContent;
        // Registering the child puts it in the visual tree so it is rendered; GetVisualChild
        // returns it for any index.
        AddVisualChild(_child);
    }

    protected override int VisualChildrenCount => 1;

    protected override Visual GetVisualChild(int index)
    {
        return _child;
    }

    protected override Size MeasureOverride(Size constraint)
    {
        _child.Measure(constraint);
        return _child.DesiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        _child.Arrange(new Rect(new Point(0, 0), _child.DesiredSize));
        return finalSize;
    }

}
