/*
 * Code-behind for the lock groups page, which takes a view model locator and a localization
 * service through its constructor, then binds and loads a view model once the page is initialized.
 */
using System;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups;

public partial class LockGroupsPage
{
    private readonly IViewModelLocator _viewModelLocator;

    public LockGroupsPage(
        IViewModelLocator viewModelLocator,
        ILocalizationService localizationService
    )
    {
        _viewModelLocator = viewModelLocator;

        // The culture is refreshed before InitializeComponent, so it is already set when the XAML
        // content is loaded.
        localizationService.RefreshCulture();

        InitializeComponent();
    }

    private async void LockGroupsPage_OnInitialized(object? sender, EventArgs e)
    {
        var viewModel = _viewModelLocator.Resolve<LockGroupsPageViewModel>();
        DataContext = viewModel;
        await viewModel.Refresh();
    }
}
