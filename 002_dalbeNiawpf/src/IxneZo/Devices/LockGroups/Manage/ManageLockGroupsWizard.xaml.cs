/*
 * Hosts the lock-group management wizard in a WPF window and lets its view model close it. When a
 * wizard view model becomes the DataContext, the window registers itself as that model's
 * Closeable, so the model can later call Close(bool). When the wizard closes, any selected route
 * is told to abort. VisibleLockGroupData holds an observable name and description.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage;

[SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase",
    Justification =
        "Inherited from WPF. Auto-generated, not possible to change without breaking xaml binding for derived type.")]
public partial class ManageLockGroupsWizard : Window, ICloseable
{
    public ManageLockGroupsWizard()
    {
        InitializeComponent();
    }
    
    public void Close(bool result)
    {
        // Sets the result that a ShowDialog caller receives, then closes the window.
        DialogResult = result;
        Close();
    }

    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
    }

    private async void WizardRoot_Closed(object? sender, System.EventArgs e)
    {
        // Only a wizard view model with a selected route has anything to abort; being async void,
        // whoever raises Closed does not wait for the abort.
        if (DataContext is IxneZoWizardViewModelBase vm)
            if (vm.SelectedRoute != null)
                await vm.SelectedRoute.AbortRouteExecution();
    }

    private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is IxneZoWizardViewModelBase wizardRoute)
        {
            // Without this link the view model cannot close the window.
            wizardRoute.Closeable = this;
        }
    }

    private void ManageLockGroupsWizard_OnLoaded(object sender, RoutedEventArgs e)
    {
        // Colours the title bar on load.
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceBrush");
    }
}

public partial class VisibleLockGroupData : ObservableValidatorBase
{
    /// <summary>
    /// null! only silences the nullable warning; these fields start as null until assigned.
    /// </summary>
    [ObservableProperty] private string _name = null!;
    [ObservableProperty] private string _description = null!;
}
