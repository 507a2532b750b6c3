/*
 * Code-behind for a WPF data grid of locks that lets the user drag the selected locks from one
 * list into another. Holding the left button while moving the mouse packs the selected locks and
 * their source view model into a drag payload. DragEnter caches that payload, DragOver decides
 * whether a drop is allowed, and Drop moves the locks. Attaching a LockListViewModel as
 * DataContext subscribes the grid to its clear request, which unselects all cells; Dispose
 * unsubscribes from the current DataContext.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;

namespace dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;

[SuppressMessage("SonarQube", "S2953:\"Dispose\" methods should call \"SuppressFinalize\"", Justification = "Too much work")]
internal partial class LockList : IDisposable
{
    /// <summary>
    /// Payload of the drag currently over this grid. DragEnter sets or clears it, DragLeave and Drop clear it, and
    /// DragOver and Drop read it without going back to the data object.
    /// </summary>
    private LockDragDropDataViewModel? _draggedUserRoleLocks;

    public LockList()
    {
        InitializeComponent();
    }

    public void Dispose()
    {
        Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Unsubscribes only from the view model that is the DataContext at dispose time.
            if (DataContext is LockListViewModel viewModel)
            {
                // ReSharper disable once DelegateSubtraction
                viewModel.ViewClearRequested -= LockListViewModelOnViewClearRequested;
            }
        }
    }

    private void LockListViewModelOnViewClearRequested(object? sender, EventArgs e)
    {
        DataGrid.UnselectAllCells();
    }

    private void DataGrid_OnMouseMove(object sender, MouseEventArgs e)
    {
        if (sender is not DataGrid dataGrid ||
            e.LeftButton != MouseButtonState.Pressed ||
            DataContext is not LockListViewModel viewModel)
        {
            return;
        }

        // The drag carries every selected lock in the view model, not just the row under the
        // mouse; with none selected, no drag starts.
        List<SelectableLockViewModel> userRoleLocks = viewModel.Locks.Where(userRoleLock => userRoleLock.IsSelected).ToList();

        if (!userRoleLocks.Any())
        {
            return;
        }

        // The payload is keyed by its own type so DragEnter can fetch it with the same type.
        DataObject dataObject = new DataObject(typeof(LockDragDropDataViewModel), new LockDragDropDataViewModel(viewModel, userRoleLocks));

        // DoDragDrop returns only when the drag ends, whether it was dropped or cancelled.
        DragDrop.DoDragDrop(dataGrid, dataObject, DragDropEffects.Move);
    }

    private void DataGrid_OnDrop(object sender, DragEventArgs e)
    {

        if (DataContext is not LockListViewModel viewModel)
        {
            return;
        }

        // Stays null when the drag carried no LockDragDropDataViewModel, so such a drop does
        // nothing.
        if (_draggedUserRoleLocks == null)
        {
            return;
        }

        foreach (SelectableLockViewModel lockModel in _draggedUserRoleLocks.Items)
        {
            // Each lock is added here and then removed from the source list. For example, dropping
            // two locks dragged from list A leaves A with two fewer and this list with two more.
            viewModel.Locks.Add(lockModel);
            _draggedUserRoleLocks.Source.Locks.Remove(lockModel);
        }

        _draggedUserRoleLocks = null;
    }

    private void DataGrid_OnDragEnter(object? sender, DragEventArgs e)
    {
        // Cleared first so a rejected drag never keeps an earlier payload.
        _draggedUserRoleLocks = null;

        if (e.Data is not DataObject dataObject)
        {
            return;
        }

        if (dataObject.GetData(typeof(LockDragDropDataViewModel)) is not LockDragDropDataViewModel userUserRoleLocks)
        {
            return;
        }

        if (DataContext is not LockListViewModel)
        {
            return;
        }

        _draggedUserRoleLocks = userUserRoleLocks;
    }

    private void DataGrid_OnDragLeave(object sender, DragEventArgs e)
    {
        _draggedUserRoleLocks = null;
    }

    private void DataGrid_OnDragOver(object sender, DragEventArgs e)
    {
        // A drop is refused when no payload is cached or every dragged lock has IsGroupNameVisible
        // set.
        if (_draggedUserRoleLocks == null ||
            !_draggedUserRoleLocks.Items.Any(userRoleLock => !userRoleLock.IsGroupNameVisible))
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            return;
        }

        e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
    }

    private void LockList_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is not LockListViewModel viewModel)
        {
            return;
        }

        // Pairs with the unsubscription in Dispose.
        viewModel.ViewClearRequested += LockListViewModelOnViewClearRequested;
    }
}

/// <summary>
/// Drag payload that pairs the list the drag started from with the locks taken from it, so Drop can
/// remove them from that source.
/// </summary>
internal class LockDragDropDataViewModel
{
    private readonly LockListViewModel _source;
    private readonly List<SelectableLockViewModel> _items;

    internal LockDragDropDataViewModel(LockListViewModel source, List<SelectableLockViewModel> items)
    {
        _source = source;
        _items = items;
    }

    internal LockListViewModel Source
    {
        get
        {
            return _source;
        }
    }

    internal List<SelectableLockViewModel> Items
    {
        get
        {
            return _items;
        }
    }
}
