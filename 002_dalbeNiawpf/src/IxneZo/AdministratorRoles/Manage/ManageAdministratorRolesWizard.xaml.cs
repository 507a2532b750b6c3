/*
 * Hosts the administrator-roles wizard in a window. When the data context becomes an
 * IxneZoWizardViewModelBase, the window registers itself as that model's Closeable, so the model
 * can call Close(bool) to set DialogResult and close. When the wizard root closes, it awaits the
 * abort of any selected route. On load, it colors the title bar with the SurfaceBrush resource.
 */
using System;
using System.Windows;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;

public partial class ManageAdministratorRolesWizard : Window, ICloseable
{
    public ManageAdministratorRolesWizard()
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

    /// <summary>
    /// A missing view model or a null route leaves nothing to abort.
    /// </summary>
    private async void WizardRoot_Closed(object sender, EventArgs e)
    {
        if (DataContext is IxneZoWizardViewModelBase vm)
            if (vm.SelectedRoute is not null)
                await vm.SelectedRoute.AbortRouteExecution();
    }

    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is IxneZoWizardViewModelBase vm) vm.Closeable = this;
    }
    
    private void ManageAdministratorRolesWizard_OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
        // Color the title bar
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceBrush");
    }
}
