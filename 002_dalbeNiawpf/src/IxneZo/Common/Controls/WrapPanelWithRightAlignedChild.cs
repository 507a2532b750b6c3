/*
 * Extends WrapPanel so a child flagged with the IsRightAligned attached property is pushed to the
 * panel's right edge after normal wrapping. ArrangeOverride runs the base layout first, then asks
 * PanelHelpers whether the final child shares a row with the last visible child before it, and
 * only then re-arranges the flagged child.
 */
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common.FrameworkElementHelpers;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

public class WrapPanelWithRightAlignedChild : WrapPanel
{
    public static readonly DependencyProperty IsRightAlignedProperty =
       DependencyProperty.RegisterAttached(nameof(IsRightAlignedProperty).Replace("Property", ""),
       typeof(bool), typeof(WrapPanelWithRightAlignedChild), new FrameworkPropertyMetadata(false));
    
    public static void SetIsRightAligned(UIElement element, bool value)
    {
        element.SetValue(IsRightAlignedProperty, value);
    }
    public static bool GetIsRightAligned(UIElement element)
    {
        return (bool)element.GetValue(IsRightAlignedProperty);
    }
    
    protected override Size ArrangeOverride(Size finalSize)
    {
        var w = finalSize.Width;
        base.ArrangeOverride(finalSize);
        
        UIElement? rightAligned = null;
        // If several children are flagged, the last one wins.
        foreach (UIElement rowElement in InternalChildren)
        {
            if (GetIsRightAligned(rowElement))
            {
                rightAligned = rowElement;
            }
        }

        if (InternalChildren.Count == 0)
        {
            return finalSize;
        }

        UIElement? firstRowElement = InternalChildren[0];
        // Stops before the final child, so this ends as the last visible earlier child, or child 0
        // if none is visible.
        for (int i = 0; i < InternalChildren.Count - 1; i++)
        {
            var rowElement = InternalChildren[i];
            if (rowElement != null && rowElement.Visibility == Visibility.Visible)
            {
                firstRowElement = rowElement;
            }
        }

        if (!PanelHelpers.CheckIfElementsAreInTheSameRow(firstRowElement, InternalChildren[^1], this))
        {
            return finalSize;
        }

        if (rightAligned == null)
        {
            return finalSize;
        }

        // Width 300 and desired width 80 give x 220; Y keeps the offset from the base arrange.
        rightAligned.Arrange(new Rect(w - rightAligned.DesiredSize.Width,
            rightAligned.TransformToAncestor(this).Transform(new Point(0d, 0d)).Y,
            rightAligned.DesiredSize.Width, rightAligned.DesiredSize.Height));

        return finalSize;
    }
}
