/*
 * Code-behind for the lock-programming wizard window. It passes itself to its view model as the
 * closeable, so the view model can close it with a result. On close, it aborts any selected
 * route's execution and then disposes the data context.
 */
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Common;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using System;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

/// <summary>
/// Interaction logic for ProgramLocksWizard.xaml
/// </summary>
internal partial class ProgramLocksWizard : ICloseable
{
    public ProgramLocksWizard()
    {
        InitializeComponent();
    }

    public void Close(bool result)
    {
        // DialogResult is set before Close so that a ShowDialog caller receives the result.
        DialogResult = result;
        Close();
    }

    private async void WizardRoot_Closed(object sender, EventArgs e)
    {
        if (DataContext is ProgramLocksWizardViewModel viewModel && viewModel.SelectedRoute != null)
        {
            // The abort is awaited, so disposal below runs only after it completes.
            await viewModel.SelectedRoute.AbortRouteExecution();
        }

        (DataContext as IDisposable)?.Dispose();
    }

    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is ProgramLocksWizardViewModel viewModel)
        {
            viewModel.Closeable = this;
        }
    }

    private void PrepareLocksWizard_OnLoaded(object sender, RoutedEventArgs e)
    {
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceBrush");
    }
}
