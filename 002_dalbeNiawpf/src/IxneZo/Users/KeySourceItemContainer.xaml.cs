/*
 * Handles dragging key source items onto one key's list of selected items. DragEnter reads the
 * dragged KeySourceItem from the data object and remembers it in a field, unless the key already
 * holds it or it is a shared role. DragOver allows Copy or Move only while that field is set and
 * the key type is Unknown or PhoneKey. Drop adds the remembered item to the view model and sends a
 * message with its role id and the key id. DragLeave clears the field.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Shared.Keys;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeySourceItemContainer : UserControl
{
    /// <summary>
    /// Null means no drop is pending; only DragEnter sets it, for an acceptable item.
    /// </summary>
    private KeySourceItem? _draggedPhoneKeyItem;

    public KeySourceItemContainer()
    {
        InitializeComponent();
    }

    private void KeySelectionsItemsControl_OnDrop(object sender, DragEventArgs e)
    {
        if (_draggedPhoneKeyItem is null)
        {
            return;
        }

        if (base.DataContext is not KeySourceItemContainerViewModel viewModel)
        {
            return;
        }

        if (_draggedPhoneKeyItem.Type == KeySourceItemType.SharedRole)
        {
            // Invalid drop - visual feedback is given in DragOver, Drop does nothing as DragOver will not allow it
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            return;
        }

        // Duplicates were already turned away in DragEnter, whose Contains check compares items by
        // RoleId.
        viewModel.SelectedKeyItems.Add(_draggedPhoneKeyItem);
        WeakReferenceMessenger.Default.Send(
            new SelectedPhoneKeySourceItemsChangedMessage(_draggedPhoneKeyItem.RoleId, viewModel.KeyId, false));
        // Clearing the field means a later drop needs a fresh DragEnter, so the same item is not
        // added twice.
        _draggedPhoneKeyItem = null;
    }

    private void KeySelectionItemsControl_OnDragEnter(object sender, DragEventArgs e)
    {
        if (e.Data is not DataObject dataObject)
        {
            return;
        }

        var draggedItem = dataObject.GetData(typeof(KeySourceItem)) as KeySourceItem;

        if (draggedItem is null)
        {
            return;
        }

        if (base.DataContext is not KeySourceItemContainerViewModel viewModel)
        {
            return;
        }

        // Contains uses KeySourceItem.Equals, so a different instance with the same RoleId counts
        // as already selected.
        if (viewModel.SelectedKeyItems.Contains(draggedItem))
        {
            // Invalid drop - visual feedback is given in DragOver, since this method is called only once
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            return;
        }

        if (draggedItem.Type == KeySourceItemType.SharedRole)
        {
            // Invalid drop - visual feedback is given in DragOver, since this method is called only once
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            return;
        }

        _draggedPhoneKeyItem = draggedItem;
    }

    private void KeySelectionItemsControl_OnDragLeave(object sender, DragEventArgs e)
    {
        _draggedPhoneKeyItem = null;
    }

    private void KeySelectionItemsControl_OnDragOver(object sender, DragEventArgs e)
    {
        if (base.DataContext is not KeySourceItemContainerViewModel viewModel)
        {
            return;
        }

        // Only Unknown and PhoneKey keys accept drops; every other key type falls through to None.
        switch (viewModel.KeyType)
        {
            case KeyType.Unknown:
            case KeyType.PhoneKey:
                if (_draggedPhoneKeyItem is not null &&
                    _draggedPhoneKeyItem.Type != KeySourceItemType.SharedRole)
                {
                    e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
                    return;
                }

                break;
            default:
                break;
        }

        e.Effects = DragDropEffects.None;
        e.Handled = true;
    }
}
