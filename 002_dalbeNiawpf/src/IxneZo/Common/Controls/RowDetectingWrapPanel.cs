/*
 * A wrap panel that, after each arrange, records whether its first two children share a row and
 * whether its last two children do, and writes both results to properties that bind two-way by
 * default. During measure it also takes its orientation from its first child when that child is a
 * WrapPanelThatChangesToVerticalOnOverflow. With fewer than two children both flags are true.
 */
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common.FrameworkElementHelpers;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

/// <summary>
/// A <see cref="WrapPanel"/> that exposes information about whether the
/// first two children are arranged in the same row and whether the last
/// two children are arranged in the same row as well, allowing for row
/// detection in a fully dynamic way.
/// </summary>
public class RowDetectingWrapPanel : WrapPanel
{
    /// <summary>
    /// Both flags start as true and bind two-way by default, so the values set during arrange flow
    /// back to the bound source.
    /// </summary>
    public static readonly DependencyProperty FirstTwoChildrenInSameRowProperty =
        DependencyProperty.Register(
            "FirstTwoChildrenInSameRow",
            typeof(bool),
            typeof(RowDetectingWrapPanel),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty LastElementInSameRowProperty =
        DependencyProperty.Register(
            "LastElementInSameRow",
            typeof(bool),
            typeof(RowDetectingWrapPanel),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public bool FirstTwoChildrenInSameRow
    {
        get => (bool)GetValue(FirstTwoChildrenInSameRowProperty);
        set => SetValue(FirstTwoChildrenInSameRowProperty, value);
    }

    public bool LastElementInSameRow
    {
        get => (bool)GetValue(LastElementInSameRowProperty);
        set => SetValue(LastElementInSameRowProperty, value);
    }

    protected override Size MeasureOverride(Size constraint)
    {
        Size result = base.MeasureOverride(constraint);
        // The orientation is copied after the base measure, so the size returned here was measured
        // with the previous orientation.
        if (InternalChildren.Count > 0 && InternalChildren[0] is WrapPanelThatChangesToVerticalOnOverflow wrapPanelThatChangesToVerticalOnOverflow)
        {
            Orientation = wrapPanelThatChangesToVerticalOnOverflow.Orientation;
        }

        return result;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // Children are compared only after the base arrange has placed them.
        Size result = base.ArrangeOverride(finalSize);

        // Zero or one child gives no pair to compare, so both flags are set to true.
        if (InternalChildren.Count < 2)
        {
            FirstTwoChildrenInSameRow = true;
            LastElementInSameRow = true;
            return result;
        }

        FirstTwoChildrenInSameRow = PanelHelpers.CheckIfElementsAreInTheSameRow(InternalChildren[0], InternalChildren[1], this);
        // With exactly two children, both checks compare the same pair and give the same result.
        LastElementInSameRow = PanelHelpers.CheckIfElementsAreInTheSameRow(InternalChildren[^2], InternalChildren[^1], this);

        return result;
    }
}
