using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// DataTemplate selector for KeySourcesList items based on item type.
/// </summary>
internal class KeySourcesListTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// The <see cref="DataTemplate">template</see> to use for the key sources
    /// list header.
    /// </summary>
    public DataTemplate HeaderTemplate { get; set; }

    /// <summary>
    /// The <see cref="DataTemplate">template</see> to use for the key sources
    /// list separator.
    /// </summary>
    public DataTemplate SeparatorTemplate { get; set; }

    /// <summary>
    /// The <see cref="DataTemplate">template</see> to use for key source list
    /// items.
    /// </summary>
    public DataTemplate SourceItemTemplate { get; set; }

    /// <inheritdoc />
    public override DataTemplate SelectTemplate(object? item,
        DependencyObject container)
    {
        // Return null if the item is not a key source item.
        if (item is not KeySourceItem source)
            return null;

        // Private premises, user roles and shared roles all share one item template, while
        // separators and headers get their own. Any other KeySourceItemType value throws
        // ArgumentOutOfRangeException, so a new enum member needs a case here or the list fails to
        // render.
        return source.Type switch
        {
            KeySourceItemType.PrivatePremise or KeySourceItemType.UserRole or
                KeySourceItemType.SharedRole => SourceItemTemplate,

            KeySourceItemType.Separator => SeparatorTemplate,

            KeySourceItemType.Header => HeaderTemplate,

            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
