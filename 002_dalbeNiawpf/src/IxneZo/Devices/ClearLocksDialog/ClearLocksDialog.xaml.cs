using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices.ClearLocksDialog;

internal partial class ClearLocksDialog : UserControl
{
    public ClearLocksDialog()
    {
        // Bindings need a ClearLocksDialogViewModel as DataContext.
        InitializeComponent();
    }

    private void ClearLocksDialog_OnUnloaded(object sender, RoutedEventArgs e)
    {
        // Detaches the view model from the device managers once the dialog goes.
        if (DataContext is ClearLocksDialogViewModel viewModel) viewModel.Dispose();
    }
}
