/*
 * Backs a searchable multi-select control in which items move between an available list and a
 * selected list, and each move is mirrored into the search provider's selected-id set when a
 * provider is given. Typing search text opens the popup and calls SearchItems, which records the
 * text and refreshes a filtered, name-sorted view of the available items. The filter sets the
 * status text and visibility flags itself, so each refresh also updates the status shown.
 * Subclasses must call SetupAvailableItemsCollectionView to install the sort and filter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Application.Common;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

// ReSharper disable InconsistentNaming
// ReSharper disable UseStringInterpolation

namespace dalbeNia.wpf.IxneZo.Common.Controls.EditableMultiItemSelector;

public abstract partial class EditableMultiItemSelectorViewModelBase<TData, TSearchProvider> : ObservableValidatorBase
	where TData : IDataEntity
{
	/// <summary>
	/// Null when the parameterless constructor is used; selection changes then update only the two
	/// collections.
	/// </summary>
	protected readonly IPageReader<List<TSearchProvider>>? SearchProvider;
	protected readonly int MaxSearchResults;

	#region Fields

	[ObservableProperty]
	private bool _initialSearchDone;

	[ObservableProperty]
	private ObservableCollection<TData> _availableItems = [];

	[ObservableProperty]
	private ICollectionView _availableItemsCollectionView;

	[ObservableProperty]
	private ObservableCollection<TData> _selectedItems = [];

	[ObservableProperty]
	private bool _isPopupOpen;

	[ObservableProperty]
	private bool _isProgressBarVisible;

	[ObservableProperty]
	private bool _isStatusTextVisible;

	[ObservableProperty]
	private bool _isStatusVisible;

	[ObservableProperty]
	private string _statusText = string.Empty;

	[RegexBasedInputValidation(RegexValidationType.Default)]
	[ObservableProperty]
	private string _searchText = string.Empty;

	[ObservableProperty]
	private string? _previousSearchText;

	/// <summary>
	/// One lock is shared by both collections so WPF synchronizes access to them under the same
	/// object.
	/// </summary>
	private readonly object _refreshLock = new();

	#endregion

	#region Events

	public event EventHandler<TData>? ItemAdded;
	public event EventHandler<TData>? ItemRemoved;

	#endregion

	#region Constructors

	protected EditableMultiItemSelectorViewModelBase()
	{
		BindingOperations.EnableCollectionSynchronization(AvailableItems, _refreshLock);
		BindingOperations.EnableCollectionSynchronization(SelectedItems, _refreshLock);

		// The view wraps the collection instance present now, so a later replacement of
		// AvailableItems is not seen by it.
		AvailableItemsCollectionView = CollectionViewSource.GetDefaultView(_availableItems);
	}

	protected EditableMultiItemSelectorViewModelBase(IPageReader<List<TSearchProvider>> searchProvider, int maxSearchResults)
	{
		SearchProvider = searchProvider;
		MaxSearchResults = maxSearchResults;

		AvailableItemsCollectionView = CollectionViewSource.GetDefaultView(_availableItems);

		BindingOperations.EnableCollectionSynchronization(AvailableItems, _refreshLock);
		BindingOperations.EnableCollectionSynchronization(SelectedItems, _refreshLock);
	}

	#endregion

	#region Commands

	[RelayCommand]
	private void ItemSelected(SelectionChangedEventArgs args)
	{
		// Only the first added item is handled; an empty addition or an item that is not a TData
		// is ignored.
		if (args.AddedItems.Count <= 0 || args.AddedItems[0] is not TData item)
		{
			return;
		}

		SelectItem(item);
		ItemAdded?.Invoke(this, item);
	}

	[RelayCommand]
	private void RemoveItem(TData item)
	{
		SelectedItems.Remove(item);
		AvailableItems.Add(item);

		SearchProvider?.GetSelectedIds().Remove(item.Id);

		ItemRemoved?.Invoke(this, item);
	}

	[RelayCommand]
	private void OpenClosePopup()
	{
		IsPopupOpen = !IsPopupOpen;
	}

	#endregion

	#region Property changes

	partial void OnIsPopupOpenChanging(bool value)
	{
		if (value)
		{
			SearchItems(SearchText);
		}
	}

	/// <summary>
	/// This runs before the field changes, so if it opens the popup, the search that triggers still
	/// sees the old SearchText; OnSearchTextChanged then searches the new value.
	/// </summary>
	partial void OnSearchTextChanging(string value)
	{
		IsPopupOpen = !string.IsNullOrEmpty(value);
	}

	partial void OnSearchTextChanged(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return;
		}

		SearchItems(value);
	}

	#endregion

	#region Methods

	protected virtual Task SearchItems(string searchText)
	{
		// After the first search, repeating the same text returns early with no refresh; for
		// example, reopening the popup with "ab" already searched does nothing.
		if (InitialSearchDone && searchText == PreviousSearchText)
		{
			return Task.CompletedTask;
		}

		PreviousSearchText = searchText;
		InitialSearchDone = true;
		StatusText = CommonStrings.Searching;
		IsProgressBarVisible = true;
		IsStatusVisible = true;
		IsStatusTextVisible = true;

		// Refresh reruns the filter for every item, which decides the final status text and
		// visibility.
		AvailableItemsCollectionView.Refresh();
		IsProgressBarVisible = false;

		return Task.CompletedTask;
	}

	protected void SelectItem(TData item)
	{
		if (SelectedItems.Contains(item))
		{
			return;
		}

		SelectedItems.Add(item);
		AvailableItems.Remove(item);

		SearchProvider?.GetSelectedIds().Add(item.Id);
	}

	protected void SetupAvailableItemsCollectionView()
	{
		if (AvailableItemsCollectionView is ListCollectionView listView)
		{
			listView.CustomSort = Comparer<TData>.Create((x, y) =>
				StringComparer.Create(CultureInfo.CurrentCulture, true).Compare(x.Name, y.Name));
		}

		AvailableItemsCollectionView.Filter = item =>
		{
			if (item is not TData data)
			{
				return false;
			}

			if (SelectedItems.Contains(data))
			{
				return false;
			}

			// Empty text shows every unselected item and hides the status.
			if (string.IsNullOrEmpty(SearchText))
			{
				IsStatusVisible = false;
				return true;
			}

			if (string.IsNullOrWhiteSpace(SearchText))
			{
				StatusText = CommonStrings.NoResults;
				return false;
			}

			// This is a substring match that ignores case, so "ell" matches "Hello".
			if (data.Name.IndexOf(SearchText, StringComparison.InvariantCultureIgnoreCase) == -1)
			{
				StatusText = CommonStrings.NoResults;
				return false;
			}

			// Any match hides the status, so the no-results text set by non-matching items stays
			// visible only when nothing matches.
			IsStatusVisible = false;
			return true;
		};
	}

	#endregion
}
