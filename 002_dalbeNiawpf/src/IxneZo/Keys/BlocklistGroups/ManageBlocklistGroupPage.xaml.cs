/*
 * Moves selected locks between lock lists by drag and drop. MouseMove starts a drag whose payload
 * holds the source list and its selected locks. DragEnter stores that payload in a field when this
 * page's DataContext is a lock list, and DragOver and Drop use the field. Drop adds each dragged
 * lock to this list and removes it from the source.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public partial class ManageBlocklistGroupPage
{
    /// <summary>
    /// Holds the payload of the drag now over this grid. DragEnter sets or clears it, DragLeave and Drop clear it.
    /// DragOver and Drop read it instead of e.Data.
    /// </summary>
    private LockDragDropDataViewModel? _draggedUserRoleLocks;

    public ManageBlocklistGroupPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// A drag starts only while the left button is held and at least one lock is selected;
    /// DoDragDrop does not return until the drag ends.
    /// </summary>
    private void DataGrid_OnMouseMove(object sender, MouseEventArgs e)
    {
        if (sender is not DataGrid dataGrid)
        {
            return;
        }

        if (e.LeftButton != MouseButtonState.Pressed || DataContext is not LockListViewModel userRoleLocks)
        {
            return;
        }

        var selected = userRoleLocks.Locks
            .Where(userRoleLock => userRoleLock.IsSelected)
            .ToList();

        if (!selected.Any())
        {
            return;
        }

        // The payload keeps the source list so that Drop can remove the moved locks from it.
        var dataObject = new DataObject(typeof(LockDragDropDataViewModel),
            new LockDragDropDataViewModel(userRoleLocks, selected));

        DragDrop.DoDragDrop(dataGrid, dataObject, DragDropEffects.Move);
    }

    private void DataGrid_OnDrop(object sender, DragEventArgs e)
    {
        if (DataContext is not LockListViewModel userRoleLocks)
        {
            return;
        }

        if (_draggedUserRoleLocks == null)
        {
            return;
        }

        foreach (var userRoleLock in _draggedUserRoleLocks.Items)
        {
            userRoleLocks.Locks.Add(userRoleLock);
            _draggedUserRoleLocks.Source.Locks.Remove(userRoleLock);
        }

        // Clearing the field means a later Drop with no new DragEnter does nothing.
        _draggedUserRoleLocks = null;
    }


    private void DataGrid_OnDragEnter(object sender, DragEventArgs e)
    {
        // Cleared first, so a rejected payload cannot leave an earlier drag's payload in place.
        _draggedUserRoleLocks = null;

        if (e.Data is not DataObject dataObject)
        {
            return;
        }

        // Data not stored under the LockDragDropDataViewModel type leaves the field null, so
        // DragOver refuses it.
        if (dataObject.GetData(typeof(LockDragDropDataViewModel)) is not LockDragDropDataViewModel dragUserRoleLocks)
        {
            return;
        }

        if (DataContext is not LockListViewModel)
        {
            return;
        }

        _draggedUserRoleLocks = dragUserRoleLocks;
    }

    private void DataGrid_OnDragLeave(object sender, DragEventArgs e)
    {
        _draggedUserRoleLocks = null;
    }

    private void DataGrid_OnDragOver(object sender, DragEventArgs e)
    {
        if (_draggedUserRoleLocks == null)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            return;
        }

        // The drop is refused only when every dragged lock has IsGroupNameVisible set; for
        // example, three locks with one of them not visible are still accepted.
        if (!_draggedUserRoleLocks.Items.Any(userRoleLock => !userRoleLock.IsGroupNameVisible))
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            return;
        }

        e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
    }
}
