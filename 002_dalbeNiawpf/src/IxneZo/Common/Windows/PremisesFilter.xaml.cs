/*
 * A dialog that works through a PremisesFilterViewModel set as its DataContext. On load, it
 * refreshes the view model using the view model's currently selected premise ids. The buttons
 * close the dialog, and cancel first runs the view model's cancel command.
 */
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Common.Windows;

public partial class PremisesFilter : Window
{
    public PremisesFilter()
    {
        InitializeComponent();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = DataContext as PremisesFilterViewModel;

        if (viewModel is not null)
        {
            viewModel.CancelCommand.Execute(null);
        }

        // Setting DialogResult closes a window opened with ShowDialog, and that call returns
        // false.
        DialogResult = false;
    }

    private void ConfirmButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }

    private async void Window_Loaded(object sender, RoutedEventArgs e)
    {
        var viewModel = DataContext as PremisesFilterViewModel;
        // If the DataContext is missing or of another type, loading skips the refresh.
        if (viewModel is null)
        {
            return;
        }

        await viewModel.Refresh(viewModel.CurrentlySelectedPremiseIds);
    }
}
