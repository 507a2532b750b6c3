/*
 * Builds a row of page markers for a dialog: whenever ItemCount or CurrentPage changes, Items is
 * cleared and refilled with one entry per page, tagged visited, current or not visited. A change
 * of ItemCount always rebuilds as if page 0 were current, so to mark a later page CurrentPage must
 * change after ItemCount is set.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.DialogControls;

/// <summary>
/// Interaction logic for DialogPageIndicator.xaml
/// </summary>
internal partial class DialogPageIndicator : UserControl
{
	public static readonly DependencyProperty ItemCountProperty = DependencyProperty.Register("ItemCount", typeof(int), typeof(DialogPageIndicator), new PropertyMetadata(0, OnItemCountChanged));
	public static readonly DependencyProperty CurrentPageProperty = DependencyProperty.Register("CurrentPage", typeof(int), typeof(DialogPageIndicator), new PropertyMetadata(0, OnCurrentPageChanged));

	private ObservableCollection<DialogPageIndicatorItem> _items;
	public DialogPageIndicator()
	{
		InitializeComponent();
		// Items is replaced only here; later rebuilds clear and refill this same collection, so
		// bindings to it get Clear and Add notifications instead of a new instance.
		Items = new ObservableCollection<DialogPageIndicatorItem>();
	}

	public event PropertyChangedEventHandler PropertyChanged;

	public int ItemCount
	{
		get { return (int)GetValue(ItemCountProperty); }
		set { SetValue(ItemCountProperty, value); }
	}

	public int CurrentPage
	{
		get { return (int)GetValue(CurrentPageProperty); }
		set { SetValue(CurrentPageProperty, value); }
	}

	public ObservableCollection<DialogPageIndicatorItem> Items
	{
		get => _items;
		private set
		{
			_items = value;
			OnPropertyChanged(nameof(Items));
		}
	}

	private static void OnCurrentPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is DialogPageIndicator indicator)
		{
			indicator.RegenerateItems(indicator.CurrentPage);
		}
	}

	private static void OnItemCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is DialogPageIndicator indicator)
		{
			// Ignores the CurrentPage property and marks the first page as current.
			indicator.RegenerateItems(0);
		}
	}

	protected virtual void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Example: ItemCount 4 with currentPage 2 gives Visited, Visited, Current, NotVisited. With
	/// ItemCount 0 the list stays empty.
	/// </summary>
	private void RegenerateItems(int currentPage)
	{
		Items.Clear();
		if (ItemCount == 0)
		{
			return;
		}
		for (int i = 0; i < currentPage; i++)
		{
			Items.Add(new DialogPageIndicatorItem(DialogPageIndicatorItemType.VisitedPage));
		}
		Items.Add(new DialogPageIndicatorItem(DialogPageIndicatorItemType.CurrentPage));
		for (int i = currentPage + 1; i < ItemCount; i++)
		{
			Items.Add(new DialogPageIndicatorItem(DialogPageIndicatorItemType.NotVisitedPage));
		}
	}
}
