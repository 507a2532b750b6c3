/*
 * Code-behind for a lock-picking control: when its combo box loses focus with empty text or no
 * selection, it restores the row's cached lock.
 */
using System.Windows;
using System.Windows.Controls;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

internal partial class PrivatePremisesLockSelector : UserControl {
    public PrivatePremisesLockSelector() {
        InitializeComponent();
    }

    private void LocksComboBox_OnLostFocus(object sender, RoutedEventArgs e) {
        var comboBox = sender as ComboBox;
        if (comboBox == null) {
            return;
        }

        // Only empty text or a missing selection falls through to the reset.
        if (!string.IsNullOrEmpty(comboBox.Text) && comboBox.SelectedItem != null) {
            return;
        }

        // The cast throws if the DataContext is not a LockRowViewModel.
        comboBox.SelectedItem =
            ((LockRowViewModel)((FrameworkElement)comboBox).DataContext).CachedLock;

        if (comboBox.SelectedItem == null) {
            return;
        }

        // Rewrites the text so the box shows the restored lock's name.
        comboBox.Text = ((IDataEntity)comboBox.SelectedItem).Name;
    }
}
