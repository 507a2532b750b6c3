using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Keys.ClearKeyDialog;

internal partial class ClearKeyDialog : UserControl
{
    public ClearKeyDialog()
    {
        // Bindings need a ClearKeyDialogViewModel as DataContext.
        InitializeComponent();
    }

    private void ClearKeyDialog_OnUnloaded(object sender, RoutedEventArgs e)
    {
        // Detaches the view model from the device managers once the dialog goes.
        if (DataContext is ClearKeyDialogViewModel viewModel) viewModel.Dispose();
    }
}
