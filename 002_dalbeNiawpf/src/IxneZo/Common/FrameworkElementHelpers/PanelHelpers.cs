/*
 * Provides static layout checks that read measured sizes and arranged positions. One method tests
 * whether two elements sit in the same visual row under a shared ancestor. The other tests whether
 * a panel's children fit side by side in a given width.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.FrameworkElementHelpers;

public static class PanelHelpers
{
    public static bool CheckIfElementsAreInTheSameRow(UIElement first, UIElement second, UIElement ancestor)
    {
        // TransformToAncestor throws if the ancestor does not contain the element, so the method
        // returns false first in that case.
        if (!ancestor.IsAncestorOf(second) || !ancestor.IsAncestorOf(first))
        {
            return false;
        }

        var topOfSecond = second.TransformToAncestor(ancestor).Transform(new Point(0, 0)).Y;
        var topOfFirst = first.TransformToAncestor(ancestor).Transform(new Point(0, 0)).Y;

        var relativeTop = topOfSecond - topOfFirst;

        // For example, if the first element has top 10 and height 30, a second element with top 35
        // gives 25, which counts as the same row. A top of 40 gives 30, which does not. A second
        // element above the first gives a negative difference and also counts.
        return relativeTop < first.DesiredSize.Height;
    }
    
    public static bool AllElementsFitInSingleRow(UIElementCollection children, double availableWidth)
    {
        // The sum uses DesiredSize, so it is only meaningful after Measure. An empty collection
        // sums to 0 and fits any non-negative width.
        var totalWidth = children
            .Cast<UIElement>()
            .Sum(child => child.DesiredSize.Width);

        return totalWidth <= availableWidth;
    }
}
