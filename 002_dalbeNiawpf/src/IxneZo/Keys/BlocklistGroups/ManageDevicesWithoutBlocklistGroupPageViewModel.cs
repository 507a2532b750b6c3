/*
 * Backs a pinned page that lists devices without a blocklist group and lets the user assign the
 * selected ones to an existing group or to a new one. The injected group collection is mirrored
 * into SelectableBlocklistGroups, with an add-new entry always placed first and the list rebuilt
 * whenever the source changes. OpenPopup checks that devices are selected before opening the
 * popup. Picking an entry runs AssignToBlocklistGroup, which raises BlocklistGroupSelected with a
 * snapshot of the selected devices. Page-change events and this object's own property changes keep
 * the icon, description and button text in step with the device counts.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Messages;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public partial class ManageDevicesWithoutBlocklistGroupPageViewModel : BlocklistGroupListControlPageBase, IDisposable
{
    /// <summary>
    /// Created fresh for each instance and used only for the add-new entry, so that entry can be
    /// told apart from real groups by Id.
    /// </summary>
    private readonly Guid _addNewSelectionId = Guid.NewGuid();
    
    private const string DefaultIcon =
        "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/alert.svg";
    
    private readonly ObservableCollection<BlocklistGroupSelectionViewModel> _availableBlocklists;
    
    private readonly IMessenger _messenger;
    
    [ObservableProperty]
    private LockListSelectorControlViewModel _deviceSelectorViewModel;

    [ObservableProperty]           string _assignToBlocklistGroupButtonText = BlocklistGroupsStrings.AssignToKeyBlockingGroup;
    [ObservableProperty]           BlocklistGroupSelectionViewModel? _selectedBlocklistGroup;
    public event EventHandler<AssignSelectedDevicesToBlocklistGroup>? BlocklistGroupSelected;

    public ManageDevicesWithoutBlocklistGroupPageViewModel(ObservableCollection<BlocklistGroupSelectionViewModel> availableBlocklists, LockListSelectorControlViewModel lockList, IMessenger messenger)
    {
        _messenger = messenger;
        _availableBlocklists = availableBlocklists;
        availableBlocklists.CollectionChanged += AvailableBlocklistsOnCollectionChanged;
        _deviceSelectorViewModel = lockList;
        lockList.PageChanged += LockListOnPageChanged;
        PropertyChanged += OnPropertyChanged;
        // Capacity is one more than the source count because the add-new entry comes first; with 3
        // groups the list holds 4 items.
        var blocklistGroups = new List<BlocklistGroupSelectionViewModel>(1 + availableBlocklists.Count)
        {
            new(_addNewSelectionId, BlocklistGroupsStrings.AddNewBlocklistGroup),
        };

        foreach (var list in availableBlocklists)
        {
            blocklistGroups.Add(list);
        }
        
        SelectableBlocklistGroups = new ObservableCollection<BlocklistGroupSelectionViewModel>(blocklistGroups);
        PageTitle = BlocklistGroupsStrings.WithoutBlocklistGroups;
        IsPinnedPage = true;
    }
    
    public ObservableCollection<BlocklistGroupSelectionViewModel> SelectableBlocklistGroups { get; private set; }

    public override void UpdatePrimaryLabel(string label)
    {
    }

    [RelayCommand]
    public void OpenPopup()
    {
        // With nothing selected, the popup stays closed and a snackbar tells the user to select at
        // least one device.
        if (DeviceSelectorViewModel.SelectedLockListViewModel.Locks.Count == 0)
        {
            _messenger.Send(new ShowWizardSnackbarMessage(BlocklistGroupsStrings.SelectAtLeastOneDevice));
            return;
        }
        
        IsPopupOpen = true;
    }

    public void BlocklistGroupSelectedOption(BlocklistGroupSelectionViewModel option)
    {
        // Returns silently when no devices are selected or nobody handles the event, so handlers
        // always get a non-empty device list.
        if (DeviceSelectorViewModel.SelectedLockListViewModel.Locks.Count == 0)
        {
            return;
        }

        if (BlocklistGroupSelected == null)
        {
            return;
        }

        // ToList copies the selected devices, so later selection changes do not alter the list in
        // the event args. The add-new entry maps to a null group id, and any other entry passes
        // its own Id.
        BlocklistGroupSelected(this, new AssignSelectedDevicesToBlocklistGroup()
        {
            SelectedDevices = DeviceSelectorViewModel.SelectedLockListViewModel.Locks.ToList(),
            BlocklistGroupId = option.Id == _addNewSelectionId ? null : option.Id
        });
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Unsubscribes from the selector and disposes it, so the selector is not usable after this
    /// view model is disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        DeviceSelectorViewModel.PageChanged -= OnDeviceSelectorSelectionChanged;
        DeviceSelectorViewModel.Dispose();
    }
    
    private void AvailableBlocklistsOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Builds a new collection with the add-new entry first, the same way the constructor does.
        // The explicit notification is needed because the property has a plain private setter.
        var blocklistGroups = new List<BlocklistGroupSelectionViewModel>(1 + _availableBlocklists.Count)
        {
            new(_addNewSelectionId, BlocklistGroupsStrings.AddNewBlocklistGroup),
        };

        foreach (var file in _availableBlocklists)
        {
            blocklistGroups.Add(file);
        }

        SelectableBlocklistGroups =
            new ObservableCollection<BlocklistGroupSelectionViewModel>(blocklistGroups);
        OnPropertyChanged(nameof(SelectableBlocklistGroups));
    }

    private void LockListOnPageChanged(object? sender, EventArgs e)
    {
        RefreshPageTitle();
    }
    

    private void OnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        RefreshPageTitle();
    }

    private void RefreshPageTitle()
    {
        // If both lists are empty, the icon is cleared and the no-devices text is shown without
        // the warning style. Otherwise, 2 available plus 3 selected gives a description formatted
        // with 5.
        if (DeviceSelectorViewModel.AvailableLockListViewModel.Locks.Count == 0 && DeviceSelectorViewModel.SelectedLockListViewModel.Locks.Count == 0)
        {
            Icon = string.Empty;
            Description = string.Format(DevicesStrings.NoDevices); 
            ShowWarningDescription = false;
            return;
        }
        
        Icon = DefaultIcon;
        var total = DeviceSelectorViewModel.AvailableLockListViewModel.Locks.Count + DeviceSelectorViewModel.SelectedLockListViewModel.Locks.Count;
        Description = string.Format(JaldaTra.Shared.SharedStrings.DevicesWithCount, total);
        ShowWarningDescription = true;
    }
    
    [RelayCommand]
    private void AssignToBlocklistGroup(SelectionChangedEventArgs args)
    {
        // The popup closes before any check, so it closes even when nothing valid was picked.
        IsPopupOpen = false;

        if (args.AddedItems.Count <= 0)
        {
            // SelectedBlocklistGroup is cleared on every path, so no entry stays selected after a
            // choice.
            SelectedBlocklistGroup = null;
            return;
        }
        
        if (args.AddedItems[0] is not BlocklistGroupSelectionViewModel selectedItem)
        {
            SelectedBlocklistGroup = null;
            return;
        }
        
        BlocklistGroupSelectedOption(selectedItem);
        SelectedBlocklistGroup = null;
    }

    /// <summary>
    /// Runs when a new selector is assigned through the property. It moves the count handler from
    /// the old selector to the new one.
    /// </summary>
    partial void OnDeviceSelectorViewModelChanged(LockListSelectorControlViewModel? oldValue, LockListSelectorControlViewModel newValue)
    {
        if (oldValue != null)
        {
            oldValue.PageChanged -= OnDeviceSelectorSelectionChanged;
        }

        newValue.PageChanged += OnDeviceSelectorSelectionChanged;
    }
    
    private void OnDeviceSelectorSelectionChanged(object? sender, EventArgs e)
    {
        var total = DeviceSelectorViewModel.AvailableLockListViewModel.Locks.Count +
                    DeviceSelectorViewModel.SelectedLockListViewModel.Locks.Count;
        Description = string.Format(JaldaTra.Shared.SharedStrings.DevicesWithCount, total);
        // With 0 selected, the button shows the plain assign text. With 4 selected, it shows the
        // count format filled with 4.
        AssignToBlocklistGroupButtonText =
            DeviceSelectorViewModel.SelectedLockListViewModel.Locks.Count == 0
                ? BlocklistGroupsStrings.AssignToKeyBlockingGroup
                : string.Format(BlocklistGroupsStrings.AssignCountToKeyBlockingGroup,
                    DeviceSelectorViewModel.SelectedLockListViewModel.Locks.Count);
    }
}
