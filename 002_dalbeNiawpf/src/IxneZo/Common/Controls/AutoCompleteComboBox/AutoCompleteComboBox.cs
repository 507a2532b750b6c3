/*
 * An editable WPF combo box that filters and sorts its items as the user types. When ItemsSource
 * is set, the source's default collection view gets a filter chosen by FilterType, and that filter
 * matches each IDataEntity's Name against the shared _searchText field. Sorting goes through a
 * reflection-based comparer keyed on SortPropertyName. Text input and Backspace or Delete key-ups
 * rebuild _searchText from the text and caret, then refresh the view so the filter runs again.
 * Loading and becoming visible resize the template's arrow path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.Common.Controls.AutoCompleteComboBox;

public class AutoCompleteComboBox : ComboBox
{
    public static readonly DependencyProperty SortPropertyNameProperty =
        DependencyProperty.Register(nameof(SortPropertyName), typeof(string),
            typeof(AutoCompleteComboBox),
            new PropertyMetadata("Name", OnSortPropertyChanged));

    public static readonly DependencyProperty FilterTypeProperty =
        DependencyProperty.Register(nameof(FilterType), typeof(AutoCompleteFilterType),
            typeof(AutoCompleteComboBox),
            new PropertyMetadata(AutoCompleteFilterType.FilterAny));

    public static readonly DependencyProperty UseNaturalSortProperty =
        DependencyProperty.Register(nameof(UseNaturalSort), typeof(bool),
            typeof(AutoCompleteComboBox),
            new PropertyMetadata(true, OnUseNaturalSortChanged));

    private const double ArrowSize = 10;

    private static readonly IComparer AutoCompleteComboBoxComparer = Comparer<IDataEntity>.Create((x, y) =>
    {
        var comparer = new NaturalStringComparer(CultureInfo.CurrentCulture, true);
        return comparer.Compare(x?.Name, y?.Name);
    });

    private static readonly Thickness ArrowMargin = new(0, 0, 6, 0);
    private ICollectionView _collectionView;

    /// <summary>
    /// While this is null, both filters let every item through. Typing sets it, and the filter
    /// lambdas read it on each Refresh.
    /// </summary>
    private string _searchText;

    public AutoCompleteComboBox()
    {
        // Built-in text search is turned off so that matching comes from the view's filter alone.
        IsTextSearchEnabled = false;
        IsEditable = true;
        StaysOpenOnEdit = true;

        // The panel only virtualizes item containers when CanContentScroll is true.
        ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(VirtualizingStackPanel)));
        SetValue(ScrollViewer.CanContentScrollProperty, true);

        // An implicit ComboBox style does not apply to a subclass, so a new style is based on it.
        // FindResource throws if no such resource exists.
        var baseStyle = Application.Current.FindResource(typeof(ComboBox)) as Style;
        Style = new Style(typeof(AutoCompleteComboBox), baseStyle);

        Loaded += OnLoaded;
        IsVisibleChanged += OnIsVisibleChanged;
    }

    public string SortPropertyName
    {
        get => (string)GetValue(SortPropertyNameProperty);
        set => SetValue(SortPropertyNameProperty, value);
    }

    public bool UseNaturalSort
    {
        get => (bool)GetValue(UseNaturalSortProperty);
        set => SetValue(UseNaturalSortProperty, value);
    }

    public AutoCompleteFilterType FilterType
    {
        get => (AutoCompleteFilterType)GetValue(FilterTypeProperty);
        set => SetValue(FilterTypeProperty, value);
    }


    private static void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is AutoCompleteComboBox comboBox)
        {
            ApplyArrowStyle(comboBox);
        }
    }

    private static void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is bool isVisible && isVisible)
        {
            if (sender is AutoCompleteComboBox comboBox)
            {
                // The arrow search is deferred to Loaded priority so the template's visual tree
                // exists when the search runs.
                comboBox.Dispatcher.BeginInvoke(new Action<AutoCompleteComboBox>(ApplyArrowStyle),
                    DispatcherPriority.Loaded, comboBox);
            }
        }
    }

    private static void ApplyArrowStyle(AutoCompleteComboBox comboBox)
    {
        // If the template has no Path named "arrow", the combo box is left unchanged.
        var path = UiFinder.FindChild<System.Windows.Shapes.Path>(comboBox, "arrow");
        if (path == null) return;

        path.Width = ArrowSize;
        path.Height = ArrowSize;
        path.Margin = ArrowMargin;
    }

    private static void OnSortPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not AutoCompleteComboBox comboBox) return;

        // Before ItemsSource is set there is no view to sort; OnItemsSourceChanged calls
        // SetupSorting later.
        if (comboBox._collectionView is not ListCollectionView) return;

        SetupSorting(comboBox);
    }

    private static void OnUseNaturalSortChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not AutoCompleteComboBox comboBox) return;

        if (comboBox._collectionView == null) return;

        if (!(bool)e.NewValue) return;

        SetupSorting(comboBox);
    }

    private static void SetupSorting(AutoCompleteComboBox comboBox)
    {
        if (comboBox is { _collectionView: ListCollectionView collectionView })
        {
            if (comboBox.UseNaturalSort)
            {
                // On a ListCollectionView, CustomSort takes precedence over SortDescriptions.
                collectionView.CustomSort = comboBox.GetComparer();
            }
        }
    }

    /// <summary>
    /// Does a depth-first, pre-order search: each child is tested, then its subtree, before the
    /// next sibling. Returns null when no descendant of type T exists.
    /// </summary>
    private static T GetChildOfType<T>(DependencyObject depObj) where T : DependencyObject
    {
        if (depObj == null) return null;

        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
        {
            var child = VisualTreeHelper.GetChild(depObj, i);

            if (child is T result) return result;

            var childOfChild = GetChildOfType<T>(child);
            if (childOfChild is T result1) return result1;
        }

        return null;
    }

    protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
    {
        if (newValue == null)
        {
            _collectionView = null;
            base.OnItemsSourceChanged(oldValue, newValue);
            return;
        }

        // The default view is shared by every binding to the same source collection, so the filter
        // set here affects those bindings too.
        _collectionView = (CollectionView)CollectionViewSource.GetDefaultView(newValue);
        var collectionView = _collectionView;

        // Example with _searchText "ab": FilterAny keeps "Cab" and "Abc", while FilterStartsWith
        // keeps only "Abc". Items that are not IDataEntity are hidden once _searchText is
        // non-null. Any other FilterType keeps the view's existing filter.
        Predicate<object> filter = FilterType switch
        {
            AutoCompleteFilterType.FilterAny => item =>
            {
                return _searchText == null ||
                       item is IDataEntity dataEntity &&
                       dataEntity.Name.Contains(_searchText, StringComparison.OrdinalIgnoreCase);
            },
            AutoCompleteFilterType.FilterStartsWith => item =>
            {
                return _searchText == null ||
                       item is IDataEntity dataEntity &&
                       dataEntity.Name.StartsWith(_searchText, StringComparison.OrdinalIgnoreCase);
            },
            _ => _collectionView.Filter
        };

        collectionView.Filter = filter;
        SetupSorting(this);

        base.OnItemsSourceChanged(oldValue, newValue);
    }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
        // The dropdown is opened on every keystroke so that the filtered list is shown.
        IsDropDownOpen = true;

        if (string.IsNullOrEmpty(Text))
        {
            if (string.IsNullOrEmpty(e.Text))
            {
                // Setting ItemsSource to the view re-enters OnItemsSourceChanged, which reinstalls
                // the filter and sort on it.
                ItemsSource = _collectionView;
            }
            else
            {
                _searchText = e.Text;
            }
        }
        else
        {
            // PreviewTextInput runs before the character reaches Text, so the expected text is
            // built by inserting at the caret. For example, Text "ac" with caret 1 and input "b"
            // gives "abc". With the caret at 0, only the typed character is used.
            var textBox = GetChildOfType<TextBox>(this);
            int? selectionStartIndex = textBox?.CaretIndex;

            // If no inner TextBox is found, the method returns without refreshing the view.
            if (!selectionStartIndex.HasValue) return;

            _searchText = selectionStartIndex > 0
                ? Text.Insert(selectionStartIndex.Value, e.Text)
                : e.Text;
        }

        _collectionView?.Refresh();
    }

    protected override void OnPreviewKeyUp(KeyEventArgs e)
    {
        // Key-up fires after the deletion has been applied, so Text already holds the shortened
        // value that becomes the search text.
        if (e.Key == Key.Back || e.Key == Key.Delete)
        {
            SelectedItem = null;
            IsDropDownOpen = true;
            _searchText = Text;
        }
        else
        {
            return;
        }

        _collectionView?.Refresh();
    }

    private IComparer GetComparer()
    {
        var propertyName = SortPropertyName;
        // SortPropertyName is captured when the comparer is built; OnSortPropertyChanged rebuilds
        // it. The property is looked up by reflection on every comparison, and an item without
        // that property compares as a null string.
        return Comparer<IDataEntity>.Create((x, y) =>
        {
            var comparer = new NaturalStringComparer(CultureInfo.CurrentCulture, true);
            var xValue = x?.GetType().GetProperty(propertyName)?.GetValue(x)?.ToString();
            var yValue = y?.GetType().GetProperty(propertyName)?.GetValue(y)?.ToString();
            return comparer.Compare(xValue, yValue);
        });
    }
}
