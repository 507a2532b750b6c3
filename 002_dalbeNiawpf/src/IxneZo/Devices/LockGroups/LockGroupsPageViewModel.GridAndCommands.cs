/*
 * Backs the lock groups page by loading one page of lock groups, sorted by name, into the grid
 * collection and keeping the single overflow button's text localized. Refresh clears the grid on
 * the UI dispatcher and queries the lock group service. It then refills the grid on the
 * dispatcher, sets the total count, and enables the button bar only when at least one premise
 * exists. The manage command opens a modal wizard, and the wizard's finish event runs Refresh
 * again.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.GenericDataGridObjectTypes;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage;
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups;

public partial class LockGroupsPageViewModel : ManagerViewPageViewModelBase
{
    private readonly ILockGroupService _lockGroupQueries;
    private readonly IPremiseQueries _premiseQueries;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IWindowLocator _windowLocator;
    private readonly IDispatcherHelper _dispatcherHelper;

    [ObservableProperty] private string _lockGroupsHeader = SharedStrings.LockGroups;
    [ObservableProperty] private bool _overflowButtonBarIsEnabled;
    [ObservableProperty] private string _manageLockGroupsButtonText = LockGroupsStrings.ManageLockGroups;
    [ObservableProperty] private string _noGridDataAvailableText = SharedStrings.NoLockGroupsGridDataText;

    private readonly ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems;

    private readonly ObservableCollection<LockGroupsGridData> _lockGroupsGridData = new ObservableCollection<LockGroupsGridData>();

    public LockGroupsPageViewModel(ILockGroupService lockGroupQueries, IPremiseQueries premiseQueries,
        IMessenger messenger, IViewModelLocator viewModelLocator, IWindowLocator windowLocator,
        ILocalizationService localizationService, IDispatcherHelper dispatcherHelper) :
        base(messenger, localizationService, Constants.LockGroupsTabId)
    {
        _lockGroupQueries = lockGroupQueries;
        _premiseQueries = premiseQueries;
        _viewModelLocator = viewModelLocator;
        _windowLocator = windowLocator;
        _dispatcherHelper = dispatcherHelper;

        // The item's Name "ManageLockGroups" is the key UpdateLocalization uses to find this
        // button again, so the two strings must stay equal.
        _overflowButtonBarItems = new ObservableCollection<OverflowButtonBarItemViewModel>
        {
            new OverflowButtonBarItemViewModel()
            {
                Name = "ManageLockGroups",
                Content = ManageLockGroupsButtonText,
                Command = ManageLockGroupsCommand
            }
        };
        
        // Makes WPF's binding system take RefreshLock when it reads the grid collection, so the
        // view can read it while code holding the same lock changes it from another thread.
        BindingOperations.EnableCollectionSynchronization(LockGroupsGridData, RefreshLock);
    }

    public ObservableCollection<OverflowButtonBarItemViewModel> OverflowButtonBarItems => _overflowButtonBarItems;

    public ObservableCollection<LockGroupsGridData> LockGroupsGridData => _lockGroupsGridData;

    public override void UpdateLocalization()
    {
        LockGroupsHeader = SharedStrings.LockGroups;
        NoGridDataAvailableText = SharedStrings.NoLockGroupsGridDataText;
        ManageLockGroupsButtonText = LockGroupsStrings.ManageLockGroups;
        // Only the button's Content is refreshed; if no item has that name, the button keeps its
        // old text.
        var addLockButton = OverflowButtonBarItems.FirstOrDefault(x => x.Name == "ManageLockGroups");
        if (addLockButton != null)
            addLockButton.Content = ManageLockGroupsButtonText;
        base.UpdateLocalization();
    }

    /// <summary>
    /// Builds the count cell. The shown number subtracts locks pending unlink from the total, while
    /// the icon counts both pending kinds. Example: TotalLockCount 5 with items pending link,
    /// pending unlink and pending unlink gives pending 3, text "3", the plural tooltip formatted
    /// with 3, and a trailing settings icon.
    /// </summary>
    public static IconAndText CreateLocksCountCell(Document lockGroup)
    {
        var pendingProgrammingCount = lockGroup.GetItems()
            .Count(x => x.GetLinkStatus() is LockGroupLinkStatus.PendingLinkProgramming or LockGroupLinkStatus.PendingUnlinkProgramming);
        var locksCount = lockGroup.TotalLockCount;
        var lockGroupLinkedLocksCount = locksCount - lockGroup.GetItems()
            .Count(x => x.GetLinkStatus() == LockGroupLinkStatus.PendingUnlinkProgramming);

        string tooltip;
        if (pendingProgrammingCount > 1)
            tooltip = string.Format(LockGroupsStrings.PendingProgrammingPluralTooltip, pendingProgrammingCount);
        else if (pendingProgrammingCount == 1)
            tooltip = LockGroupsStrings.PendingProgrammingSingularTooltip;
        else
            tooltip = null;

        // With nothing pending there is no icon or tooltip, and the text is just the total count.
        var mode = pendingProgrammingCount == 0 ? IconPosition.Leading : IconPosition.Trailing;

        return new IconAndText(
            pendingProgrammingCount == 0 ? null : "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/Settings_filled.svg",
            lockGroupLinkedLocksCount.ToString(),
            tooltip,
            mode);
    }

    public override async Task Refresh()
    {
        // Clearing happens before the await, so the grid stays empty while the query runs.
        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () => LockGroupsGridData.Clear());
        // Requests only the current grid page and page size from the base class, with a default
        // filter and sorting by name.
        var lockGroupsResults = await _lockGroupQueries.GetLockGroupsFiltered(new LockGroupsQueryParameters(default(LockQueryViewFilter))
        {
            Page = GridPage,
            PageSize = GridPageSize,
            Sort = "name"
        });
        // Rows are added on the dispatcher in the order the service returned them, already sorted
        // by name.
        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
            lockGroupsResults.GetGroups().ForEach(lockGroup => LockGroupsGridData.Add(new LockGroupsGridData
            {
                Name = lockGroup.Name,
                Description = lockGroup.GetDescription(),
                LocksCount = CreateLocksCountCell(lockGroup)
            })));

        // TotalCount is the service's overall total, not the number of rows on this page, so
        // paging can show further pages.
        TotalCount = lockGroupsResults.TotalCount;
        await UpdateOverflowButtonBarIsEnabled();
    }
    
    [RelayCommand]
    private void ManageLockGroups()
    {
        var manageLockGroupsWizard = _windowLocator.ResolveWindow<ManageLockGroupsWizard>();
        var manageLockGroupsWizardViewModel = _viewModelLocator.Resolve<IxneZoWizardViewModelBase<ManageLockGroupsRoute>>();
        manageLockGroupsWizardViewModel.UserGuide = UserInterfaceConstants.LockGroupsWizardUserGuide;
        manageLockGroupsWizard.DataContext = manageLockGroupsWizardViewModel;
        // Removing the handler before adding it keeps one subscription even if the locator hands
        // back the same view model instance each time.
        manageLockGroupsWizardViewModel.WizardFinished -= ManageLockGroupsWizardFinished;
        manageLockGroupsWizardViewModel.WizardFinished += ManageLockGroupsWizardFinished;
        // ShowDialog blocks until the wizard window closes.
        manageLockGroupsWizard.ShowDialog();
    }

    private async Task UpdateOverflowButtonBarIsEnabled()
    {
        OverflowButtonBarIsEnabled = (await _premiseQueries.CountPremisesAsync()) != 0;
    }
    
    private void ManageLockGroupsWizardFinished(object sender, EventArgs e)
    {
        // Refresh is started without being awaited, so this handler returns before the grid is
        // reloaded.
        Refresh();
    }
}
