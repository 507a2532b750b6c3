/*
 * Lays out children in a horizontal wrap row when they fit across the available width, otherwise
 * measures again as a vertical wrap.
 */
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Common.FrameworkElementHelpers;

using System.Windows.Controls;

public class WrapPanelThatChangesToVerticalOnOverflow : WrapPanel
{
    protected override Size MeasureOverride(Size constraint)
    {
        Orientation = Orientation.Horizontal;
        Size sizeInHorizontalDirection = base.MeasureOverride(constraint);

        if (!PanelHelpers.AllElementsFitInSingleRow(InternalChildren, constraint.Width))
        {
            Orientation = Orientation.Vertical;
            // Measuring is repeated because the first pass used horizontal orientation.
            return base.MeasureOverride(constraint);
        }

        return sizeInHorizontalDirection;
    }
}
