/*
 * Builds the lock-selection page of a device-programming wizard, where the user picks which locks
 * to program. Initialize loads the programmable devices once and drops those without a lock id,
 * counting them for a warning banner. The rest become LockViewModel rows in a master list, and S50
 * locks get cylinder product-code options. A filtered copy, Locks, is what the search and
 * select-all commands act on, while selection counts, the Next-button callback and the subtitle
 * always read the master list. UpdateSelectedLockInformationForSummary then fills in blocklist
 * names and audit-trail features for the selected locks before the summary is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Application.Blocklists;
using JaldaTra.Application.Services;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Domain.Common;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public partial class SelectLocksPageViewModel : IxneZoWizardPageBase
{
    private readonly ILockQueryService _deviceQueries;
    private readonly ILockRepository _lockQueries;
    private readonly ILockDisplayService _onlineModuleQueries;
    private readonly IBlocklistQueries _blocklistsQueries;
    private readonly IDispatcherHelper _dispatcherHelper;

    [ObservableProperty] private string? _automationId;
    [ObservableProperty] private ActionItem? _description;
    /// <summary>
    /// Makes Initialize a one-time load; it is set only after the master list has been filled.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Callback supplied from outside the page, invoked with true whenever at least one lock in the
    /// master list is selected.
    /// </summary>
    [ObservableProperty] private Action<bool>? _isNextEnabledHandler;
    [ObservableProperty] private bool _isPinnedPage;

    /// <summary>
    /// Filtered list shown to the user; it holds the same LockViewModel instances as the master
    /// list, so selecting a row here changes the master item too.
    /// </summary>
    [ObservableProperty] [NotNull] private ObservableCollection<LockViewModel>? _locks = [];
    /// <summary>
    /// Holds every loaded lock regardless of the current filter, so selected locks hidden by a
    /// search still count as selected.
    /// </summary>
    private readonly ObservableCollection<LockViewModel> _locksMasterCollection = [];

    /// <summary>
    /// Cache of lock summaries; it is filled only when empty, so a later load reuses it.
    /// </summary>
    [ObservableProperty] [NotNull] private ObservableCollection<TagCollection>? _cylinders = [];
    [ObservableProperty] private bool _isSelectAllChecked;
    [ObservableProperty] private string _nameLabel = CommonStrings.NameWithAsterisks;
    [ObservableProperty] private bool _isInformationBannerVisible;
    [ObservableProperty] private IReadOnlyList<StyledInlineItem> _locksWithoutBlocklistStyledWarning = [];
    [ObservableProperty] private Guid _pageId;

    public SelectLocksPageViewModel(
        ILockQueryService deviceQueries,
        ILockRepository lockQueries,
        ILockDisplayService onlineModuleQueries,
        IBlocklistQueries blocklistsQueries,
        IDispatcherHelper dispatcherHelper)
    {
        _deviceQueries = deviceQueries;
        _lockQueries = lockQueries;
        _onlineModuleQueries = onlineModuleQueries;
        _blocklistsQueries = blocklistsQueries;
        _dispatcherHelper = dispatcherHelper;
        PageTitle = SharedStrings.Devices;
        UserGuide = UserInterfaceConstants.ProgramDevicesWizardUserGuide;
    }

    /// <summary>
    /// A lock matches when any of the six text fields contains the search text, ignoring case; null
    /// fields never match.
    /// </summary>
    private static bool IsMatchForSearchParam(LockViewModel lockViewModel, string searchParam)
    {
        return ContainsIgnoreCase(lockViewModel.Name, searchParam) ||
               ContainsIgnoreCase(lockViewModel.ProductCode, searchParam) ||
               ContainsIgnoreCase(lockViewModel.State, searchParam) ||
               ContainsIgnoreCase(lockViewModel.SerialNumber, searchParam) ||
               ContainsIgnoreCase(lockViewModel.PremiseName, searchParam) ||
               ContainsIgnoreCase(lockViewModel.Placement, searchParam);
    }

    private static bool ContainsIgnoreCase(string? source, string value)
    {
        return source != null && source.Contains(value, StringComparison.OrdinalIgnoreCase);
    }

    #region IxneZoWizardPageBase Implementation

    /// <summary>
    /// Counts selections in the master list, so locks hidden by the current filter still make the
    /// page count as updated.
    /// </summary>
    public override bool IsPageUpdated()
    {
        return GetSelectedLocks().Count > 0;
    }

    public override async Task Initialize()
    {
        if (_isInitialized)
        {
            return;
        }

        Description = new ActionItem
        {
            Text = ProgramLocksStrings.SelectLocksPageDescription
        };

        _locksMasterCollection.Clear();
        var devicesWhatCanBeProgrammed = await _deviceQueries.GetDevicesPage(new PaginationQueryParameters());
        // Devices with a null lock id are excluded. Their count drives the banner: 10 devices with
        // 7 lock ids give a warning about 3.
        var locksWhatCanBeProgrammed = devicesWhatCanBeProgrammed.Where(x => x.GetLockId() != null).ToList();
        SetLocksWithoutBlocklistStyledWarning(devicesWhatCanBeProgrammed.Count - locksWhatCanBeProgrammed.Count);

        var locks = locksWhatCanBeProgrammed.Select(deviceWhatCanBeProgrammed => new LockViewModel
        {
            Id = deviceWhatCanBeProgrammed.GetOwnerId(),
            BlocklistId = deviceWhatCanBeProgrammed.GetLockId(),
            Name = deviceWhatCanBeProgrammed.GetOwnerName(),
            Placement = deviceWhatCanBeProgrammed.GetNote(),
            NewestVersionId = deviceWhatCanBeProgrammed.GetDeviceId(),
            // The newest version's work is a first programming only for a lock never programmed.
            HasBeenProgrammed = deviceWhatCanBeProgrammed.GetWorkKind() != WorkType.Program,
            LockType = deviceWhatCanBeProgrammed.GetDeviceKind(),
            ProductCode = deviceWhatCanBeProgrammed.GetLockName(),
            SerialNumber = deviceWhatCanBeProgrammed.GetRemarks(),
            PremiseName = deviceWhatCanBeProgrammed.GetPremise().Name,
            State = deviceWhatCanBeProgrammed.GetDisplayState().GetStateText(),
            WorkType = deviceWhatCanBeProgrammed.GetWorkKind(),
            DeviceStatus = deviceWhatCanBeProgrammed.GetDeviceStatus()
        }).ToList();

        // Product codes are taken from the snapshot before any assignment, so an S50 lock with a
        // blank code is offered choices, and one with a code is matched by name.
        var unitLocks = locks.Where(x => x.LockType == DeviceType.S50).ToList();
        var unitLocksWithoutProductCode = unitLocks.Where(x => string.IsNullOrWhiteSpace(x.ProductCode)).ToList();
        if (unitLocks.Count > 0)
        {
            // Summaries are fetched only while the cache is empty.
            if (Cylinders.Count == 0)
            {
                var productCodes = await _lockQueries.GetLockSummaries();
                foreach (var productCode in productCodes)
                {
                    Cylinders.Add(productCode);
                }
            }

            // Only tags whose scope list holds C50Type1 or Maximus become cylinder options; the
            // Hybrid and Maximus flags also come from the scope list.
            var cylinders = Cylinders
                .Where(x => x.ScopeList.Contains("C50Type1") || x.ScopeList.Contains("Maximus"))
                .Select(x => new CylinderViewModel
                {
                    Name = x.LabelText,
                    IsHybrid = x.ScopeList.Contains("Hybrid"),
                    IsMaximus = x.ScopeList.Contains("Maximus")
                }).ToList();

            // ToDictionary throws ArgumentException if two options share a LabelText.
            var productCodeMap = cylinders.ToDictionary(k => k.Name, v => v);
            // A lock whose code matches no option keeps SelectedProductCode unset and gets no
            // selectable list.
            unitLocks.Where(x => !string.IsNullOrEmpty(x.ProductCode) && productCodeMap.ContainsKey(x.ProductCode)).ToList().ForEach(x =>
            {
                x.SelectedProductCode = productCodeMap[x.ProductCode!];
            });

            foreach (var unitLock in unitLocksWithoutProductCode)
            {
                // Every lock without a code shares the same option list instance.
                unitLock.SelectableProductCodes = cylinders;
            }
        }

        // Removing before adding leaves exactly one subscription, even if this code runs again.
        _locksMasterCollection.CollectionChanged -= LockCollectionChanged;
        _locksMasterCollection.CollectionChanged += LockCollectionChanged;

        // Locks are added after subscribing, so LockCollectionChanged hooks each lock's
        // IsSelectedChanged event.
        locks.ForEach(x => _locksMasterCollection.Add(x));
        // A new collection is assigned, so the property change notification rebinds the view to
        // the full list.
        Locks = new ObservableCollection<LockViewModel>(_locksMasterCollection);

        _isInitialized = true;
        await base.Initialize();
    }

    #endregion

    public List<LockViewModel> GetSelectedLocks()
    {
        return _locksMasterCollection.Where(x => x.IsSelected).ToList();
    }

    /// <summary>
    /// Finds the master item by Id and copies the selection onto it. An unknown Id is ignored, and
    /// with duplicate Ids only the first match changes.
    /// </summary>
    public void ChangeLockSelection(LockViewModel lockViewModel)
    {
        var itemToUpdate = _locksMasterCollection.FirstOrDefault(x => x.Id == lockViewModel.Id);
        if (itemToUpdate is null)
        {
            return;
        }

        itemToUpdate.IsSelected = lockViewModel.IsSelected;
    }

    public async Task UpdateSelectedLockInformationForSummary()
    {
        var selectedLocks = GetSelectedLocks();
        // Only locks with a blocklist id but no name yet are looked up. Distinct ids mean three
        // locks sharing one group cost a single query.
        var blocklistIds = selectedLocks
            .Where(x => x.BlocklistId != null && string.IsNullOrEmpty(x.BlocklistName))
            .Select(x => x.BlocklistId!.Value)
            .Distinct()
            .ToList();

        if (blocklistIds.Count > 0)
        {
            var blocklistsMap = new Dictionary<Guid, string?>();
            foreach (var blocklistId in blocklistIds)
            {
                // Groups are queried one at a time, awaiting each before the next.
                var blocklist = await _blocklistsQueries.GetBlocklistGroup(blocklistId);
                blocklistsMap[blocklistId] = blocklist.Name;
            }

            var locksWithMissingBlocklists = selectedLocks.Where(x => x.BlocklistId != null && string.IsNullOrEmpty(x.BlocklistName));
            foreach (var lockWithMissingBlocklist in locksWithMissingBlocklists)
            {
                if (blocklistsMap.TryGetValue(lockWithMissingBlocklist.BlocklistId!.Value, out var blocklistName))
                {
                    lockWithMissingBlocklist.BlocklistName = blocklistName;
                }
            }
        }

        // A null Features list marks a lock not yet looked up. Once a list is assigned, later
        // calls skip that lock, and lock types other than the three handled cases keep an empty
        // list.
        var unitLocksWhatCanBeProgrammedWithFeatures = selectedLocks.Where(lockViewModel => lockViewModel.Features == null).ToList();
        if (unitLocksWhatCanBeProgrammedWithFeatures.Count > 0)
        {
            foreach (var lockViewModel in unitLocksWhatCanBeProgrammedWithFeatures)
            {
                lockViewModel.Features = new List<string>();
                switch (lockViewModel.LockType)
                {
                    case DeviceType.S50:
                    case DeviceType.S50StandAloneReader:
                        // IsVisible carries the newest version's audit-trail collection flag.
                        var lockFeatures = await _lockQueries.GetLockById(lockViewModel.Id);
                        if (lockFeatures.IsVisible && !lockViewModel.Features.Contains(DevicesStrings.CollectsAuditTrails))
                        {
                            lockViewModel.Features.Add(DevicesStrings.CollectsAuditTrails);
                        }
                        break;
                    case DeviceType.OnlineModule:
                        // The fourth item is the newest version's audit-trail collection flag.
                        var unitFeatures = await _onlineModuleQueries.GetDisplayDeviceState(lockViewModel.Id);
                        if (unitFeatures.Item4 && !lockViewModel.Features.Contains(DevicesStrings.CollectsAuditTrails))
                        {
                            lockViewModel.Features.Add(DevicesStrings.CollectsAuditTrails);
                        }
                        break;
                }
            }
        }
    }

    #region RelayCommand

    [RelayCommand]
    private async Task Search(string? param)
    {
        // The filter runs on a thread-pool task; FilterLocks returns to the UI dispatcher because
        // Locks is bound to the view.
        await Task.Factory.StartNew(() => FilterLocks(param));
    }

    /// <summary>
    /// Keeps the per-lock selection subscriptions in step with the master list: added locks are
    /// hooked and removed ones unhooked.
    /// </summary>
    private void LockCollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (e.NewItems != null)
        {
            foreach (LockViewModel lockViewModel in e.NewItems)
            {
                lockViewModel.IsSelectedChanged += OnLockIsSelectedChanged;
            }
        }

        if (e.OldItems != null)
        {
            foreach (LockViewModel lockViewModel in e.OldItems)
            {
                lockViewModel.IsSelectedChanged -= OnLockIsSelectedChanged;
            }
        }
    }

    /// <summary>
    /// Each selection change recomputes the count from the master list, so the Next callback and
    /// the subtitle reflect locks hidden by the filter too.
    /// </summary>
    private void OnLockIsSelectedChanged(object? sender, EventArgs e)
    {
        var selectedLocks = GetSelectedLocks();
        IsNextEnabledHandler?.Invoke(selectedLocks.Count != 0);

        UpdatePageSubTitle(selectedLocks.Count);
    }

    /// <summary>
    /// 0 gives the no-devices text, 1 the single-device text with no formatting, and 5 formats the
    /// plural text with 5.
    /// </summary>
    private void UpdatePageSubTitle(int count)
    {
        string subtitle;
        switch (count)
        {
            case 0:
                subtitle = DevicesStrings.NoDevices;
                break;
            case 1:
                subtitle = SharedStrings.DeviceWithCount;
                break;
            default:
                subtitle = string.Format(SharedStrings.DevicesWithCount, count);
                break;
        }

        PageSubTitle = subtitle;
    }

    private void FilterLocks(string? searchParam)
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            // The existing collection is refilled in place, so the bound view keeps the same
            // instance.
            Locks.Clear();
            // A null, empty or whitespace search shows every lock.
            if (string.IsNullOrWhiteSpace(searchParam))
            {
                _locksMasterCollection.ToList().ForEach(x => Locks.Add(x));
            }
            else
            {
                _locksMasterCollection.Where(x => IsMatchForSearchParam(x, searchParam)).ToList().ForEach(x => Locks.Add(x));
            }
        });
    }

    [RelayCommand]
    private void SelectAll(bool isChecked)
    {
        // Only locks visible under the current filter change. With 3 of 10 shown, 3 are toggled,
        // and each change raises IsSelectedChanged and updates the Next state.
        Locks.ToList().ForEach(x => x.IsSelected = isChecked);
    }

    #endregion

    /// <summary>
    /// Generated property-change hook: the banner shows exactly when the warning has content.
    /// </summary>
    partial void OnLocksWithoutBlocklistStyledWarningChanged(IReadOnlyList<StyledInlineItem> value)
    {
        IsInformationBannerVisible = value.Count > 0;
    }

    private void SetLocksWithoutBlocklistStyledWarning(int locksWithoutBlocklistCount)
    {
        // A count of zero or less leaves the warning as it was; it starts empty, so the banner
        // starts hidden.
        if (locksWithoutBlocklistCount <= 0)
        {
            return;
        }

        // A count above 1 picks the plural wording for both parts, and exactly 1 picks the
        // singular.
        var part1 = locksWithoutBlocklistCount > 1 ? ProgramLocksStrings.LockBlocklistMissingWarning_Part1_Multi : ProgramLocksStrings.LockBlocklistMissingWarning_Part1_Single;
        var part2 = locksWithoutBlocklistCount > 1 ? ProgramLocksStrings.LockBlocklistMissingWarning_Part2_Multi : ProgramLocksStrings.LockBlocklistMissingWarning_Part2_Single;

        // The warning reads as the count in bold, the first part, the rights name in bold, then
        // the second part, with a null second part treated as empty.
        var styledText = TextBuilder.Create()
            .AddStrong($"{locksWithoutBlocklistCount} ")
            .AddPlainText($"{part1} ")
            .AddStrong($"{UserRightStrings.ManageKeyBlockingGroups} ")
            .AddPlainText(part2 ?? string.Empty)
            .ToReadOnlyList();

        LocksWithoutBlocklistStyledWarning = styledText;
    }
}
