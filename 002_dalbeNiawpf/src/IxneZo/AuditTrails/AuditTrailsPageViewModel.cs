/*
 * Drives an audit-trail search page: the user picks devices in a device selector and may set a
 * date range, Search asks the audit trail service for entries in descending order, and each entry
 * becomes a row view model appended to AuditTrailLogItems, which the grid reads through its
 * default collection view. The service keeps its query between calls, so LoadMoreAuditTrails
 * appends later batches and its HasAuditTrails result is copied into AreThereModeResults, until
 * Clear empties both the page and the service. The entries of the last search stay in _logs so
 * rows can be rebuilt on load or language change. Double-clicking a row opens a modal properties
 * window that steps through the same rows.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Domain.AuditLogs;
using JaldaTra.Domain.AuditLogs.Get;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

public partial class AuditTrailsPageViewModel : ManagerViewPageViewModelBase
{
    /// <summary>
    /// Passed to the device selector at construction; this class uses it nowhere else.
    /// </summary>
    private const int MaxSearchResultSize = 20;

    /// <summary>
    /// Shared with the device selector built in the constructor, and holds the query state that
    /// LoadMoreAuditTrails and HasAuditTrails read between calls.
    /// </summary>
    private readonly IAuditTrailService _auditLogQueries;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IWindowLocator _windowLocator;
    private readonly IErrorCodeHelper _errorCodeHelper;
    private readonly IDispatcherHelper _dispatcherHelper;
    private readonly IAuditLogAdditionalEventTypeToStringConverter _additionalEventTypeToStringConverter;

    [ObservableProperty] private AuditTrailDeviceItemViewModel? _selectedAuditTrailDeviceItemViewModel;
    [ObservableProperty] private ObservableCollection<AuditTrailDeviceItemViewModel> _deviceItemViewModels = new();
    [ObservableProperty] private ObservableCollection<AuditTrailLogItemViewModel> _auditTrailLogItems = new();

    /// <summary>
    /// Default view over AuditTrailLogItems, fetched again after each search or load;
    /// UpdateLocalization refreshes it only once it has been set.
    /// </summary>
    [ObservableProperty] private ICollectionView? _auditTrailLogItemsView;

    /// <summary>
    /// Set after Search and UserControlLoaded to true when no rows exist; ClearLinkClicked sets it
    /// back to false.
    /// </summary>
    [ObservableProperty] private bool _isNoResultsTestVisible;
    /// <summary>
    /// Starts true, turns false on Search, and Clear turns it back on.
    /// </summary>
    [ObservableProperty] private bool _isInitialTextVisible = true;
    [ObservableProperty] private bool _isHelpTextVisible = true;
    /// <summary>
    /// Mirrors the service's HasAuditTrails after each fetch; Clear sets it false without asking
    /// the service.
    /// </summary>
    [ObservableProperty] private bool _areThereModeResults;
    /// <summary>
    /// Set by LoadMoreAuditTrails and reset only by Clear.
    /// </summary>
    [ObservableProperty] private bool _isLoadMoreDataButtonClicked;
    [ObservableProperty] private bool _isScrollBarVisible;
    [ObservableProperty] private Thickness _loadMoreButtonMargin;

    /// <summary>
    /// Both dates go straight into the query as From and To; either one holding a value is enough
    /// for CanClear, so each change re-queries the Clear command.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ClearCommand))]
    private DateTime? _fromDate;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ClearCommand))]
    private DateTime? _toDate;

    [ObservableProperty] private AuditTrailsDeviceSelectorViewModel _deviceSelectorViewModel;

    /// <summary>
    /// Kept in a field so the next and previous handlers can reach the open dialog's view model; it
    /// stays set after the dialog closes.
    /// </summary>
    private AuditTrailsPropertiesViewModel? _auditTrailsPropertiesViewModel;

    [ObservableProperty] private string _auditTrailsText = SharedStrings.AuditTrails;
    [ObservableProperty] private string _groupBoxHeaderText = AuditTrailsStrings.GroupBoxHeader;
    [ObservableProperty] private string _requiredText = CommonStrings.Required;
    [ObservableProperty] private string _startDateText = CommonStrings.StartDate;
    [ObservableProperty] private string _endDateText = CommonStrings.EndDate;
    [ObservableProperty] private string _searchText = CommonStrings.Search;
    [ObservableProperty] private string _clearText = SharedStrings.Clear;
    [ObservableProperty] private string _auditTrailNameRelayTagText = AuditTrailsStrings.AuditTrailNameRelayTag;
    [ObservableProperty] private string _relayLockActivityText = AuditTrailsStrings.RelayLockActivity;
    [ObservableProperty] private string _timeStampText = CommonStrings.TimeStamp;
    [ObservableProperty] private string _ltsWarningTooltipText = AuditTrailsStrings.LtsWarningTooltip;
    [ObservableProperty] private string _deviceText = CommonStrings.Device;
    [ObservableProperty] private string _userText = SharedStrings.User;
    [ObservableProperty] private string _eventText = CommonStrings.Event;
    [ObservableProperty] private string _noAuditTrailsFoundText = CommonStrings.NoAuditTrailsFound;
    [ObservableProperty] private string _auditTrailsEnterSearchCriteriaText = CommonStrings.AuditTrailsEnterSearchCriteria;
    [ObservableProperty] private string _clearSearchCriteriaLinkText = CommonStrings.ClearSearchCriteria;
    [ObservableProperty] private string _openPropertiesMenuItemHeader = CommonStrings.OpenPropertiesMenuItem;

    /// <summary>
    /// Only ever set from false to true, by Search and LoadMoreAuditTrails, once any fetched entry
    /// is successful; Clear does not reset it.
    /// </summary>
    [ObservableProperty]
    private bool _showRlTagLegend;

    /// <summary>
    /// Entries from the latest Search; LoadMoreAuditTrails keeps its batches out of this list. Null
    /// until the first search, which the conversion treats as nothing to add.
    /// </summary>
    private IList<AuditTrailLogEntry?>? _logs;

    public AuditTrailsPageViewModel(IAuditTrailService auditLogQueries,
                                    IWindowLocator windowLocator,
                                    IViewModelLocator viewModelLocator,
                                    IMessenger messenger,
                                    IErrorCodeHelper errorCodeHelper,
                                    IDispatcherHelper dispatcherHelper,
                                    ILocalizationService localizationService,
                                    IAuditLogAdditionalEventTypeToStringConverter auditLogAdditionalEventTypeToStringConverter)
        : base(messenger,
               localizationService,
               Constants.AuditTrailsTabId)
    {
        _auditLogQueries = auditLogQueries;
        _windowLocator = windowLocator;
        _viewModelLocator = viewModelLocator;
        _dispatcherHelper = dispatcherHelper;
        _errorCodeHelper = errorCodeHelper;
        _additionalEventTypeToStringConverter = auditLogAdditionalEventTypeToStringConverter;

        // The selector gets the same service instance, so device lookups and page searches go
        // through one object.
        DeviceSelectorViewModel = new AuditTrailsDeviceSelectorViewModel(_auditLogQueries, MaxSearchResultSize);

        // Lets WPF bindings read AuditTrailLogItems while it changes on another thread, provided
        // writers take the same RefreshLock.
        BindingOperations.EnableCollectionSynchronization(AuditTrailLogItems, RefreshLock);
    }
    
    /// <summary>
    /// Enabled only while at least one device is selected.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanSearch))]
    public virtual async Task Search()
    {
        IsInitialTextVisible = false;
        DeviceSelectorViewModel.SearchText = string.Empty;

        // Rows are cleared first because the conversion below only appends.
        AuditTrailLogItems.Clear();

        // Each selected device's Id becomes a string in the query; two selected devices give a
        // two-element list.
        var parameters = new AuditTrailsQueryParameters(DeviceSelectorViewModel.SelectedItems.Select(a => a.Id.ToString()).ToList())
        {
            From = FromDate,
            To = ToDate,
            Order = OrderBy.Desc,
            Limit = UserInterfaceConstants.DefaultAuditTrailsItemLimit
        };

        // Stored so UserControlLoaded and UpdateLocalization can rebuild rows from these same
        // entries.
        _logs = await _auditLogQueries.GetAuditTrails(parameters);

        if (!ShowRlTagLegend)
        {
            // Entries are dereferenced without a null check, so the returned list must hold no
            // null items here.
            ShowRlTagLegend = _logs.Any(a => a!.IsSuccessful);
        }

        AreThereModeResults = _auditLogQueries.HasAuditTrails();

        ConvertLogEntriesToAuditTrailLogItems(_logs);

        // The view is taken after filling so the grid's binding gets a refreshed view of the new
        // rows.
        AuditTrailLogItemsView = CollectionViewSource.GetDefaultView(AuditTrailLogItems);
        AuditTrailLogItemsView.Refresh();

        IsNoResultsTestVisible = !AuditTrailLogItems.Any();
    }

    /// <summary>
    /// Appends rows built from _logs to whatever AuditTrailLogItems already holds; before any
    /// search nothing is added.
    /// </summary>
    [RelayCommand]
    public virtual async Task UserControlLoaded()
    {
        AreThereModeResults = _auditLogQueries.HasAuditTrails();

        ConvertLogEntriesToAuditTrailLogItems(_logs);
        
        AuditTrailLogItemsView = CollectionViewSource.GetDefaultView(AuditTrailLogItems);
        AuditTrailLogItemsView.Refresh();

        IsNoResultsTestVisible = !AuditTrailLogItems.Any();
    }

    /// <summary>
    /// Fetches the service's next batch for its stored query and appends it after the rows already
    /// shown.
    /// </summary>
    [RelayCommand]
    public virtual async Task LoadMoreAuditTrails()
    {
        // Load more audit trails
        var logs = await _auditLogQueries.GetAllAuditTrails();

        if (!ShowRlTagLegend)
        {
            ShowRlTagLegend = logs.Any(a => a!.IsSuccessful);
        }

        ConvertLogEntriesToAuditTrailLogItems(logs);

        AreThereModeResults = _auditLogQueries.HasAuditTrails();

        IsLoadMoreDataButtonClicked = true;
    }

    /// <summary>
    /// Re-reads every label from the string resources, then rebuilds rows so text set in
    /// PopulateAuditTrailLogItems, such as the relay name tag, is produced again.
    /// </summary>
    public override void UpdateLocalization()
    {
        AuditTrailsText = SharedStrings.AuditTrails;
        GroupBoxHeaderText = AuditTrailsStrings.GroupBoxHeader;
        RequiredText = CommonStrings.Required;
        StartDateText = CommonStrings.StartDate;
        EndDateText = CommonStrings.EndDate;
        SearchText = CommonStrings.Search;
        ClearText = SharedStrings.Clear;
        AuditTrailNameRelayTagText = AuditTrailsStrings.AuditTrailNameRelayTag;
        RelayLockActivityText = AuditTrailsStrings.RelayLockActivity;
        TimeStampText = CommonStrings.TimeStamp;
        LtsWarningTooltipText = AuditTrailsStrings.LtsWarningTooltip;
        DeviceText = CommonStrings.Device;
        UserText = SharedStrings.User;
        EventText = CommonStrings.Event;
        NoAuditTrailsFoundText = CommonStrings.NoAuditTrailsFound;
        AuditTrailsEnterSearchCriteriaText = CommonStrings.AuditTrailsEnterSearchCriteria;
        ClearSearchCriteriaLinkText = CommonStrings.ClearSearchCriteria;
        OpenPropertiesMenuItemHeader = CommonStrings.OpenPropertiesMenuItem;

        AuditTrailLogItemsView?.Refresh();

        if (_logs is not null)
        {
            // The clear-and-fill is queued on a worker task that hands it to the dispatcher, so it
            // may finish after this method and base.UpdateLocalization return.
            Task.Factory.StartNew(() =>
            {
                _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
                {
                    AuditTrailLogItems.Clear();
                    PopulateAuditTrailLogItems(_logs);
                });
            });
        }

        base.UpdateLocalization();
    }

    /// <summary>
    /// Refreshing the tab resets the search completely instead of re-running it.
    /// </summary>
    public override Task Refresh()
    {
        Clear();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Builds one row per entry and appends it; device name and premises come from the selected
    /// device whose Id equals the entry's Actor.Code, falling back to empty strings when no
    /// selected device matches.
    /// </summary>
    private void PopulateAuditTrailLogItems(IList<AuditTrailLogEntry?> logs)
    {
        foreach (var storedEntryLogDto in logs)
        {
            // Linear search over the selected devices for each entry; 50 entries and 3 devices
            // cost up to 150 comparisons.
            var auditTrailDeviceItemViewModel = DeviceSelectorViewModel.SelectedItems.FirstOrDefault(a => a.Id.Equals(storedEntryLogDto.Actor.Code));

            // Subject and Context may be null and are guarded, but Actor is dereferenced directly,
            // so every entry must carry one; KeyType stays null for an Unknown key type.
            var auditTrailLogItemViewModel = new AuditTrailLogItemViewModel(storedEntryLogDto.Actor.Code)
            {
                Event = EnumToStringConverter.Convert(storedEntryLogDto.EventType, storedEntryLogDto.AdditionalEventTypes, storedEntryLogDto.Subject?.KeyType),
                EventType = storedEntryLogDto.EventType,
                Properties = storedEntryLogDto.AdditionalEventTypes,
                DeviceEventIdentifier = storedEntryLogDto.Actor.Height,
                SerialNumber = storedEntryLogDto.Actor.Width.ToString(),
                PremisesName = auditTrailDeviceItemViewModel?.PremisesName ?? string.Empty,
                TimeStamp = storedEntryLogDto.OccurredAt,
                RelayNumber = storedEntryLogDto.Context?.Count,
                DeviceName = auditTrailDeviceItemViewModel?.Name ?? string.Empty,
                NameTags = storedEntryLogDto.IsSuccessful ? [AuditTrailsStrings.AuditTrailNameRelayTag] : [],
                ErrorCode = _errorCodeHelper.ErrorCodeToString(storedEntryLogDto.Details),
                Note = _additionalEventTypeToStringConverter.Convert(storedEntryLogDto.AdditionalEventTypes),
                Label = storedEntryLogDto.Subject?.Label ?? string.Empty,
                ProductCode = storedEntryLogDto.Actor.Name,
                IsRelayLogEntry = storedEntryLogDto.IsSuccessful,
                UserName = storedEntryLogDto.UserName,
                KeyEventIdentifier = storedEntryLogDto.Subject?.Id ?? 0,
                KeyType = storedEntryLogDto.Subject != null &&
                          storedEntryLogDto.Subject.KeyType != KeyType.Unknown
                              ? EnumToStringConverter.Convert(storedEntryLogDto.Subject.KeyType)
                              : null
            };

            // Key fob entries that are not successful relay entries get the LTS warning icon;
            // successful ones carry the relay name tag instead.
            if (storedEntryLogDto.Subject?.KeyType == KeyType.KeyFob && !auditTrailLogItemViewModel.IsRelayLogEntry)
            {
                auditTrailLogItemViewModel.IsLtsWarningIconVisible = true;
            }

            // A null KeyInfo does not match KeyType.Unknown, so this applies only when key info is
            // present with no key type. Such entries fall back to relay 1 when they carry no relay
            // info.
            if (storedEntryLogDto.Subject?.KeyType == KeyType.Unknown)
            {
                auditTrailLogItemViewModel.RelayNumber = storedEntryLogDto.Context?.Count ?? 1;
            }

            AuditTrailLogItems.Add(auditTrailLogItemViewModel);
        }
    }

    /// <summary>
    /// Appends to AuditTrailLogItems without clearing it. Callers that need a fresh list clear it
    /// first, as Search does. Null logs, as before any search has run, add no rows.
    /// </summary>
    private void ConvertLogEntriesToAuditTrailLogItems(IList<AuditTrailLogEntry?>? logs)
    {
        if (logs is not null)
        {
            PopulateAuditTrailLogItems(logs);
        }

        // Re-read after every conversion, including when logs is null.
        AreThereModeResults = _auditLogQueries.HasAuditTrails();
    }

    /// <summary>
    /// Selection changes affect both CanSearch and CanClear, so both commands are re-queried on the
    /// UI thread; the help text shows only while no device is selected.
    /// </summary>
    private void SelectedDevicesOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        IsHelpTextVisible = !DeviceSelectorViewModel.SelectedItems.Any();

        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
        {
            ClearCommand.NotifyCanExecuteChanged();
            SearchCommand.NotifyCanExecuteChanged();
        });
    }

    /// <summary>
    /// Detaches the page's change handlers from itself and the selector so they stop running once
    /// the control leaves the view.
    /// </summary>
    [RelayCommand]
    private void UserControlUnloaded()
    {
        PropertyChanged -= OnPropertyChanged;
        DeviceSelectorViewModel.PropertyChanged -= OnPropertyChanged;
        DeviceSelectorViewModel.SelectedItems.CollectionChanged -= SelectedDevicesOnCollectionChanged;
    }

    /// <summary>
    /// Also hides the no-results text, and calls Clear directly without going through CanClear.
    /// </summary>
    [RelayCommand]
    private void ClearLinkClicked()
    {
        IsNoResultsTestVisible = false;
        Clear();
    }

    /// <summary>
    /// Takes the raw mouse event and opens properties for the grid's current item; other sources
    /// and non-row items are ignored.
    /// </summary>
    [RelayCommand]
    private void ItemDoubleClicked(object param)
    {
        if (param is not MouseButtonEventArgs p)
        {
            return;
        }

        if (p.Source is not DataGrid grid)
        {
            return;
        }

        var auditTrailLogItem = grid.CurrentItem as AuditTrailLogItemViewModel;

        if (auditTrailLogItem is not null)
        {
            OpenProperties(auditTrailLogItem);
        }
    }

    /// <summary>
    /// Shows a modal properties window for one row and lets it walk AuditTrailLogItems through the
    /// next and previous handlers.
    /// </summary>
    [RelayCommand]
    private void OpenProperties(AuditTrailLogItemViewModel selectedItem)
    {
        var window = _windowLocator.ResolveWindow<AuditTrailsProperties>();

        _auditTrailsPropertiesViewModel = _viewModelLocator.Resolve<AuditTrailsPropertiesViewModel>();
        _auditTrailsPropertiesViewModel.Initialize(selectedItem);

        _auditTrailsPropertiesViewModel.GoToNext += Properties_GoToNext;
        _auditTrailsPropertiesViewModel.GoToPrevious += Properties_GoToPrevious;

        // With a single row both flags are false, since that row is both First and Last; First and
        // Last throw on an empty list, so at least one row must exist.
        _auditTrailsPropertiesViewModel.CanGoPrevious = selectedItem != AuditTrailLogItems.First();
        _auditTrailsPropertiesViewModel.CanGoNext = selectedItem != AuditTrailLogItems.Last();

        window.Owner = Application.Current.MainWindow;
        window.DataContext = _auditTrailsPropertiesViewModel;
        
        // ShowDialog blocks until the window closes, so the handlers below are removed only after
        // navigation ends.
        window.ShowDialog();

        _auditTrailsPropertiesViewModel.GoToNext -= Properties_GoToNext;
        _auditTrailsPropertiesViewModel.GoToPrevious -= Properties_GoToPrevious;
    }

    /// <summary>
    /// Moves the dialog one row back, e.g. from index 3 to 2, then recomputes both flags; at index
    /// 0, or when the item is not in the list and IndexOf gives -1, nothing changes.
    /// </summary>
    private void Properties_GoToPrevious(object? sender, EventArgs e)
    {
        var selectedItem = _auditTrailsPropertiesViewModel?.SelectedAuditTrailLogItem;

        if (selectedItem is null)
        {
            return;
        }

        var selectedItemIndex = AuditTrailLogItems.IndexOf(_auditTrailsPropertiesViewModel!.SelectedAuditTrailLogItem);

        if (selectedItemIndex > 0)
        {
            _auditTrailsPropertiesViewModel.SelectedAuditTrailLogItem = AuditTrailLogItems[--selectedItemIndex];
            _auditTrailsPropertiesViewModel.CanGoPrevious = _auditTrailsPropertiesViewModel.SelectedAuditTrailLogItem != AuditTrailLogItems.First();
            _auditTrailsPropertiesViewModel.CanGoNext = _auditTrailsPropertiesViewModel.SelectedAuditTrailLogItem != AuditTrailLogItems.Last();
        }
    }

    /// <summary>
    /// Mirror of Properties_GoToPrevious; with 5 rows the move stops at index 4. An item not in the
    /// list gives -1, which passes the bound check and moves to row 0.
    /// </summary>
    private void Properties_GoToNext(object? sender, EventArgs e)
    {
        var selectedItem = _auditTrailsPropertiesViewModel?.SelectedAuditTrailLogItem;

        if (selectedItem is null)
        {
            return;
        }

        var selectedItemIndex = AuditTrailLogItems.IndexOf(_auditTrailsPropertiesViewModel!.SelectedAuditTrailLogItem);

        if (selectedItemIndex < AuditTrailLogItems.Count - 1)
        {
            _auditTrailsPropertiesViewModel.SelectedAuditTrailLogItem = AuditTrailLogItems[++selectedItemIndex];
            _auditTrailsPropertiesViewModel.CanGoNext = _auditTrailsPropertiesViewModel.SelectedAuditTrailLogItem != AuditTrailLogItems.Last();
            _auditTrailsPropertiesViewModel.CanGoPrevious = _auditTrailsPropertiesViewModel.SelectedAuditTrailLogItem != AuditTrailLogItems.First();
        }
    }

    /// <summary>
    /// IsBusy and SearchText both feed CanClear, so a change to either re-queries the Clear command
    /// on the UI thread.
    /// </summary>
    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case "IsBusy":
            case "SearchText":
            {
                _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
                {
                    ClearCommand.NotifyCanExecuteChanged();
                });

                break;
            }
        }
    }

    /// <summary>
    /// Clear is offered whenever any input or row differs from the reset state, but never while
    /// busy.
    /// </summary>
    private bool CanClear()
    {
        return !IsBusy &&
               (FromDate.HasValue ||
                ToDate.HasValue ||
                !string.IsNullOrEmpty(DeviceSelectorViewModel.SearchText) ||
                DeviceSelectorViewModel.SelectedItems.Any() ||
                AuditTrailLogItems.Any());
    }

    private bool CanSearch()
    {
        return DeviceSelectorViewModel.SelectedItems.Any();
    }

    /// <summary>
    /// Flags are set on the calling thread, while selector, collection and date changes go through
    /// the dispatcher.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanClear))]
    private void Clear()
    {
        IsLoadMoreDataButtonClicked = false;
        AreThereModeResults = false;
        IsInitialTextVisible = true;

        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
        {
            DeviceSelectorViewModel.SelectedItems.Clear();
            DeviceSelectorViewModel.AvailableItems.Clear();
            DeviceSelectorViewModel.SearchText = string.Empty;
            DeviceSelectorViewModel.PreviousSearchText = string.Empty;
            DeviceSelectorViewModel.InitialSearchDone = false;
        });

        // The query service's stored query and its next-page token are both emptied. A later
        // load-more then has nothing from the old search to continue.
        _auditLogQueries.ClearAuditTrails();

        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
        {
            SearchCommand.NotifyCanExecuteChanged();
            AuditTrailLogItems.Clear();
        
            // Nulling the dates also re-queries CanClear through their attributes.
            FromDate = null;
            ToDate = null;
        });
    }

    /// <summary>
    /// Moves the load-more button further from the right edge while a scroll bar shows: 32 instead
    /// of 18 on the right, with the bottom fixed at 12.
    /// </summary>
    partial void OnIsScrollBarVisibleChanged(bool value)
    {
        LoadMoreButtonMargin = value ? new Thickness { Right = 32, Bottom = 12 } : new Thickness { Right = 18, Bottom = 12 };
    }
}
