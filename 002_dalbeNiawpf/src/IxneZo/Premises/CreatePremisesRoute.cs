/*
 * Runs a three-step wizard for creating premises: first premise types, then the premise structure,
 * then a summary where roles are chosen. CanGoToNextPage keeps the user from moving on until the
 * current step has content. OnPageChanged passes the types built on the first page to the
 * structure page. OnNavigatedToSummaryPage fills the summary from the structure page's roles and
 * premise count. GetParameters gathers types, premises, links and roles into one parameters
 * object. CacheData does nothing and GetCachedParameters returns null.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Premises.Manage;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application.Premises;

namespace dalbeNia.wpf.IxneZo.Premises
{
    public class CreatePremisesRoute(
        IViewModelLocator viewModelLocator,
        IValueFactory routeWorkLocator,
        IMessenger messenger,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper,
        ILocalizationService localizationService)
        : IxneZoRouteViewModelBase<ScheduleMatcher<CreatePremisesRouteParameters>, CreatePremisesRouteParameters>(
            routeWorkLocator, 
            messenger, 
            snackbarMessageQueue, 
            dispatcherHelper,
            localizationService)
    {
        private readonly IViewModelLocator _viewModelLocator = viewModelLocator;

        public override void CacheData()
        {
        }

        /// <summary>
        /// Each listed page shows a snackbar and returns false when its content is empty. When the
        /// types page has pages, it defers to the base check. The structure and summary pages
        /// return true directly and skip the base check. Any other page passes.
        /// </summary>
        protected override bool CanGoToNextPage()
        {
            if (CurrentPage is EditPremiseTypesPageViewModel premiseTypesPage)
            {
                if (premiseTypesPage.Pages.Count > 0) return base.CanGoToNextPage();
                ShowSnackbar(ManagePremisesStrings.CreateAtLeastOnePremiseType);
                return false;
            }
            if (CurrentPage is PremiseStructurePageViewModel premiseStructurePage)
            {
                if (premiseStructurePage.PremiseNodeEditorViewModel.Nodes.Count > 0) return true;
                ShowSnackbar(ManagePremisesStrings.CreateAtLeastOnePremise);
                return false;
            }
            if (CurrentPage is PremiseSummaryPageViewModel premiseSummaryPage)
            {
                if (premiseSummaryPage.GetSelectedRoles().Count > 0) return true;
                ShowSnackbar(ManagePremisesStrings.PremisesValidationErrorSelectAtLeastOneRole);
                return false;
            }

            return true;
        }

        protected override CreatePremisesRouteParameters GetParameters()
        {
            var premisesStructure = GetPage<PremiseStructurePageViewModel>();
            var premises = premisesStructure.GetPremises();
            // Every new premise gets the same time zone id from the structure page, overwriting
            // any value it already held.
            premises.ForEach(o => o.TimeZoneId = premisesStructure.GetTimeZoneIdForNewPremises());
            return new CreatePremisesRouteParameters(
                GetPage<EditPremiseTypesPageViewModel>().AllEntities,
                premises,
                premisesStructure.GetPremiseLinks(),
                premisesStructure.GetManagePremisesRoles()
            );
        }

        protected override CreatePremisesRouteParameters GetCachedParameters()
        {
            return null!;
        }

        /// <summary>
        /// The order of this list sets the order of the wizard steps, and the summary page comes
        /// last.
        /// </summary>
        protected override List<IxneZoWizardPageBase> GetWizardSteps()
        {
            return
            [
                _viewModelLocator.Resolve<EditPremiseTypesPageViewModel>(),
                _viewModelLocator.Resolve<PremiseStructurePageViewModel>(),
                _viewModelLocator.Resolve<PremiseSummaryPageViewModel>(),   // Summary
            ];
        }

        protected override async Task OnNavigatedToSummaryPage()
        {
            await base.OnNavigatedToSummaryPage();

            var summaryPage = GetPage<PremiseSummaryPageViewModel>();
            var premisesPage = GetPage<PremiseStructurePageViewModel>();

            // Roles start unselected. With one role, the selector is hidden and that role is
            // preselected. With two or more, the user chooses. With none, the selector is hidden
            // and CanGoToNextPage blocks the summary step.
            summaryPage.Roles = premisesPage.GetManagePremisesRoles()
                .Select(x => new CheckableRowViewModel(x.Name, x.Id, false))
                .ToList();
            summaryPage.IsRoleSelectorVisible = summaryPage.Roles.Count > 1;

            if (summaryPage.Roles.Count == 1)
            {
                summaryPage.Roles[0].IsSelected = true;
            }

            summaryPage.NewPremisesCount = premisesPage.GetPremises().Count;
        }

        protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
        {
            // The types page is initialized again every time it becomes current. Pages other than
            // the types and structure pages need no setup here.
            var currentPage = CurrentPage;
            if (currentPage is EditPremiseTypesPageViewModel)
            {
                await InitializePage<EditPremiseTypesPageViewModel>();
                return;
            }

            var premisesPage = currentPage as PremiseStructurePageViewModel;
            if (premisesPage == null)
            {
                return;
            }

            // The types are rebuilt from the types page's current pages on every visit, so edits
            // made after going back reach the structure page. The page id, title and mapped icon
            // become the type's id, name and icon.
            var premiseTypes = GetPage<EditPremiseTypesPageViewModel>().ListControl.Pages
                .Select(premiseTypePage => new PremiseType
                {
                    Id = premiseTypePage.PageId,
                    Name = premiseTypePage.PageTitle,
                    Icon = Mappers.IconMappers.FullSvgPathToPremiseIcon(premiseTypePage.Icon)
                })
                .ToList();
            if (!premisesPage.IsInitialized)
            {
                await premisesPage.InitializeCreate(premiseTypes);
            }
            else
            {
                premisesPage.RefreshAvailableTypes(premiseTypes);
            }

            // Setting this after the first InitializeCreate sends later visits down the refresh
            // path, which keeps the premises already entered instead of creating the page again.
            premisesPage.IsInitialized = true;
        }
    }
}
