/*
 * Runs a two-step wizard route for managing programming keys: an editing page and a summary page,
 * both resolved through the view model locator. When the user tries to leave the editing page, the
 * route validates it and builds route parameters by sorting that page's added, deleted and updated
 * keys into lists. It refuses to advance when the added, deleted, updated and reprogramming lists
 * are all empty. CacheData keeps the initial keys and admin users so GetCachedParameters can
 * return them later. Dispose releases the event handler that RegisterEvents wired to the done page
 * and clears the programming queue.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Programming;
using JaldaTra.Application.WizardRouteWorkers.ManageProgrammingKeys;
using JaldaTra.Presentation;
using JaldaTra.Shared.ProgrammingKeys;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using AdminInfo = global::ProgrammingTarget;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage
{
    public partial class ManageProgrammingKeysRoute(
        IValueFactory routeWorkLocator,
        IProgrammingKeyProgrammingEventHandler programmingKeyProgrammingEventHandler,
        IProgrammingQueueManager programmingQueueManager,
        IViewModelLocator viewModelLocator,
        IMessenger messenger,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper,
        ILocalizationService localizationService
        ) : IxneZoRouteViewModelBase<ScheduleMatcher<ManageProgrammingKeysRouteParameters>, ManageProgrammingKeysRouteParameters>(
            routeWorkLocator,
            messenger,
            snackbarMessageQueue,
            dispatcherHelper,
            localizationService)
    {
        private readonly IProgrammingKeyProgrammingEventHandler _programmingKeyProgrammingEventHandler = programmingKeyProgrammingEventHandler;
        private readonly IProgrammingQueueManager _programmingQueueManager = programmingQueueManager;
        private readonly IViewModelLocator _viewModelLocator = viewModelLocator;

        /// <summary>
        /// Set only by CacheData; the toolkit generates the public CachedParameters property from
        /// this field.
        /// </summary>
        [ObservableProperty]
        private ManageProgrammingKeysRouteParameters _cachedParameters;

        /// <summary>
        /// Keeps only updated keys that also exist among the initial entities by Id, so keys with
        /// no initial match are dropped. SingleOrDefault throws if two initial entities or two
        /// pages share an Id.
        /// </summary>
        internal static List<ProgrammingKey> GetUpdatedEntitiesWithUnPostponedPreviouslyFailedProgramming(ManageProgrammingKeysPageViewModel manageProgrammingKeysPage)
            => [.. manageProgrammingKeysPage.UpdatedEntities
                 .Where(
                x =>
                {
                    var y = manageProgrammingKeysPage.InitialEntities.SingleOrDefault(
                            y => y.Id == x.Id);
                    if (y != null)
                    {
                        var page = manageProgrammingKeysPage.Pages.SingleOrDefault(
                                p => p.PageId == x.Id);
                        // A missing page gives null here, which is not RetryPostponed, so the key
                        // is still checked below.
                        if (page?.ErrorState == ProgrammingKeyErrorState.RetryPostponed)
                        {
                            return false;
                        }

                        // Example: a key in state Programmed that is equal to its initial version
                        // is dropped; the same key in any other state, or with changed data, is
                        // kept.
                        return x.State != ProgrammingKeyState.Programmed ||
                               x.DiffersFrom(y);
                    }
                    return false;
                }
                )];

        /// <summary>
        /// Picks keys whose clearing was started but not finished; GetParameters adds them to the
        /// deleted list.
        /// </summary>
        internal static List<ProgrammingKey> GetClearingRetryKeys(ManageProgrammingKeysPageViewModel manageProgrammingKeysPage)
            => [.. manageProgrammingKeysPage.Pages
                 .Where(
                    p => p.ProgrammingKey.State == ProgrammingKeyState.ClearingStarted &&
                         p.ErrorState != ProgrammingKeyErrorState.ClearingRetryPostponed
                ).Select(
                    p => p.ProgrammingKey
                )];

        public override void CacheData()
        {
            var manageProgrammingKeysPage = GetPage<ManageProgrammingKeysPageViewModel>();

            // The snapshot carries only the initial keys and admin users; the four change lists
            // stay empty.
            CachedParameters = new ManageProgrammingKeysRouteParameters(
                manageProgrammingKeysPage.InitialEntities,
                [],
                [],
                [],
                [],
                [.. manageProgrammingKeysPage.AllAdminUsers.Select(x => new AdminInfo(x.Id, x.FirstName, x.LastName))]
                );
        }

        public override void Dispose()
        {
            _programmingKeyProgrammingEventHandler.Dispose();
            // Clears every queued programming job when the route is torn down.
            _programmingQueueManager.ClearAll();
        }

        protected override void RegisterEvents()
        {
            // The handler is bound to the done page before the base class registers its own
            // events.
            _programmingKeyProgrammingEventHandler.RegisterEvents(GetPage<IxneZoDonePageViewModel>());

            base.RegisterEvents();
        }

        protected override bool CanGoToNextPage()
        {
            // The summary page and any other page use the base rule.
            if (CurrentPage is not ManageProgrammingKeysPageViewModel page)
            {
                return base.CanGoToNextPage();
            }

            // highlightErrors makes the page mark invalid fields before the snackbar is shown.
            if (!page.ValidateAll(highlightErrors: true))
            {
                ShowSnackbar(WizardCommonStrings.WizardValidationFailedSnackbar);

                return false;
            }

            // Parameters are rebuilt from the current page state on each attempt, not taken from
            // the cache.
            var parameters = GetParameters();

            if (parameters?.AddedProgrammingKeys?.Count == 0 &&
                parameters.DeletedProgrammingKeys?.Count == 0 &&
                parameters.UpdatedProgrammingKeys?.Count == 0 &&
                parameters.ReprogrammingProgrammingKeys?.Count == 0)
            {
                ShowSnackbar(WizardCommonStrings.WizardValidationFailedNoChangesSnackbar);

                return false;
            }

            return true;
        }

        protected override ManageProgrammingKeysRouteParameters GetParameters()
        {
            var manageProgrammingKeysPage = GetPage<ManageProgrammingKeysPageViewModel>();

            var updatedFailing = GetUpdatedEntitiesWithUnPostponedPreviouslyFailedProgramming(manageProgrammingKeysPage);
            var initialEntities = manageProgrammingKeysPage.InitialEntities;
            // Both lists come from the same filtered set, so one key can be in both: a key that is
            // not Programmed and whose name changed is saved as an edit and also programmed again.
            var toBeProgrammedToDummy = updatedFailing.Where(
                    x => initialEntities.SingleOrDefault(y => y.Id == x.Id) is { } y &&
                         x.DiffersFrom(y)
                ).ToList();
            // Keys kept only because their data changed while already Programmed fall into the
            // edit list alone.
            var toBeProgrammed = updatedFailing.Where(
                    x => x.State != ProgrammingKeyState.Programmed
                ).ToList();

            var clearingRetryKeys = GetClearingRetryKeys(manageProgrammingKeysPage);

            return new(
                [],  // already known entities
                manageProgrammingKeysPage.AddedEntities, // added now
                [.. manageProgrammingKeysPage.DeletedEntities, .. clearingRetryKeys], // deleted now + clearing retry not postponed
                toBeProgrammedToDummy, // updated keys whose users, name or serial number changed: saved as edits
                toBeProgrammed, // failed to program updated keys: programmed again
                [.. manageProgrammingKeysPage.AllAdminUsers.Select(x => new AdminInfo(x.Id, x.FirstName, x.LastName))]
                );
        }

        protected override ManageProgrammingKeysRouteParameters GetCachedParameters()
            => CachedParameters;

        /// <summary>
        /// The order of this list sets the page order: editing first, summary second.
        /// </summary>
        protected override List<IxneZoWizardPageBase> GetWizardSteps()
            => [
                _viewModelLocator.Resolve<ManageProgrammingKeysPageViewModel>(),
                _viewModelLocator.Resolve<ManageProgrammingKeysSummaryPageViewModel>()
                ];

        protected override Task OnNavigatedToDonePage()
        {
            // The guide is set before the base handler runs on the done page.
            GetPage<IxneZoDonePageViewModel>().UserGuide = UserInterfaceConstants.ProgrammingKeysWizardUserGuide;

            return base.OnNavigatedToDonePage();
        }

        protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
        {
            // Only the editing page is initialized on each page change; arriving at the summary
            // page does nothing here.
            if (CurrentPage is ManageProgrammingKeysPageViewModel)
            {
                await InitializePage<ManageProgrammingKeysPageViewModel>();
            }
        }
    }
}
