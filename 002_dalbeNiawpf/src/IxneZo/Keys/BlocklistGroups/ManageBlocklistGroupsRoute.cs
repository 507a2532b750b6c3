/*
 * Wizard route for editing blocklist groups: it supplies two steps, the groups editing page and
 * then a summary page. It turns the state of the groups page into a ManageBlocklistGroupParameters
 * holding each group with its member locks, plus the locks left unassigned. CacheData stores that
 * snapshot in CachedParameters, which GetCachedParameters returns, so the cached value is only as
 * fresh as the last CacheData call.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using JetBrains.Annotations;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.WizardRouteWorkers.BlocklistGroups;
using JaldaTra.Presentation;
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups
{
    public partial class ManageBlocklistGroupsRoute :
        IxneZoRouteViewModelBase<ScheduleMatcher<ManageBlocklistGroupParameters>,
            ManageBlocklistGroupParameters>
    {
        /// <summary>
        /// Resolves the page view models when the step list is built.
        /// </summary>
        private readonly IViewModelLocator _viewModelLocator;

        /// <summary>
        /// The toolkit's source generator turns this field into a CachedParameters property with
        /// change notification, which is why the class is partial; it stays null until CacheData
        /// runs.
        /// </summary>
        [ObservableProperty]
        [CanBeNull]
        private ManageBlocklistGroupParameters _cachedParameters;

        public ManageBlocklistGroupsRoute(
            IValueFactory routeWorkLocator,
            IViewModelLocator viewModelLocator,
            IMessenger messenger,
            ISnackbarMessageQueue snackbarMessageQueue,
            IDispatcherHelper dispatcherHelper,
            ILocalizationService localizationService)
            : base(
                routeWorkLocator,
                messenger,
                snackbarMessageQueue,
                dispatcherHelper,
                localizationService)
        {
            _viewModelLocator = viewModelLocator;
        }

        public override void CacheData()
        {
            // Takes a snapshot now; later edits on the pages are not reflected until CacheData is
            // called again.
            CachedParameters = GetParameters();
        }

        protected override bool CanGoToNextPage()
        {
            // Nothing on this route stops the user from moving forward.
            return true;
        }

        protected override ManageBlocklistGroupParameters GetParameters()
        {
            // Despite the variable name, this is the groups editing page, whose Pages collection
            // holds a child view model for each group.
            var summaryPageViewModel = GetPage<ManageBlocklistGroupsPageViewModel>();

            // Only ManageBlocklistGroupPageViewModel entries become groups, taking their page
            // title as the group name and their locks as members; a lock whose Device is null gets
            // DeviceType S50.
            var list = summaryPageViewModel.Pages
                .Where(x => x is ManageBlocklistGroupPageViewModel)
                .Cast<ManageBlocklistGroupPageViewModel>()
                .Select(x =>
                    new LockGroup
                    {
                        Id = x.BlocklistGroupId,
                        Name = x.PageTitle,
                        Members = x.Locks
                            .Select(y =>
                                new DeviceLock
                                {
                                    Id = y.Lock.Id,
                                    Name = y.Lock.Name,
                                    DeviceType = y.Lock.Device?.Type ?? LockDeviceType.S50
                                }).ToList()
                        ,
                    })
                .ToList();

            // Locks not assigned to any group come from the unassigned selector's available list.
            var availableLocks = summaryPageViewModel.UnassignedLocksSelectorViewModel.AvailableLockListViewModel.Locks
                .Select(x =>
                    new DeviceLock
                    {
                        Id = x.Lock.Id,
                        Name = x.Lock.Name,
                        DeviceType = x.Lock.Device?.Type ?? LockDeviceType.S50
                    }).ToList();

            // Both lists are built with ToList, so the result does not change if the pages change
            // afterwards.
            return new ManageBlocklistGroupParameters
            {
                BlocklistGroups = list,
                UnassignedDevices = availableLocks
            };
        }

        protected override ManageBlocklistGroupParameters GetCachedParameters() => CachedParameters;


        protected override List<IxneZoWizardPageBase> GetWizardSteps()
        {
            // The order sets the step sequence: the groups page first, the summary page second.
            var pages = new List<IxneZoWizardPageBase>(2)
            {
                _viewModelLocator.Resolve<ManageBlocklistGroupsPageViewModel>(),
                _viewModelLocator.Resolve<ManageBlocklistGroupsSummaryPageViewModel>(),
            };

            return pages;
        }

        protected override Task OnNavigatedToDonePage()
        {
            // Sets the done page's user guide before the base handling runs.
            GetPage<IxneZoDonePageViewModel>().UserGuide = UserInterfaceConstants.ManagerKeyBlockingGroupsWizard;

            return base.OnNavigatedToDonePage();
        }

        protected override async Task OnPageChanged(IxneZoWizardPageBase previousPage = null)
        {
            // Only the groups page is initialized on arrival; other pages get no extra work here,
            // and previousPage is not used.
            if (CurrentPage is ManageBlocklistGroupsPageViewModel)
            {
                await InitializePage<ManageBlocklistGroupsPageViewModel>();
            }
        }
    }
}
