/*
 * Restores a role combo box to its row's cached role when it loses focus with empty text or no
 * selection.
 */
using JaldaTra.Application.Common;
using System;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

internal partial class PrivatePremisesRoleSelector : UserControl
{
    public PrivatePremisesRoleSelector()
    {
        InitializeComponent();
    }

    [NonSerializedAttribute] private string? _selectedText;

    void RoleComboBox_OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
    {
        var cb = sender as ComboBox;

        if (cb is null)
        {
            return;
        }

        // Having both text and a selection counts as a valid choice, so nothing is reset.
        if (!String.IsNullOrEmpty(cb.Text) && cb.SelectedItem is not null)
        {
            return;
        }

        // The DataContext must be a UserRoleRowViewModel, or this cast throws.
        cb.SelectedItem = ((UserRoleRowViewModel)cb.DataContext).CachedUserRole;

        if (cb.SelectedItem is not null)
        {
            cb.Text = ((IDataEntity)cb.SelectedItem).Name;
        }
    }
}
