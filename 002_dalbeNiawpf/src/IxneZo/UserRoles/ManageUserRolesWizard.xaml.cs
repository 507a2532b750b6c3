using System;
using System.Windows;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.UserRoles;

/// <summary>
/// Wizard window that JaldaTraView and the page view model open for this route; written for this
/// build after the other wizard windows, as the first commit names it but holds no such window.
/// </summary>
public partial class ManageUserRolesWizard : Window, ICloseable
{
    public ManageUserRolesWizard()
    {
        InitializeComponent();
    }

    /// <summary>
    /// DialogResult can only be set on a window opened with ShowDialog; otherwise WPF throws.
    /// </summary>
    public void Close(bool result)
    {
        DialogResult = result;
        Close();
    }

    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
    }

    private async void WizardRoot_Closed(object sender, EventArgs e)
    {
        if (DataContext is IxneZoWizardViewModelBase vm && vm.SelectedRoute is not null)
            await vm.SelectedRoute.AbortRouteExecution();
    }

    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is IxneZoWizardViewModelBase vm) vm.Closeable = this;
    }

    private void ManageUserRolesWizard_OnLoaded(object sender, RoutedEventArgs e)
    {
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceBrush");
    }
}
