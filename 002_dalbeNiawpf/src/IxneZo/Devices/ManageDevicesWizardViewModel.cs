using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Presentation;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesWizardViewModel : IxneZoWizardViewModelBase
{
    private readonly IViewModelLocator _viewModelLocator;

    [ObservableProperty]
    private bool _isSnackbarActive;

    [ObservableProperty]
    private string _snackbarMessage = string.Empty;

    public ManageDevicesWizardViewModel(IViewModelLocator viewModelLocator)
    {
        _viewModelLocator = viewModelLocator;

        UserGuide = UserInterfaceConstants.DevicesWizardUserGuide;
    }

    [RelayCommand]
    private async Task StartManageDevicesRoute()
    {
        ManageDevicesRoute route = _viewModelLocator.Resolve<ManageDevicesRoute>();
        // Set before the awaited load so that closing the dialog mid-load can still abort this
        // route.
        SelectedRoute = route;

        //Start route data preload required to the first pages that needs to be loaded prior this page gets activated
        await route.InitializeRoute();
        
        //Save data for route so we can restore data only on partial route reload, or revert it after user navigation
        route.CacheData();

        // Controls are enabled only after the data is loaded and cached.
        route.EnableControls();

        for (int i = 0; i < SelectedRoute.Pages.Count; i++)
        {
            // Page numbers are 1-based: with three pages, the indices are 1, 2, 3.
            SelectedRoute.Pages[i].PageIndex = i + 1;
            SelectedRoute.Pages[i].IsPageNumbersInitialized = true;
        }

        // Requires the route to have at least one page.
        SelectedRoute.Pages[0].IconState = WizardPageIconState.SelectedIcon;
    }
}
