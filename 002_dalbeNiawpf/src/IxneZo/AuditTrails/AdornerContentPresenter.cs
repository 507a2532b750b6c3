/*
 * Shows any content over another element in the WPF adorner layer by wrapping a single
 * ContentPresenter as the adorner's only visual child and forwarding Content to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

public class AdornerContentPresenter : Adorner
{
    private readonly VisualCollection _visuals;

    private readonly ContentPresenter _contentPresenter;

    public object? Content
    {
        get => _contentPresenter.Content;
        set => _contentPresenter.Content = value;
    }

    protected override Visual GetVisualChild(int index) => _visuals[index];

    protected override int VisualChildrenCount => _visuals.Count;

    public AdornerContentPresenter(UIElement adornedElement) : base(adornedElement)
    {
        var renderSize = adornedElement.RenderSize;
        // Passing this makes the collection parent the presenter to the adorner, which WPF then
        // reaches through GetVisualChild and VisualChildrenCount.
        _visuals = new VisualCollection(this);
        _contentPresenter = new ContentPresenter
        {
            RenderSize = renderSize
        };
        _visuals.Add(_contentPresenter);
    }

    public AdornerContentPresenter(UIElement adornedElement, Visual content)
        : this(adornedElement)
    {
        Content = content;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // The presenter fills the whole final size, starting at the top-left corner.
        _contentPresenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
        return _contentPresenter.RenderSize;
    }
}
