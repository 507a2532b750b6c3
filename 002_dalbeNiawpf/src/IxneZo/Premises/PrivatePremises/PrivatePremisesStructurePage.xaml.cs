/*
 * Redirects mouse-wheel input over a ScrollViewer on this page to the locks and roles list boxes
 * inside it. The preview handler searches the ScrollViewer's visual tree for list boxes tagged
 * with those types. It then checks each of them for an autocomplete combo box whose drop-down is
 * open. If none is open, it raises a new MouseWheel event on each list box and marks the original
 * event handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

/// <summary>
/// Interaction logic for PrivatePremisesStructurePage.xaml
/// </summary>
public partial class PrivatePremisesStructurePage : UserControl
{
    public PrivatePremisesStructurePage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Walks the visual tree depth-first and collects each ListBox whose Tag is one of the given
    /// types, descending into matched list boxes too, so nested matches follow their parent; with
    /// no types given, the result is empty.
    /// </summary>
    private static List<ListBox> FindListBoxInScrollViewer(DependencyObject parent,
        params PrivatePremisesListBoxType[] listBoxTypes)
    {
        var listBoxes = new List<ListBox>();
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is ListBox { Tag: PrivatePremisesListBoxType tag } && listBoxTypes.ToList().Contains(tag))
            {
                listBoxes.Add((ListBox)child);
            }
            listBoxes.AddRange(FindListBoxInScrollViewer(child, listBoxTypes));
        }

        return listBoxes;
    }

    /// <summary>
    /// Returns the first open-drop-down combo box met depth-first, or null when none is open.
    /// </summary>
    private static dalbeNia.wpf.IxneZo.Common.Controls.AutoCompleteComboBox.AutoCompleteComboBox? FindOpenAutoCompleteComboBoxInScrollViewer(DependencyObject parent)
    {
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is dalbeNia.wpf.IxneZo.Common.Controls.AutoCompleteComboBox.AutoCompleteComboBox item && item.IsDropDownOpen) return item;
            var nestedListBox = FindOpenAutoCompleteComboBoxInScrollViewer(child);
            if (nestedListBox != null) return nestedListBox;
        }
        return null;
    }

    private void ScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (sender is not ScrollViewer scrollViewer) return;
        var listBoxes = FindListBoxInScrollViewer(scrollViewer, PrivatePremisesListBoxType.LocksListBox,
            PrivatePremisesListBoxType.RolesListBox);
        if (listBoxes.Count == 0) return;
        var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
        {
            RoutedEvent = MouseWheelEvent,
            Source = listBoxes
        };

        // An open drop-down in any found list box makes the handler return untouched, so the wheel
        // event keeps its normal route.
        var hasOpenComboBox = false;
        foreach (var item in listBoxes)
        {
            if (FindOpenAutoCompleteComboBoxInScrollViewer(item) != null)
                hasOpenComboBox = true;
        }

        if (hasOpenComboBox) return;

        foreach (var item in listBoxes)
        {
            item.RaiseEvent(eventArg);
        }

        // Marking the preview handled stops the original MouseWheel from being processed normally,
        // leaving only the forwarded copies.
        e.Handled = true;
    }
}
