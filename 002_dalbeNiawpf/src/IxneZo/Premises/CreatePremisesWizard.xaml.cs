/*
 * Hosts the premises wizard window. When a wizard view model becomes the DataContext, it gets this
 * window as its closer. Closing the window aborts the selected route's execution, if there is one.
 */
using System;
using System.Windows;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Premises;

/// <summary>
/// Wizard window for setting up premises.
/// </summary>
public partial class CreatePremisesWizard : ICloseable
{
    public CreatePremisesWizard()
    {
        InitializeComponent();
    }

    public void Close(bool result)
    {
        // DialogResult is set before closing so that the caller of ShowDialog receives it once the
        // window closes.
        DialogResult = result;
        Close();
    }

    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
    }

    private async void WizardRoot_Closed(object sender, EventArgs e)
    {
        if (DataContext is not IxneZoWizardViewModelBase wizard) return;
        if (wizard.SelectedRoute == null) return;

        await wizard.SelectedRoute.AbortRouteExecution();
    }

    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Any other DataContext type is ignored and gets no closer.
        var context = e.NewValue as IxneZoWizardViewModelBase;

        if (context is not null)
            context.Closeable = this;
    }

    private void CreatePremisesWizard_OnLoaded(object sender, RoutedEventArgs e)
    {
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceBrush");
    }
}
