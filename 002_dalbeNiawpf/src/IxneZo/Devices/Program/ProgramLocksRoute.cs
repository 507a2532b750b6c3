/*
 * Runs a three-step wizard that gathers locks and a target action, then hands them to the base
 * route as parameters for the lock programming service. The lock page and the state page share one
 * selection: the state page changes it through a handler on the lock page, and gets its device
 * list rebuilt from the current selection on each visit. Each page gates the Next step, and the
 * state page shows a snackbar when it refuses. Parameters come either from the live selection and
 * chosen action or from a snapshot taken in CacheData. Dispose unregisters the wizard snackbar
 * message, disposes the event handler and releases the queued device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Programming;
using MaterialDesignThemes.Wpf;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public class ProgramLocksRoute : IxneZoRouteViewModelBase<LockProgrammingService, ProgramLocksRouteParameters>
{
    private readonly ILockProgrammingEventHandler _lockProgrammingEventHandler;
    private readonly IProgrammingQueueManager _programmingQueueManager;
    private readonly IMessenger _messenger;
    private readonly IViewModelLocator _viewModelLocator;

    /// <summary>
    /// Filled only by CacheData and returned as is by GetCachedParameters, so it stays null until
    /// CacheData has run.
    /// </summary>
    private ProgramLocksRouteParameters _cachedParameters;

    public ProgramLocksRoute(IValueFactory routeWorkLocator, IMessenger messenger, IViewModelLocator viewModelLocator,
        ILockProgrammingEventHandler lockProgrammingEventHandler, IProgrammingQueueManager programmingQueueManager,
        ISnackbarMessageQueue snackbarMessageQueue, IDispatcherHelper dispatcherHelper, 
        ILocalizationService localizationService) 
        : base(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        _messenger = messenger;
        _viewModelLocator = viewModelLocator;
        _lockProgrammingEventHandler = lockProgrammingEventHandler;
        _programmingQueueManager = programmingQueueManager;
    }

    public override void CacheData()
    {
        // Unlike GetParameters, this takes every lock listed on the page, selected or not, and
        // fixes the action to Program instead of reading the state page.
        _cachedParameters = new ProgramLocksRouteParameters([..GetPage<SelectLocksPageViewModel>().Locks
            .Select(x => x.ToProgramLocksDevice())], ProgrammingAction.Program);
    }

    public override void Dispose()
    {
        _messenger.Unregister<ShowWizardSnackbarMessage>(this);
        _lockProgrammingEventHandler.Dispose();
        _programmingQueueManager.ReleaseDevice();
        
        GC.SuppressFinalize(this);
    }

    protected override void RegisterEvents()
    {
        // The event handler is bound to the done page before the base registration runs.
        _lockProgrammingEventHandler.RegisterEvents(GetPage<IxneZoDonePageViewModel>());
        base.RegisterEvents();
    }

    protected override ProgramLocksRouteParameters GetParameters()
    {
        return new ProgramLocksRouteParameters([..GetPage<SelectLocksPageViewModel>().GetSelectedLocks()
            .Select(x => x.ToProgramLocksDevice())], GetPage<SelectStatePageViewModel>().SelectedAction);
    }

    protected override ProgramLocksRouteParameters GetCachedParameters()
    {
        return _cachedParameters;
    }

    protected override bool CanGoToNextPage()
    {
        switch (CurrentPage)
        {
            case SelectStatePageViewModel selectStatePage:
                // The page's own check comes first, and a failure shows the generic programming
                // error rather than the lock-count message.
                if (!selectStatePage.CanGoToNextPage())
                {
                    ShowSnackbar(ProgramLocksStrings.ProgramLockSnackBarError);
                    return false;
                }

                // Passing the page check is not enough: at least one locking device must also be
                // selected.
                if (selectStatePage.SelectedLockingDevices.Count != 0)
                {
                    return true;
                }

                ShowSnackbar(ProgramLocksStrings.SelectAtLeastOneLock);
                return false;
            case SelectLocksPageViewModel selectLocksPageView:
                // Refuses without a snackbar; the Next button is already driven by
                // IsNextEnabledHandler.
                return selectLocksPageView.Locks.Any(x => x.IsSelected);
            default:
                // Any other page, such as the summary, never blocks Next.
                return true;
        }
    }

    protected override List<IxneZoWizardPageBase> GetWizardSteps()
    {
        var selectLocksPageView = _viewModelLocator.Resolve<SelectLocksPageViewModel>();
        // As the first step the lock page hides Previous, and Next starts disabled until a
        // selection enables it.
        selectLocksPageView.PageSettings = new IxneZoPageSettings
        {
            IsPreviousButtonVisible = false,
            IsNextButtonVisible = true,
            IsNextButtonEnabled = false
        };
        selectLocksPageView.IsNextEnabledHandler = selectLocksPageView.PageSettings.ToggleNextButtonState;

        var selectStatePageViewModel = _viewModelLocator.Resolve<SelectStatePageViewModel>();
        // Gives the state page a way to change the selection on the lock page directly.
        selectStatePageViewModel.LockSelectionHandler = selectLocksPageView.ChangeLockSelection;

        var programLocksSummaryPage = _viewModelLocator.Resolve<ProgramLocksSummaryPageViewModel>();

        // List order sets the wizard step order.
        return [selectLocksPageView, selectStatePageViewModel, programLocksSummaryPage];
    }

    protected override Task OnNavigatedToDonePage()
    {
        GetPage<IxneZoDonePageViewModel>().UserGuide = UserInterfaceConstants.ProgramDevicesWizardUserGuide;
        return base.OnNavigatedToDonePage();
    }

    protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
    {
        switch (CurrentPage)
        {
            case SelectLocksPageViewModel:
                await InitializePage<SelectLocksPageViewModel>();
                break;
            case SelectStatePageViewModel selectStatePage:
                // Rebuilt on every visit, so changes made after going back to the lock page show
                // up here.
                selectStatePage.SelectedLockingDevices = GetPage<SelectLocksPageViewModel>().GetSelectedLocks()
                    .ToObservableCollection();

                // A revisited state page is refreshed instead of being initialized a second time.
                if (selectStatePage.IsInitialized)
                {
                    selectStatePage.Refresh();
                }
                else
                {
                    await InitializePage<SelectStatePageViewModel>();
                }

                break;
        }
    }

    protected override async Task OnNavigatedToSummaryPage()
    {
        // Lock details are updated before the base summary handling runs.
        await GetPage<SelectLocksPageViewModel>().UpdateSelectedLockInformationForSummary();
        await base.OnNavigatedToSummaryPage();
    }
}
