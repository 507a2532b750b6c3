/*
 * Running StartDefaultRouteCommand resolves route T from the locator, awaits its initialization,
 * numbers its pages, selects the first page's icon and caches its data.
 */
using System;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.Controls.Wizard;

public class IxneZoWizardViewModelBase<T> : IxneZoWizardViewModelBase where T : IxneZoRouteViewModelBase
{
    private readonly IViewModelLocator _viewModelLocator;

    public IxneZoWizardViewModelBase(IViewModelLocator viewModelLocator)
    {
        _viewModelLocator = viewModelLocator;

        StartDefaultRouteCommand = new RelayCommand(StartDefaultRoute);
    }

    private async void StartDefaultRoute()
    {
        SelectedRoute = _viewModelLocator.Resolve<T>();

        await SelectedRoute.InitializeRoute();

        for (var i = 0; i < SelectedRoute.Pages.Count; i++)
        {
            // Page numbers start at one, so the page at index 0 shows 1.
            SelectedRoute.Pages[i].PageIndex = i + 1;
            SelectedRoute.Pages[i].IsPageNumbersInitialized = true;
        }

        // An empty Pages list makes this index throw.
        SelectedRoute.Pages[0].IconState = WizardPageIconState.SelectedIcon;

        SelectedRoute.CacheData();
    }
}
