/*
 * Code-behind for a WPF page. When the page is initialized, it resolves its view model, sets it as
 * DataContext and awaits its refresh. Two right-click handlers read the selected rows of the
 * GenericDataGrid that raised the event, collect their Guids and pass the list to the view model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using dalbeNia.wpf.IxneZo.Common.Controls;
using Microsoft.Xaml.Behaviors;

namespace dalbeNia.wpf.IxneZo.Devices;

/// <summary>
///     Interaction logic for DevicesPage.xaml
/// </summary>
internal partial class DevicesPage
{
    private readonly IViewModelLocator _viewModelLocator;

    public DevicesPage(IViewModelLocator viewModelLocator, ILocalizationService localizationService)
    {
        _viewModelLocator = viewModelLocator;
        localizationService.RefreshCulture();

        InitializeComponent();
    }

    public DevicesPageViewModel? DevicesPageViewModel { get; set; }

    private async void AccessPointsPage_OnInitialized(object? sender, EventArgs e)
    {
        // The view model is created here, not in the constructor, so DevicesPageViewModel stays
        // null until this handler runs.
        DevicesPageViewModel = _viewModelLocator.Resolve<DevicesPageViewModel>();
        DataContext = DevicesPageViewModel;

        await DevicesPageViewModel.Refresh();
    }

    private void LocksPage_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is not GenericDataGrid genericDataGrid)
        {
            return;
        }

        var selectedRows = new List<Guid>();
        foreach (var row in genericDataGrid.GenericMaterialDesignDataGrid.SelectedItems)
        {
            // Rows of any other type are skipped. An empty selection still sends an empty list,
            // which replaces the previous one.
            if (row is not LockGridItem lockGridRow) continue;

            selectedRows.Add(lockGridRow.LockId);
        }

        // The null-conditional call does nothing if the page has not been initialized yet.
        DevicesPageViewModel?.SetLockIdsToUseInContextMenu(selectedRows);
    }

    private void OnlineDevicesPage_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is not GenericDataGrid genericDataGrid)
        {
            return;
        }

        var selectedRows = new List<Guid>();
        foreach (var row in genericDataGrid.GenericMaterialDesignDataGrid.SelectedItems)
        {
            if (row is not OnlineDeviceGridItem lockGridRow) continue;

            selectedRows.Add(lockGridRow.Id);
        }

        DevicesPageViewModel?.SetOnlineDeviceIdsToUseInContextMenu(selectedRows);
    }
}
