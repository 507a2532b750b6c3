using System;
using System.Windows;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

/// <summary>
///     Interaction logic for ManageBlocklistGroupsWizard.xaml
/// </summary>
internal partial class ManageBlocklistGroupsWizard : Window, ICloseable
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="ManageBlocklistGroupsWizard"/> class.
    /// </summary>
    public ManageBlocklistGroupsWizard()
    {
        // Culture is refreshed before InitializeComponent so localized text resolved while the
        // XAML loads uses the current culture.
        var localizationService = ServiceLocator.GetService<ILocalizationService>();
        localizationService.RefreshCulture();

        InitializeComponent();
    }

    /// <summary>
    ///     Closes the Window with the specified result.
    /// </summary>
    /// <param name="result">The dialog result.</param>
    public void Close(bool result)
    {
        // Valid only when the window was opened with ShowDialog; otherwise WPF throws
        // InvalidOperationException.
        DialogResult = result;
        Close();
    }

    /// <summary>
    ///     Handles the Unloaded event of the Window control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    ///     Handles the Closed event of the WizardRoot control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private async void WizardRoot_Closed(object? sender, EventArgs e)
    {
        // Get the view model and abort any running routes
        if (DataContext is IxneZoWizardViewModelBase viewModel && viewModel.SelectedRoute is not null)
        {
            // Runs after the window has closed; since the handler is async void, an exception from
            // the abort reaches the dispatcher.
            await viewModel.SelectedRoute.AbortRouteExecution();
        }
    }

    /// <summary>
    ///     Handles the DataContextChanged event of the WizardRoot control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is IxneZoWizardViewModelBase viewModel)
        {
            // Lets the view model close this window with a result through ICloseable; other
            // DataContext values leave the previous Closeable set.
            viewModel.Closeable = this;
        }
    }
}
