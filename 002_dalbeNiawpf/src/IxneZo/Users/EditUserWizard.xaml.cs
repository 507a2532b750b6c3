/*
 * Window code-behind that lets its view model close it with a result; on close, it aborts any
 * selected route and then disposes the view model.
 */
using System;
using System.Windows;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserWizard : ICloseable
{
    public EditUserWizard()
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
        if (DataContext is EditUserWizardViewModel { SelectedRoute: not null } viewModel)
            await viewModel.SelectedRoute.AbortRouteExecution();

        // This runs only after the abort is awaited, so the route stops before its view model is
        // disposed.
        if (DataContext is IDisposable disposable)
            disposable.Dispose();
    }

    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is EditUserWizardViewModel viewModel)
            viewModel.Closeable = this;
    }
}
