/*
 * Code-behind for the programming keys wizard window, linked to its view model through ICloseable.
 * When WizardRoot's data context becomes an IxneZoWizardViewModelBase, the window hands itself
 * over as Closeable so the view model can close it with a dialog result. On close, the data
 * context is disposed and any selected route's execution is aborted.
 */
using System;
using System.Windows;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

public partial class ManageProgrammingKeysWizard : ICloseable
{
    public ManageProgrammingKeysWizard()
    {
        InitializeComponent();
    }

    public void Close(bool result)
    {
        DialogResult = result;
        Close();
    }

    private async void WizardRoot_Closed(object sender, EventArgs e)
    {
        // Disposal runs before the await, so it still happens if aborting the route throws.
        if (WizardRoot.DataContext is IDisposable disposable)
        {
            disposable.Dispose();
        }

        if (WizardRoot.DataContext is IxneZoWizardViewModelBase viewModelBase &&
            viewModelBase.SelectedRoute is { } selectedRoute)
        {
            await selectedRoute.AbortRouteExecution();
        }
    }

    private void WizardRoot_DataContextChanged(object? sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is IxneZoWizardViewModelBase viewModel)
        {
            viewModel.Closeable = this;
        }
    }

    private void ManageProgrammingKeysWizard_OnLoaded(object sender, RoutedEventArgs e)
    {
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceBrush");
    }
}
