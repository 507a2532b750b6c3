/*
 * Tracks the locks shown on a blocklist group page and lets the user assign the selected ones to
 * another group. Locks is an observable list: any change to it, or to any property of this view
 * model, recomputes Description from the lock count. Each selection change copies the list
 * control's selection into each lock's IsSelected flag, then recomputes the assign label, the
 * per-lock warnings and whether assigning is enabled. Choosing a group raises
 * AssignSelectedDevicesToBlocklist and then moves the locks that carry a warning to the end of the
 * list. The subscriptions made in the constructor are removed again by Dispose or
 * DisposeEventListeners.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public partial class ManageBlocklistGroupPageViewModel : BlocklistGroupListControlPageBase, IDisposable
{
	private readonly IMessenger _messenger;

	public event EventHandler<AssignSelectedDevicesToBlocklistGroup>? AssignSelectedDevicesToBlocklist;
	
	[ObservableProperty] 
	private BlocklistGroupSelectionViewModel? _selectedBlocklistGroup;
	[ObservableProperty] 
	private ObservableCollection<SelectableLockViewModel> _locks = [];
	private ObservableCollection<BlocklistGroupSelectionViewModel> _availableBlocklists;
	[ObservableProperty] 
	private string _name = string.Empty;
	[ObservableProperty]
	private bool _isAssignEnabled;
	[ObservableProperty]
	private bool _isWarningVisible;
	[ObservableProperty]
	private string _assignToText;
	[ObservableProperty] 
	private IReadOnlyList<JaldaTra.Application.Services.StyledInlineItem> _assignToWarnings = [];

	public ManageBlocklistGroupPageViewModel(ObservableCollection<BlocklistGroupSelectionViewModel> availableBlocklists, IMessenger messenger)
	{
		_messenger = messenger;
		_availableBlocklists = availableBlocklists;
		// The constructor calls UpdateAssignToText so the label and enabled state are set before
		// any selection has happened.
		Locks.CollectionChanged += LocksOnCollectionChanged;
		PropertyChanged += OnPropertyChanged;
		UpdateAssignToText();
	}
	
	/// <summary>
	/// This builds a new collection on every read. The first entry is the "without blocklist
	/// groups" option, and BlocklistGroupSelectedOption maps an option with that entry's Id to a
	/// null group id.
	/// </summary>
	public ObservableCollection<BlocklistGroupSelectionViewModel> SelectableBlocklistGroups
	{
		get
		{
			var withoutBlocklistsOption =
				new BlocklistGroupSelectionViewModel(Guid.Empty, BlocklistGroupsStrings.WithoutBlocklistGroups);
			List<BlocklistGroupSelectionViewModel> finalList = [withoutBlocklistsOption, .. _availableBlocklists];
			return new(finalList);
		}
	}

	/// <summary>
	/// Same value as PageId, under a group-specific name.
	/// </summary>
	public Guid BlocklistGroupId => PageId;

	public override void UpdatePrimaryLabel(string label)
	{
		Name = label;
	}

	partial void OnNameChanged(string value)
	{
		PageTitle = value;
	}

	public void AddLocks(List<LockWithDetails> locks)
	{
		// New indices continue from the current count. For example, with 3 locks already present
		// and 2 new ones added, the new locks get indices 3 and 4. Locks that are already present,
		// compared with Equals, are skipped, and new entries start unselected.
		int index = Locks.Count;
		foreach (var item in locks.Where(item => !Locks.Any(x => x.Lock?.Equals(item) == true)))
		{
			Locks.Add(new SelectableLockViewModel(item, false, index++));
		}
	}

	public void RemoveLocks(List<LockWithDetails> selectedLocks)
	{
		foreach (var selectedLock in selectedLocks)
		{
			// Locks are matched by Id here, not by equality. An Id that is not in the list gives
			// null, and removing null leaves Locks unchanged.
			var selectableLock = Locks.FirstOrDefault(selectableLock=> selectableLock.Lock?.Id.Equals(selectedLock.Id) == true);
			Locks.Remove(selectableLock!);
		}
	}

	public void BlocklistGroupSelectedOption(BlocklistGroupSelectionViewModel option)
	{
		// With no locks, no event is raised and nothing is reordered.
		if (Locks.Count == 0)
		{
			return;
		}

		// The handler is copied to a local so it cannot become null between the check and the
		// call.
		var handler = AssignSelectedDevicesToBlocklist;
		if (handler is not null)
		{
			var eventArgs = new AssignSelectedDevicesToBlocklistGroup
			{
				SelectedDevices = Locks.Where(o => o.IsSelected).ToList(),
				BlocklistGroupId = option.Id != SelectableBlocklistGroups.First().Id ? option.Id : null,
			};

			handler(this, eventArgs);
		}

		// These are the selected locks that are not Programmed. Removing them and adding them back
		// puts them at the end of the list, unselected, with new indices. Each removal and each
		// add also refreshes Description.
		var locksWithWarning = Locks.Where(l => l.IsWarningVisible).Select(l => l.Lock!).ToList();
		RemoveLocks(locksWithWarning);
		AddLocks(locksWithWarning);
	}

	public void DisposeEventListeners()
	{
		Locks.CollectionChanged -= LocksOnCollectionChanged;
		PropertyChanged -= OnPropertyChanged;
	}

	/// <summary>
	/// Disposing only removes the event subscriptions. There is no finalizer work.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (!disposing)
		{
			return;
		}

		DisposeEventListeners();
	}
	
	private void LocksOnCollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
	{
		RefreshDescription();
	}
	
	private void RefreshDescription()
	{
		Description = Locks.Count != 0 ? string.Format(SharedStrings.DevicesWithCount, Locks.Count) : DevicesStrings.NoDevices;
	}

	/// <summary>
	/// This runs on every property change of this view model, not only changes to lock-related
	/// properties.
	/// </summary>
	private void OnPropertyChanged(object? sender, 
		System.ComponentModel.PropertyChangedEventArgs e)
	{
		RefreshDescription();
	}
	
	[RelayCommand]
	void SelectionChanged(SelectionChangedEventArgs e)
	{
		// This mirrors the control's selection into the lock view models first, because both
		// updates that follow read IsSelected.
		foreach (SelectableLockViewModel addedItem in e.AddedItems.Cast<SelectableLockViewModel>())
		{
			addedItem.IsSelected = true;
		}
		
		foreach (SelectableLockViewModel removedItem in e.RemovedItems.Cast<SelectableLockViewModel>())
		{
			removedItem.IsSelected = false;
		}

		UpdateAssignToText();
		UpdateWarning();
	}

	private void UpdateWarning()
	{
		// The warning text is fixed and is rebuilt on each selection change.
		AssignToWarnings = TextBuilder.Create()
			.AddPlainText(BlocklistGroupsStrings.DevicesCannotBeReassigned)
			.ToReadOnlyList();
	}

	private void UpdateAssignToText()
	{
		// With 5 locks selected and 3 of them Programmed, the label reads "(3/5)" and the warning
		// shows. With none Programmed, assign is disabled and the plain label is used.
		var total = Locks.Count(l => l.IsSelected);
		var selected = Locks.Count(l => l.Lock.DisplayDeviceState == DisplayDeviceState.Programmed && l.IsSelected);
		foreach (var l in Locks)
		{
			l.IsWarningVisible = l.IsSelected && l.Lock.DisplayDeviceState != DisplayDeviceState.Programmed;
		}
		IsWarningVisible = total != selected;
		IsAssignEnabled = selected > 0;
		AssignToText = IsAssignEnabled
			? selected == total ? $"{BlocklistGroupsStrings.AssignTo} ({total})" : $"{BlocklistGroupsStrings.AssignTo} ({selected}/{total})"
			: BlocklistGroupsStrings.AssignTo;
	}

	[RelayCommand]
	void AssignToBlocklistGroup(SelectionChangedEventArgs args)
	{
		// The popup is closed even when no group was picked. Only the first added item is used as
		// the chosen group.
		IsPopupOpen = false;

		BlocklistGroupSelectionViewModel? selected = null;

		if (args.AddedItems.Count > 0)
		{
			selected = args.AddedItems[0] as BlocklistGroupSelectionViewModel;
		}

		if (selected != null)
		{
			BlocklistGroupSelectedOption(selected);
		}

		SelectedBlocklistGroup = null;
	}

	[RelayCommand]
	void AssignButton()
	{
		// When assigning is enabled this command does nothing. The group is applied through
		// AssignToBlocklistGroup.
		if (!IsAssignEnabled)
		{
			_messenger.Send(new ShowWizardSnackbarMessage(BlocklistGroupsStrings.NoValidDevicesSelected));
		}
	}
	
}
