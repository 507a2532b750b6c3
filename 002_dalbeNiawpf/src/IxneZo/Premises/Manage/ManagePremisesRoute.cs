/*
 * Runs a two-step wizard for managing premises: a structure page for editing premises and their
 * links, then a summary page for choosing roles. Each time the summary page is reached, the
 * structure page's roles become fresh checkable rows, and a lone role is checked automatically.
 * Moving past the summary page is refused with a snackbar when there are new premises but no role
 * is checked. GetParameters collects the added, removed and edited items, plus the checked roles,
 * into the route's parameters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application;
using JaldaTra.Presentation;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using CommunityToolkit.Mvvm.Messaging;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.Premises.Manage;

public class ManagePremisesRoute : IxneZoRouteViewModelBase<ScheduleMatcher<ManagePremisesRouteParameters>, ManagePremisesRouteParameters>
{
    private readonly IViewModelLocator _viewModelLocator;

    public ManagePremisesRoute(IViewModelLocator viewModelLocator,
        IValueFactory routeWorkLocator,
        IMessenger messenger,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper,
        ILocalizationService localizationService)
        : base(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        _viewModelLocator = viewModelLocator;
    }

    public override void CacheData()
    {
    }

    protected override bool CanGoToNextPage()
    {
        // Only the summary page is checked. Any other page can always move on.
        if (CurrentPage is PremiseSummaryPageViewModel premiseSummaryPage)
        {
            switch (premiseSummaryPage.NewPremisesCount)
            {
                case <= 0:
                    return true;
                // For example, a count of 3 with nothing checked shows the snackbar and returns
                // false. A count of 0 passes even when no role is checked.
                case > 0 when premiseSummaryPage.GetSelectedRoles().Count is 0:
                    ShowSnackbar(ManagePremisesStrings.PremisesValidationErrorSelectAtLeastOneRole);
                    return false;
                default:
                    return true;
            }
        }

        return true;
    }

    protected override ManagePremisesRouteParameters GetParameters()
    {
        var structurePage = GetPage<PremiseStructurePageViewModel>();
        // This runs before any of the getters below read from the structure page.
        structurePage.UpdatePremisesFromNodeEditor();

        var premiseSummaryPage = GetPage<PremiseSummaryPageViewModel>();

        return new ManagePremisesRouteParameters(
            structurePage.GetAddedPremises(),
            structurePage.GetAddedPremiseLinks(),
            structurePage.GetRemovedPremises(),
            structurePage.GetRemovedPremiseLinks(),
            structurePage.GetEditedPremises(),
            structurePage.GetManagePremisesRoles().Where(x => premiseSummaryPage.GetSelectedRoles().Contains(x.Id))
                .ToList()
        );
    }

    protected override ManagePremisesRouteParameters? GetCachedParameters()
    {
        // Always returns null, so no earlier parameters are ever restored.
        return null;
    }

    protected override List<IxneZoWizardPageBase> GetWizardSteps()
    {
        return new List<IxneZoWizardPageBase>(2)
        {
            _viewModelLocator.Resolve<PremiseStructurePageViewModel>(),
            _viewModelLocator.Resolve<PremiseSummaryPageViewModel>()
        };
    }

    protected override Task OnNavigatedToDonePage()
    {
        GetPage<IxneZoDonePageViewModel>().UserGuide = UserInterfaceConstants.PremisesWizardUserGuide;
        return base.OnNavigatedToDonePage();
    }

    protected override async Task OnNavigatedToSummaryPage()
    {
        await base.OnNavigatedToSummaryPage();

        var summaryPage = GetPage<PremiseSummaryPageViewModel>();
        var structurePage = GetPage<PremiseStructurePageViewModel>();

        // The rows are rebuilt unchecked on every visit, so checks made on an earlier visit are
        // lost.
        summaryPage.Roles = new List<CheckableRowViewModel>(structurePage.GetManagePremisesRoles()
            .Select(x => new CheckableRowViewModel(x.Name, x.Id, false)));

        var newPremisesCount = structurePage.GetAddedPremises().Count;

        // For example, two roles with zero added premises hide the selector.
        summaryPage.IsRoleSelectorVisible = summaryPage.Roles.Count > 1 && newPremisesCount > 0;

        // Checking a lone role lets CanGoToNextPage pass even though the selector stays hidden.
        if (summaryPage.Roles.Count == 1)
        {
            summaryPage.Roles[0].IsSelected = true;
        }

        summaryPage.NewPremisesCount = newPremisesCount;
    }

    protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
    {
        if (CurrentPage is PremiseStructurePageViewModel)
        {
            // Runs again every time the structure page becomes current, not just the first time.
            await InitializePage<PremiseStructurePageViewModel>();
        }
    }
}
