using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common;

/// <summary>
/// Looks up elements in the visual tree: a named child of a given type, and the cell of a data
/// grid row at a column index. Written for its callers (combo-box arrows, grid focus).
/// </summary>
internal static class UiFinder
{
    /// <summary>
    /// Depth-first search below parent for the first T whose Name is childName; null when none is
    /// found or the template is not applied yet.
    /// </summary>
    public static T? FindChild<T>(this DependencyObject parent, string childName) where T : FrameworkElement
    {
        int count = VisualTreeHelper.GetChildrenCount(parent);
        for (int i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is T element && element.Name == childName)
            {
                return element;
            }

            var found = FindChild<T>(child, childName);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// The cell of row at column, or null when the row has no generated cells yet.
    /// </summary>
    public static DataGridCell? GetCellAtColumn(DataGridRow row, int column)
    {
        var presenter = FindVisualChild<DataGridCellsPresenter>(row);
        return presenter?.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
    }

    public static T? FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
    {
        int count = VisualTreeHelper.GetChildrenCount(parent);
        for (int i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is T match)
            {
                return match;
            }

            var found = FindVisualChild<T>(child);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
}
