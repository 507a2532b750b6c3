/*
 * Starts a copy drag of the list view's selected key source item when the mouse moves with the
 * left button held.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeySourcesControl : UserControl
{
    public KeySourcesControl()
    {
        InitializeComponent();
    }

    private void KeySourceItemsListView_OnMouseMove(object sender, MouseEventArgs e)
    {
        if (sender is not ListView listView)
        {
            return;
        }

        if (e.LeftButton != MouseButtonState.Pressed)
        {
            return;
        }

        if (listView.SelectedItem is not KeySourceItem keySourceItem)
        {
            return;
        }

        // Drop targets read the item back using typeof(KeySourceItem) as the format key.
        var dragData = new DataObject(typeof(KeySourceItem), keySourceItem);
        DragDrop.DoDragDrop(listView, dragData, DragDropEffects.Copy);
    }
}
