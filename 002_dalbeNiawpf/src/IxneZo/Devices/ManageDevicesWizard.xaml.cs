/*
 * Hosts the device-management wizard and ties its lifetime to the view model: the window registers
 * itself as the model's closer, and when the wizard closes it aborts any selected route, then
 * disposes the data context.
 */
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using System;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Devices;

/// <summary>
/// Interaction logic for ManageDevicesWizard.xaml
/// </summary>
public partial class ManageDevicesWizard : Window, ICloseable
{
    public ManageDevicesWizard()
    {
        InitializeComponent();
    }

    public void Close(bool result)
    {
        DialogResult = result;

        Close();
    }

    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
    }

    private async void WizardRoot_Closed(object? sender, EventArgs e)
    {
        //If user cancel ongoing route execution, abort it
        if (WizardRoot.DataContext is IxneZoWizardViewModelBase viewModel && viewModel.SelectedRoute is not null)
        {
            // Awaited first so the abort finishes before the using declaration below disposes the
            // data context at method end.
            await viewModel.SelectedRoute.AbortRouteExecution();
        }

        using IDisposable ?temporaryHolderOfPerformances = WizardRoot.DataContext as IDisposable;
    }

    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is IxneZoWizardViewModelBase newViewModel)
        {
            newViewModel.Closeable = this;
        }
    }
}
