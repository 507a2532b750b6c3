/*
 * Code-behind for a wizard window. When the wizard root's data context becomes an IxneZo wizard
 * view model, the window hands itself to that model as its closeable, so the model can close it
 * with a dialog result. When the wizard closes, any selected route's execution is aborted.
 */
using System;
using dalbeNia.wpf.Common;
using System.Windows;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

public partial class ManagePrivatePremisesWizard : ICloseable
{
    public ManagePrivatePremisesWizard()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Sets the result that ShowDialog returns before the window closes.
    /// </summary>
    public void Close(bool result)
    {
        DialogResult = result;
        Close();
    }

    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
        
    }

    /// <summary>
    /// Async void event handler, so the window does not wait for the abort to finish.
    /// </summary>
    private async void WizardRoot_Closed(object sender, EventArgs e)
    {
        if (WizardRoot.DataContext is not IxneZoWizardViewModelBase viewModel)
            return;
        
        if (viewModel.SelectedRoute is not null)
        {
            await viewModel.SelectedRoute.AbortRouteExecution();
        }
    }

    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Other data context types are ignored and get no closeable.
        if (e.NewValue is not IxneZoWizardViewModelBase viewModel)
            return;
        
        viewModel.Closeable = this;
    }

    private void ManagePrivatePremisesWizard_OnLoaded(object sender, RoutedEventArgs e)
    {
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceBrush");
    }
}
