/*
 * Immutable message that pairs an item's Guid with a selection state, both set once in the
 * constructor.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

using System;

internal class SummarySelectionChangedMessage
{
    private readonly Guid _id;
    private readonly bool _isSelected;

    public SummarySelectionChangedMessage(
        Guid id,
        bool isSelected)
    {
        _id = id;
        _isSelected = isSelected;
    }

    public Guid Id => _id;
    public bool IsSelected => _isSelected;
}
