/*
 * Runs a two-step wizard for private premises: a structure page, then a summary page. CacheData
 * takes a snapshot of the existing premises with their linked roles and locks. GetParameters later
 * compares the structure page's current state with its list of existing premises. From that it
 * builds the added, modified and deleted premises. Both collections go to the base route through
 * GetCachedParameters and GetParameters.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Roles;
using JaldaTra.Presentation;
using System.Runtime.InteropServices;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    public class ManagePrivatePremisesRoute(IViewModelLocator viewModelLocator, IValueFactory routeWorkLocator, IMessenger messenger, ISnackbarMessageQueue snackbarMessageQueue, IDispatcherHelper dispatcherHelper, ILocalizationService localizationService) : IxneZoRouteViewModelBase<ScheduleMatcher<PrivatePremisesCollection>, PrivatePremisesCollection>(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        private readonly IViewModelLocator _viewModelLocator = viewModelLocator;
        /// <summary>
        /// Set only by CacheData; GetCachedParameters suppresses null, so CacheData must run before
        /// the cached parameters are requested.
        /// </summary>
        private PrivatePremisesCollection? _cachedParameters;

        /// <summary>
        /// Compares lock Ids as sorted sequences, so order is ignored but duplicates count.
        /// Existing [B, A] against current [A, B] is not an update, while [A] against [A, A] is.
        /// </summary>
        private static bool AreLocksUpdated(List<LockSummary> existingLinkedLocks, List<LockSummary> currentLinkedLocks) =>
            !currentLinkedLocks.Select(x => x.Id).OrderBy(x => x).SequenceEqual(existingLinkedLocks.Select(x => x.Id).OrderBy(x => x));

        /// <summary>
        /// Same sorted comparison as for locks, applied to role Ids.
        /// </summary>
        private static bool AreRolesUpdated(List<Guid> existingLinkedRoleIds, List<Guid> currentLinkedRoleIds) =>
            !currentLinkedRoleIds.OrderBy(x => x).SequenceEqual(existingLinkedRoleIds.OrderBy(x => x));

        public override void CacheData()
        {
            var structure = GetPage<PrivatePremisesStructurePageViewModel>();
            // Select is deferred, so the structure page is queried when the collection is
            // enumerated, not at this point.
            var privatePremises = structure.PrivatePremises.Select(x => new ExistingPrivatePremisesInformation(x.Id, structure.GetExistingLinkedRoles(x.Id), structure.GetExistingLinkedLocks(x.Id)));

            // The snapshot fills only the existing-premises slot; the added, modified and deleted
            // slots stay empty.
            _cachedParameters = new
            (
                [],
                [],
                [],
                privatePremises
            );
        }

        protected override bool CanGoToNextPage() => true;

        protected override PrivatePremisesCollection GetParameters()
        {
            var structure = GetPage<PrivatePremisesStructurePageViewModel>();
            // New premises take their added roles and locks with the flag false, plus their
            // existing locks.
            var addedPrivatePremises = structure.NewPrivatePremises.Select(x => new CreatePrivatePremiseInformation(x, structure.GetAddedLinkedRoles(x.Id, false), structure.GetExistingLocks(x.Id), structure.GetAddedLinkedLocks(x.Id, false)));
            var modifiedPrivatePremises = new List<PrivatePremiseUpdate>();

            foreach (var existingPrivatePremise in structure.ExistingPrivatePremises)
            {
                // SingleOrDefault throws if two premises share an Id. It returns null when the
                // premise is gone, and the null check below then skips it.
                var potentiallyUpdatedPrivatePremise = structure.PrivatePremises.SingleOrDefault(x => x.Id == existingPrivatePremise.Id);

                // Existing premises without a private role never produce an update, even if their
                // links changed.
                if (potentiallyUpdatedPrivatePremise?.PrivateRole is not null)
                {
                    var updatedPrivatePremises = structure.Premises.Find(x => x.Id == potentiallyUpdatedPrivatePremise.Id);

                    // An update is recorded only when the role or lock Id sets differ from the
                    // existing ones.
                    if (updatedPrivatePremises is not null && (AreRolesUpdated(existingPrivatePremise.LinkedRoleIds, potentiallyUpdatedPrivatePremise.LinkedRoleIds) || AreLocksUpdated(existingPrivatePremise.LinkedLocks, potentiallyUpdatedPrivatePremise.LinkedLocks)))
                    {
                        modifiedPrivatePremises.Add(new PrivatePremiseUpdate(updatedPrivatePremises, structure.GetAddedLinkedRoles(updatedPrivatePremises.Id, true), structure.GetAddedLinkedLocks(updatedPrivatePremises.Id, true), structure.GetRemovedLinkedRoles(updatedPrivatePremises.Id), structure.GetRemovedLinkedLocks(updatedPrivatePremises.Id), structure.GetAllRoleIds(updatedPrivatePremises.Id), structure.GetAllLockIds(updatedPrivatePremises.Id), potentiallyUpdatedPrivatePremise.PrivateRole.Id));
                    }
                }
            }

            // The existing-premises slot is empty here, the reverse of the cached snapshot.
            return new
            (
                addedPrivatePremises,
                modifiedPrivatePremises,
                structure.DeletedPrivatePremises,
                []
            );
        }

        protected override PrivatePremisesCollection GetCachedParameters() => _cachedParameters!;

        protected override List<IxneZoWizardPageBase> GetWizardSteps()
        {
            const int count = 2;
            List<IxneZoWizardPageBase> returnValue = new(count);
            // SetCount makes the list two default entries long; without it the span would be empty
            // and the assignments below would throw.
            CollectionsMarshal.SetCount(returnValue, count);
            Span<IxneZoWizardPageBase> asSpan = CollectionsMarshal.AsSpan(returnValue);
            // Index order sets the wizard step order: structure first, then summary.
            asSpan[0] = _viewModelLocator.Resolve<PrivatePremisesStructurePageViewModel>();
            asSpan[1] = _viewModelLocator.Resolve<PrivatePremisesSummaryPageViewModel>();

            return returnValue;
        }

        protected override Task OnNavigatedToDonePage()
        {
            GetPage<IxneZoDonePageViewModel>().UserGuide = UserInterfaceConstants.PrivatePremisesWizardUserGuide;

            return base.OnNavigatedToDonePage();
        }

        protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
        {
            // Only the structure page is initialised on a page change; the summary page needs no
            // setup here.
            if (CurrentPage is PrivatePremisesStructurePageViewModel)
            {
                await InitializePage<PrivatePremisesStructurePageViewModel>();
            }
        }
    }
}
