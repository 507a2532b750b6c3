/*
 * Wraps a data grid with paging, search state and a context menu, and exposes them as dependency
 * properties that a host view binds to. Paging events from the two paginator elements are
 * forwarded to the host's commands, while incoming Page and TotalCount values are pushed back into
 * Paginator. Columns are generated only for item properties that carry a DisplayAttribute, ordered
 * by that attribute's Order, and relabelled when a LanguageChangedMessage arrives. The loading,
 * no-data and no-search-results flags are recomputed whenever IsBusy, the data source or its
 * contents change. Custom mouse and key handlers keep an anchor index and a focused index to
 * provide Ctrl, Shift and range selection in extended mode.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Users;
using JaldaTra.Presentation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

internal partial class GenericDataGrid : INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Applied once to both Paginator and TokenizedPaginatorControl in InitializeDataGrid. It is
    /// separate from the PageSize dependency property, which defaults to 0 and has no change
    /// callback.
    /// </summary>
    private const int DefaultPaginatorItemsPerPage = 50;
    /// <summary>
    /// The identifiers are static readonly but are assigned in the static constructor, where each
    /// property's default value and change callback are set.
    /// </summary>
    public static readonly DependencyProperty IsNextPageButtonEnabledProperty;
    public static readonly DependencyProperty IsPreviousPageButtonEnabledProperty;

    public static readonly DependencyProperty ContextMenuSourceProperty;
    public static readonly DependencyProperty PageNumberChangedCommandProperty;
    public static readonly DependencyProperty PagedDataSourceProperty;
    public new static readonly DependencyProperty ContextMenuProperty;
    public static readonly DependencyProperty PageSizeChangedCommandProperty;
    public static readonly DependencyProperty PageAndPageSizeChangedCommandProperty;
    public static readonly DependencyProperty SearchCommandProperty;
    public static readonly DependencyProperty TotalCountProperty;
    public static readonly DependencyProperty PageProperty;
    public static readonly DependencyProperty IsBrowserSearchVisibleProperty;
    public static readonly DependencyProperty IsBusyProperty;
    public static readonly DependencyProperty NoDataTextProperty;
    public static readonly DependencyProperty SearchTextProperty;
    public static readonly DependencyProperty ClearSearchCriteriaCommandProperty;
    public static readonly DependencyProperty ClearSearchCriteriaHeaderProperty;
    public static readonly DependencyProperty UseTokenizedPaginatorProperty;

    public static readonly DependencyProperty NextPageCommandProperty;
    public static readonly DependencyProperty PreviousPageCommandProperty;
    public static readonly DependencyProperty PageSizeProperty;
    public static readonly DependencyProperty PaginatorLabelProperty;
    public static readonly DependencyProperty SearchHintTextProperty;
    public static readonly DependencyProperty LoadingTextProperty;

    public static readonly DependencyProperty PaginatorFirstPageToolTipProperty;
    public static readonly DependencyProperty PaginatorPreviousPageToolTipProperty;
    public static readonly DependencyProperty PaginatorNextPageToolTipProperty;
    public static readonly DependencyProperty PaginatorLastPageToolTipProperty;

    private bool _isInitialized = false;
    /// <summary>
    /// Anchor row for range selection, with -1 meaning no anchor. Plain and Ctrl clicks,
    /// Ctrl+Space, plain Space, plain Up/Down and Tab move it. Shift operations build a range from
    /// it and leave it where it is.
    /// </summary>
    private int _lastSelectedIndex = -1;
    /// <summary>
    /// Row that the custom navigation treats as focused. It can differ from the selection because
    /// Ctrl+Up/Down moves it without selecting. When it is -1, handlers fall back to the grid's
    /// SelectedIndex.
    /// </summary>
    private int _focusedIndex = -1;
    /// <summary>
    /// Backing fields for plain CLR properties that raise PropertyChanged. They are not dependency
    /// properties, and only UpdateVisibilityFlags writes them.
    /// </summary>
    private bool _isNoDataTextVisible;
    private bool _isLoadingTextVisible;
    private bool _isNoSearchResultsVisible;
    /// <summary>
    /// Read once when the instance is created. OnLanguageChanged refreshes the column headers but
    /// does not reassign this field.
    /// </summary>
    private readonly string _languageName = UserInterfaceConstants.LanguageName;

    /// <summary>
    /// Occurs when a property value of the control changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    #region Properties

    public string PaginatorLabel
    {
        get => (string)GetValue(PaginatorLabelProperty);
        set => SetValue(PaginatorLabelProperty, value);
    }

    public string PaginatorFirstPageToolTip
    {
        get => (string)GetValue(PaginatorFirstPageToolTipProperty);
        set => SetValue(PaginatorFirstPageToolTipProperty, value);
    }

    public string PaginatorPreviousPageToolTip
    {
        get => (string)GetValue(PaginatorPreviousPageToolTipProperty);
        set => SetValue(PaginatorPreviousPageToolTipProperty, value);
    }

    public string PaginatorNextPageToolTip
    {
        get => (string)GetValue(PaginatorNextPageToolTipProperty);
        set => SetValue(PaginatorNextPageToolTipProperty, value);
    }

    public string PaginatorLastPageToolTip
    {
        get => (string)GetValue(PaginatorLastPageToolTipProperty);
        set => SetValue(PaginatorLastPageToolTipProperty, value);
    }

    /// <summary>
    /// Registered with default 0 and no callback, so setting it has no effect on either paginator.
    /// </summary>
    public int PageSize
    {
        get => (int)GetValue(PageSizeProperty);
        set => SetValue(PageSizeProperty, value);
    }

    public string LoadingText
    {
        get => (string)GetValue(LoadingTextProperty);
        set => SetValue(LoadingTextProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the next page button is enabled.
    /// </summary>
    public bool IsNextPageButtonEnabled
    {
        get => (bool)GetValue(IsNextPageButtonEnabledProperty);
        set => SetValue(IsNextPageButtonEnabledProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the previous page button is enabled.
    /// </summary>
    public bool IsPreviousPageButtonEnabled
    {
        get => (bool)GetValue(IsPreviousPageButtonEnabledProperty);
        set => SetValue(IsPreviousPageButtonEnabledProperty, value);
    }

    /// <summary>
    /// Gets or sets the command to be executed when the previous page button is clicked.
    /// </summary>
    public IAsyncRelayCommand? PreviousPageCommand
    {
        get => (IAsyncRelayCommand?)GetValue(PreviousPageCommandProperty);
        set => SetValue(PreviousPageCommandProperty, value);
    }

    /// <summary>
    /// Registered with no callback. InitializePaginatorEventHandlers subscribes to both paginators
    /// whatever this value is.
    /// </summary>
    public bool UseTokenizedPaginator
    {
        get => (bool)GetValue(UseTokenizedPaginatorProperty);
        set => SetValue(UseTokenizedPaginatorProperty, value);
    }

    public string ClearSearchCriteriaHeader
    {
        get => (string)GetValue(ClearSearchCriteriaHeaderProperty);
        set => SetValue(ClearSearchCriteriaHeaderProperty, value);
    }

    /// <summary>
    /// The constructor assigns this command. It clears SearchText and then runs SearchCommand with
    /// an empty string.
    /// </summary>
    public RelayCommand ClearSearchCriteriaCommand
    {
        get => (RelayCommand)GetValue(ClearSearchCriteriaCommandProperty);
        set => SetValue(ClearSearchCriteriaCommandProperty, value);
    }

    public bool IsNoSearchResultsVisible
    {
        get => _isNoSearchResultsVisible;
        set
        {
            // The equality check suppresses PropertyChanged when the value is unchanged, so
            // bindings are notified only on a real change. The two setters below follow the same
            // pattern.
            if (value == _isNoSearchResultsVisible) return;
            _isNoSearchResultsVisible = value;
            OnPropertyChanged(nameof(IsNoSearchResultsVisible));
        }
    }

    public bool IsLoadingTextVisible
    {
        get => _isLoadingTextVisible;
        set
        {
            if (value == _isLoadingTextVisible) return;
            _isLoadingTextVisible = value;
            OnPropertyChanged(nameof(IsLoadingTextVisible));
        }
    }

    public bool IsNoDataTextVisible
    {
        get => _isNoDataTextVisible;
        set
        {
            if (value == _isNoDataTextVisible) return;
            _isNoDataTextVisible = value;
            OnPropertyChanged(nameof(IsNoDataTextVisible));
        }
    }

    /// <summary>
    /// Gets or sets the context menu of the data grid.
    /// </summary>
    public new ContextMenu? ContextMenu
    {
        // The new modifier hides the inherited ContextMenu with a separately registered property.
        // The menu that actually appears is built in ContextMenuSourceChanged and assigned to
        // GenericMaterialDesignDataGrid.ContextMenu, not to this property.
        get => (ContextMenu)GetValue(ContextMenuProperty);
        set => SetValue(ContextMenuProperty, value);
    }

    /// <summary>
    /// Gets or sets the source collection for the context menu.
    /// </summary>
    public ObservableCollection<GridContextMenuItem>? ContextMenuSource
    {
        // Assigning a different collection rebuilds the menu through ContextMenuSourceChanged.
        // Adding items to the current collection triggers no rebuild until
        // CheckContextMenuSelection or ClearContextMenu calls the callback directly.
        get => (ObservableCollection<GridContextMenuItem>?)GetValue(ContextMenuSourceProperty);
        set => SetValue(ContextMenuSourceProperty, value);
    }

    /// <summary>
    /// Gets or sets the command to be executed when the next page button is clicked.
    /// </summary>
    public IAsyncRelayCommand? NextPageCommand
    {
        get => (IAsyncRelayCommand?)GetValue(NextPageCommandProperty);
        set => SetValue(NextPageCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the command to be executed when the page number changes inside the pagination user control. Parameter
    /// is the new page number.
    /// </summary>
    public RelayCommand<int> PageNumberChangedCommand
    {
        // Executed by Paginator_PageChanged whenever Paginator raises PageRequested, with the
        // requested page number.
        get => (RelayCommand<int>)GetValue(PageNumberChangedCommandProperty);
        set => SetValue(PageNumberChangedCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the current search text.
    /// </summary>
    public string SearchText
    {
        get => (string)GetValue(SearchTextProperty);
        set => SetValue(SearchTextProperty, value);
    }

    /// <summary>
    /// Gets or sets the hint displayed in the search box.
    /// </summary>
    public string SearchHintText
    {
        get => (string)GetValue(SearchHintTextProperty);
        set => SetValue(SearchHintTextProperty, value);
    }

    /// <summary>
    /// Gets or sets the paginated data source to be displayed in the data grid.
    /// </summary>
    public IEnumerable? PagedDataSource
    {
        // Each new value passes through OnPagedDataSourceChanged, which moves the
        // CollectionChanged subscription to it and recomputes the visibility flags.
        get => (IEnumerable?)GetValue(PagedDataSourceProperty);
        set => SetValue(PagedDataSourceProperty, value);
    }

    /// <summary>
    /// Gets or sets the page size changed command.
    /// </summary>
    public RelayCommand<int> PageSizeChangedCommand
    {
        // Executed from the page-size events of both Paginator and TokenizedPaginatorControl.
        get => (RelayCommand<int>)GetValue(PageSizeChangedCommandProperty);
        set => SetValue(PageSizeChangedCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the command executed when the page and page size change at the same time.
    /// </summary>
    public RelayCommand<PageAndPageSizeChanged> PageAndPageSizeChangedCommand
    {
        get => (RelayCommand<PageAndPageSizeChanged>)GetValue(PageAndPageSizeChangedCommandProperty);
        set => SetValue(PageAndPageSizeChangedCommandProperty, value);
    }

    /// <summary>
    /// Gets a value indicating whether the data grid is busy.
    /// </summary>
    public bool IsBusy
    {
        // Changes run OnIsBusyChanged, which recomputes the loading, no-data and no-search-results
        // flags.
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);
    }

    /// <summary>
    /// Gets or sets the search command executed when search text is entered. Parameter is the search text.
    /// </summary>
    public IAsyncRelayCommand<string>? SearchCommand
    {
        get => (IAsyncRelayCommand<string>?)GetValue(SearchCommandProperty);
        set => SetValue(SearchCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the total count of items in the data source.
    /// </summary>
    public int TotalCount
    {
        // The change callback copies the value into Paginator.ItemCount and then jumps to the
        // first page, so any new total resets paging to page one.
        get => (int)GetValue(TotalCountProperty);
        set => SetValue(TotalCountProperty, value);
    }

    /// <summary>
    /// Gets or sets the current page number.
    /// </summary>
    public int Page
    {
        // Defaults to 1. PageChanged copies every new value into Paginator.CurrentPage, so the
        // flow is from the host into the paginator. Paginator reports user navigation through
        // PageRequested instead of writing Page.
        get => (int)GetValue(PageProperty);
        set => SetValue(PageProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the browser search is visible.
    /// </summary>
    public bool IsBrowserSearchVisible
    {
        get => (bool)GetValue(IsBrowserSearchVisibleProperty);
        set => SetValue(IsBrowserSearchVisibleProperty, value);
    }

    /// <summary>
    /// Gets or sets the text displayed when no data is present.
    /// </summary>
    public string NoDataText
    {
        get => (string)GetValue(NoDataTextProperty);
        set => SetValue(NoDataTextProperty, value);
    }

    /// <summary>
    /// Gets the name of the current user interface language.
    /// </summary>
    public string LanguageName => _languageName;

    #endregion

    #region Constructor

    /// <summary>
    /// Registers every dependency property. The defaults are: both page buttons enabled, Page 1,
    /// TotalCount 0, PageSize 0, IsBusy false, browser search hidden, and null for the strings and
    /// commands.
    /// </summary>
    static GenericDataGrid()
    {
        IsNextPageButtonEnabledProperty = DependencyProperty.Register(nameof(IsNextPageButtonEnabled), typeof(bool),
            typeof(GenericDataGrid), new PropertyMetadata(true));
        IsPreviousPageButtonEnabledProperty = DependencyProperty.Register(nameof(IsPreviousPageButtonEnabled), typeof(bool),
            typeof(GenericDataGrid), new PropertyMetadata(true));
        ContextMenuSourceProperty = DependencyProperty.Register(nameof(ContextMenuSource),
            typeof(ObservableCollection<GridContextMenuItem>), typeof(GenericDataGrid),
            new PropertyMetadata(new ObservableCollection<GridContextMenuItem>(), ContextMenuSourceChanged));
        PageNumberChangedCommandProperty = DependencyProperty.Register(nameof(PageNumberChangedCommand),
            typeof(RelayCommand<int>), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        // WPF does not call a change callback for a property's default value. This default
        // collection therefore never reaches OnPagedDataSourceChanged and gets no
        // CollectionChanged handler.
        PagedDataSourceProperty = DependencyProperty.Register(nameof(PagedDataSource), typeof(IEnumerable),
            typeof(GenericDataGrid), new PropertyMetadata(new ObservableCollection<object>(), OnPagedDataSourceChanged));
        ContextMenuProperty = DependencyProperty.Register(nameof(ContextMenu), typeof(ContextMenu),
            typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        PageSizeChangedCommandProperty = DependencyProperty.Register(nameof(PageSizeChangedCommand),
            typeof(RelayCommand<int>), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        PageAndPageSizeChangedCommandProperty = DependencyProperty.Register(nameof(PageAndPageSizeChangedCommand),
            typeof(RelayCommand<PageAndPageSizeChanged>), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        SearchCommandProperty = DependencyProperty.Register(nameof(SearchCommand), typeof(IAsyncRelayCommand<string>),
            typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        // TotalCountPropertyChangedCallback runs only when the value actually changes. Assigning
        // the same total again therefore does not reset the paginator to the first page.
        TotalCountProperty = DependencyProperty.Register(nameof(TotalCount), typeof(int), typeof(GenericDataGrid),
            new PropertyMetadata(0, TotalCountPropertyChangedCallback));
        PageProperty = DependencyProperty.Register(nameof(Page), typeof(int), typeof(GenericDataGrid),
            new PropertyMetadata(1, PageChanged));
        IsBrowserSearchVisibleProperty = DependencyProperty.Register(nameof(IsBrowserSearchVisible), typeof(bool),
            typeof(GenericDataGrid), new PropertyMetadata(false));
        IsBusyProperty = DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(GenericDataGrid),
            new PropertyMetadata(false, OnIsBusyChanged));
        NoDataTextProperty = DependencyProperty.Register(nameof(NoDataText), typeof(string), typeof(GenericDataGrid),
            new PropertyMetadata((object?)null));
        SearchTextProperty = DependencyProperty.Register(nameof(SearchText), typeof(string), typeof(GenericDataGrid),
            new PropertyMetadata((object?)null));
        ClearSearchCriteriaCommandProperty = DependencyProperty.Register(nameof(ClearSearchCriteriaCommand),
            typeof(RelayCommand), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        ClearSearchCriteriaHeaderProperty = DependencyProperty.Register(nameof(ClearSearchCriteriaHeader),
            typeof(string), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        UseTokenizedPaginatorProperty = DependencyProperty.Register(nameof(UseTokenizedPaginator), typeof(bool),
            typeof(GenericDataGrid), new PropertyMetadata(false));
        NextPageCommandProperty = DependencyProperty.Register(nameof(NextPageCommand), typeof(IAsyncRelayCommand),
            typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        PreviousPageCommandProperty = DependencyProperty.Register(nameof(PreviousPageCommand), typeof(IAsyncRelayCommand),
            typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        PageSizeProperty = DependencyProperty.Register(nameof(PageSize), typeof(int), typeof(GenericDataGrid),
            new PropertyMetadata(0));
        PaginatorLabelProperty = DependencyProperty.Register(nameof(PaginatorLabel), typeof(string),
            typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        SearchHintTextProperty = DependencyProperty.Register(nameof(SearchHintText), typeof(string),
            typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        LoadingTextProperty = DependencyProperty.Register(nameof(LoadingText), typeof(string),
            typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        PaginatorFirstPageToolTipProperty = DependencyProperty.Register(nameof(PaginatorFirstPageToolTip),
            typeof(string), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        PaginatorPreviousPageToolTipProperty = DependencyProperty.Register(nameof(PaginatorPreviousPageToolTip),
            typeof(string), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        PaginatorNextPageToolTipProperty = DependencyProperty.Register(nameof(PaginatorNextPageToolTip),
            typeof(string), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
        PaginatorLastPageToolTipProperty = DependencyProperty.Register(nameof(PaginatorLastPageToolTip),
            typeof(string), typeof(GenericDataGrid), new PropertyMetadata((object?)null));
    }

    /// <summary>
    /// InitializeComponent must run first, because it creates GenericMaterialDesignDataGrid,
    /// Paginator and TokenizedPaginatorControl, which the following lines use.
    /// </summary>
    public GenericDataGrid()
    {
        InitializeComponent();
        // Pointing the inner grid's DataContext at this control lets bindings inside it resolve
        // against the dependency properties declared here.
        GenericMaterialDesignDataGrid.DataContext = this;
        InitializePaginatorEventHandlers();

        // SearchText is cleared before the search runs, and the empty string is passed explicitly
        // rather than read back from SearchText. The command expects SearchCommand to have been
        // set by the host.
        ClearSearchCriteriaCommand = new RelayCommand(() =>
        {
            SearchText = string.Empty;
            SearchCommand!.Execute(string.Empty);
        });
        // Preview events reach these handlers before the DataGrid's own selection and navigation
        // logic. Setting Handled in them therefore suppresses the default behaviour for that
        // input.
        GenericMaterialDesignDataGrid.PreviewKeyDown += GenericMaterialDesignDataGrid_PreviewKeyDown;
        GenericMaterialDesignDataGrid.PreviewMouseLeftButtonDown += GenericMaterialDesignDataGrid_PreviewMouseLeftButtonDown;
        // WeakReferenceMessenger keeps only a weak reference to this recipient. Dispose
        // unregisters it explicitly so language changes stop reaching a disposed grid.
        WeakReferenceMessenger.Default.Register<LanguageChangedMessage>(this, OnLanguageChanged);
    }

    #endregion

    #region Methods

    /// <summary>
    /// The bool pattern only checks that the new value has the right type. UpdateVisibilityFlags
    /// reads IsBusy again rather than using e.NewValue.
    /// </summary>
    private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is GenericDataGrid grid && e.NewValue is bool _)
        {
            grid.UpdateVisibilityFlags();
        }
    }

    /// <summary>
    /// Moves the CollectionChanged handler from the old source to the new one, so only the current
    /// source can trigger updates. A source that does not implement INotifyCollectionChanged, such
    /// as a plain List, is not watched; its flags update only when PagedDataSource is replaced or
    /// IsBusy changes.
    /// </summary>
    private static void OnPagedDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is GenericDataGrid grid)
        {
            if (e.OldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= grid.PagedDataSource_CollectionChanged;
            }

            if (e.NewValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += grid.PagedDataSource_CollectionChanged;
            }

            grid.UpdateVisibilityFlags();
        }
    }

    /// <summary>
    /// Pushes the host's page number into Paginator without raising any command of this control.
    /// </summary>
    private static void PageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is GenericDataGrid grid)
        {
            grid.Paginator.CurrentPage = (int)e.NewValue;
        }
    }

    /// <summary>
    /// ItemCount is set before GoToFirstPageCommand runs, so the paginator moves to page one
    /// against the new total. For example, a total of 120 at 50 items per page gives three pages,
    /// and the view returns to the first of them.
    /// </summary>
    private static void TotalCountPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is GenericDataGrid grid)
        {
            grid.Paginator.ItemCount = (int)e.NewValue;
            grid.Paginator.GoToFirstPageCommand.Execute(null);
        }
    }

    /// <summary>
    /// Rebuilds the inner grid's context menu from scratch on every call. A null or empty source
    /// removes the menu entirely. The guard skips the rebuild while the inner grid has not been
    /// created yet.
    /// </summary>
    private static void ContextMenuSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is GenericDataGrid grid && grid.GenericMaterialDesignDataGrid is not null)
        {
            var source = (ObservableCollection<GridContextMenuItem>?)e.NewValue;

            if (source is null || source.Count <= 0)
            {
                grid.GenericMaterialDesignDataGrid.ContextMenu = null;

                return;
            }

            var contextMenu = new ContextMenu();

            // The item variable is declared inside the loop, so each menu command's closure
            // captures its own GridContextMenuItem and not the last one enumerated.
            using var enumerator = source.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var item = enumerator.Current;

                // The command reads the grid's SelectedItem when the menu entry is clicked, not
                // when the menu is built, so it always acts on the current selection.
                var menuItem = new MenuItem
                {
                    Header = item.Title,
                    Command = new RelayCommand(() =>
                    {
                        object? selectedItem = grid.GenericMaterialDesignDataGrid.SelectedItem;

                        // With a row selected, the row's public Id property is read by reflection
                        // as a nullable Guid and passed to AsyncAction. If there is no Id property
                        // or the value is null, neither action runs.
                        if (selectedItem is not null)
                        {
                            var itemType = selectedItem.GetType();
                            var property = itemType.GetProperty("Id");

                            if (property is null)
                                return;

                            Guid? value = (Guid?)property.GetValue(selectedItem);

                            if (value is null)
                                return;

                            if (value.GetValueOrDefault().GetType() != typeof(Guid))
                                return;

                            item.AsyncAction?.ExecuteAsync(value.Value);

                            return;
                        }

                        // Only reached when nothing is selected. The synchronous Action then runs
                        // with a null parameter.
                        item.Action?.Execute(null);
                    })
                };

                contextMenu.Items.Add(menuItem);
            }

            grid.GenericMaterialDesignDataGrid.ContextMenu = contextMenu;
        }
    }

    /// <summary>
    /// Takes the item type from the first generic type argument of the source's runtime type; for
    /// example, ObservableCollection&lt;DeviceItem&gt; yields DeviceItem. A non-generic source such
    /// as an array has no generic arguments, so the method returns null. Callers treat null as
    /// meaning the property has no DisplayAttribute.
    /// </summary>
    private static DisplayAttribute? GetDisplayAttributeForProperty(IEnumerable itemsSource, string propertyName)
    {
        var type = itemsSource.GetType().GenericTypeArguments.FirstOrDefault();

        if (type is null) return null;

        var propInfo = type.GetProperty(propertyName);

        return propInfo is null ? null : propInfo.GetCustomAttribute<DisplayAttribute>();
    }

    /// <summary>
    /// Ranks each column by the DisplayAttribute Order on the root property of its SortMemberPath.
    /// Columns without an attribute or an Order get int.MaxValue and go last. OrderBy is stable, so
    /// columns with equal rank keep their current relative order. For example, Date (Order 1), Name
    /// (Order 2) and Id (no Order) end up with DisplayIndex 0, 1 and 2.
    /// </summary>
    private static void SortColumns(DataGrid dataGrid)
    {
        var itemType = dataGrid.ItemsSource?.GetType().GenericTypeArguments.FirstOrDefault();

        List<DataGridColumn> orderedColumns = dataGrid.Columns
            .Select(column =>
            {
                var propInfo = itemType?.GetProperty(GetRootPropertyName(column.SortMemberPath));
                var displayAttribute = propInfo?.GetCustomAttribute<DisplayAttribute>();

                int? order = displayAttribute?.GetOrder();

                return new { Column = column, Order = order ?? int.MaxValue };
            })
            .OrderBy(x => x.Order)
            .Select(x => x.Column)
            .ToList();

        // Display indexes are assigned from 0 in sorted order, so every column ends up with a
        // distinct position. An empty column list skips this step.
        if (orderedColumns.Count > 0)
        {
            var index = 0;

            while (index < orderedColumns.Count)
            {
                orderedColumns[index].DisplayIndex = index;

                index++;
            }
        }
    }

    /// <summary>
    /// Keeps the segment before the first dot, so "Device.Name" becomes "Device". Null or empty
    /// input returns an empty string, so GetProperty is never called with null.
    /// </summary>
    private static string GetRootPropertyName(string? input)
    {
        if (string.IsNullOrEmpty(input))
            return string.Empty;

        return input.Split('.')[0];
    }

    /// <summary>
    /// Finds the item property a column is bound to, so its header can be relabelled. Template
    /// columns use the root of SortMemberPath. Text columns use the whole binding path, which may
    /// contain dots. Any other column type, or a text column without a Binding path, yields null
    /// and is skipped by RefreshColumnHeaders.
    /// </summary>
    private static string? GetPropertyNameFromColumn(DataGridColumn column)
    {
        var templateColumn = column as DataGridTemplateColumn;
        var textColumn = column as DataGridTextColumn;

        string? columnPropertyName = null;

        // DataGridTemplateColumn and DataGridTextColumn are unrelated types, so at most one cast
        // succeeds. The tuple switch picks which one did.
        switch (templateColumn, textColumn)
        {
            case (not null, null):
                columnPropertyName = templateColumn.SortMemberPath?.Split('.')[0];
                break;
            case (null, not null):
                // Try to get property name from expression binding (ex. MethodItem.Name)
                string? textColumnPropertyName = (textColumn.Binding as System.Windows.Data.Binding)?.Path.Path;

                if (string.IsNullOrEmpty(textColumnPropertyName))
                {
                    break;
                }

                columnPropertyName = textColumnPropertyName;
                break;
            default:
                break;
        }

        return columnPropertyName;
    }

    #endregion

    #region Dispose Pattern

    /// <summary>
    /// Unregisters the language message and unhooks the collection handler. SuppressFinalize
    /// follows the standard dispose pattern, although the class declares no finalizer.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the disposing path does any work, because the class holds no unmanaged resources.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // free managed resources

            WeakReferenceMessenger.Default.Unregister<LanguageChangedMessage>(this);

            // Only a source whose type is exactly ObservableCollection<object> is unhooked here.
            if (PagedDataSource is ObservableCollection<object> oc)
            {
                oc.CollectionChanged -= PagedDataSource_CollectionChanged;
            }
        }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Message handler for changing the current language of the user interface.
    /// </summary>
    private void OnLanguageChanged(object recipient, LanguageChangedMessage message)
    {
        // Only the headers are re-resolved for the new language. Columns are neither regenerated
        // nor reordered.
        RefreshColumnHeaders();
    }

    /// <summary>
    /// CallerMemberName fills in the caller's name when no argument is given. The setters in this
    /// class pass nameof explicitly instead.
    /// </summary>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null!)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// For each column, looks up the bound property name, then the property's DisplayAttribute,
    /// then the localized name. Columns where any of these steps finds nothing keep their current
    /// header. The method does nothing while the grid has no ItemsSource.
    /// </summary>
    private void RefreshColumnHeaders()
    {
        var itemsSource = GenericMaterialDesignDataGrid.ItemsSource;

        if (itemsSource is null) return;

        foreach (var column in GenericMaterialDesignDataGrid.Columns)
        {
            var propertyName = GetPropertyNameFromColumn(column);

            if (string.IsNullOrEmpty(propertyName)) continue;

            var displayAttribute = GetDisplayAttributeForProperty(itemsSource, propertyName);

            if (displayAttribute is null) continue;

            column.Header = GenericDataGridColumnFactory.ResolveLocalizedName(displayAttribute, propertyName);
        }
    }

    private void PagedDataSource_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateVisibilityFlags();
    }

    /// <summary>
    /// Any() stops after the first element, and a null source counts as having no data. At most one
    /// flag can be true at a time. For example: busy and empty shows the loading text; idle, empty
    /// and SearchText "abc" shows no-search-results; idle, empty and no SearchText shows no-data;
    /// any data hides all three.
    /// </summary>
    private void UpdateVisibilityFlags()
    {
        var pdsEnumerable = PagedDataSource;
        bool hasData = pdsEnumerable?.Cast<object>().Any() == true;

        IsLoadingTextVisible = IsBusy && !hasData;
        // SearchText has no change callback, so editing the search text alone does not recompute
        // these flags. They follow on the next IsBusy or data change.
        IsNoDataTextVisible = !IsBusy && !hasData && string.IsNullOrEmpty(SearchText);
        IsNoSearchResultsVisible = !IsBusy && !hasData && !string.IsNullOrEmpty(SearchText);
    }

    /// <summary>
    /// Indexes outside the current item range are ignored. ScrollIntoView followed by UpdateLayout
    /// makes the row container exist under virtualization before ContainerFromIndex is asked for
    /// it; if no container is returned, focus stays where it was.
    /// </summary>
    private void SetFocusedRow(int index)
    {
        if (index < 0 || index >= GenericMaterialDesignDataGrid.Items.Count)
        {
            return;
        }

        GenericMaterialDesignDataGrid.ScrollIntoView(GenericMaterialDesignDataGrid.Items[index]);
        GenericMaterialDesignDataGrid.UpdateLayout();

        var row = (DataGridRow?)GenericMaterialDesignDataGrid.ItemContainerGenerator.ContainerFromIndex(index);

        if (row is not null)
        {
            Keyboard.Focus(row);
        }
    }

    /// <summary>
    /// Runs only in Extended selection mode. It walks up the visual tree from the clicked element
    /// to its DataGridRow. Clicks that land outside any row return without setting Handled, so the
    /// DataGrid processes them normally.
    /// </summary>
    private void GenericMaterialDesignDataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        var dataGrid = sender as DataGrid;

        if (dataGrid is null || dataGrid.SelectionMode != DataGridSelectionMode.Extended)
        {
            return;
        }

        var originalSource = e.OriginalSource as DependencyObject;

        try
        {
            while (originalSource is not null && originalSource is not DataGridRow)
            {
                originalSource = VisualTreeHelper.GetParent(originalSource);
            }
        }
        catch (InvalidOperationException)
        {
            // The source is not part of the visual tree, so no row was clicked
        }

        // After the caught exception, originalSource is still the non-visual element and not a
        // row, so this cast yields null and the click is left to the DataGrid.
        var row = originalSource as DataGridRow;

        if (row is null)
        {
            return;
        }

        // IndexFromContainer returns -1 for a row that this grid's generator does not own, and
        // such clicks are ignored.
        var index = dataGrid.ItemContainerGenerator.IndexFromContainer(row);

        if (index < 0)
        {
            return;
        }

        // Check if Control modifier key is pressed, in which case a single new item is
        // added or removed from the current selection
        bool isCtrlPressed = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
        bool isShiftPressed = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;

        // Ctrl-click toggles the clicked row and makes it both the anchor and the focused row.
        // Handled stops the DataGrid from applying its own Ctrl-click logic as well.
        if (isCtrlPressed)
        {
            if (!dataGrid.SelectedItems.Contains(row.Item))
            {
                dataGrid.SelectedItems.Add(row.Item);
            }
            else
            {
                dataGrid.SelectedItems.Remove(row.Item);
            }

            _lastSelectedIndex = index;
            _focusedIndex = index;
            SetFocusedRow(_focusedIndex);
            e.Handled = true;
        }
        else if (isShiftPressed)
        {
            // A Shift-click with no anchor yet, or an anchor past the current rows, acts like a
            // plain click and sets the anchor.
            if (_lastSelectedIndex < 0 || _lastSelectedIndex >= dataGrid.Items.Count)
            {
                dataGrid.SelectedItems.Clear();
                dataGrid.SelectedItems.Add(row.Item);

                _lastSelectedIndex = index;
                _focusedIndex = index;
                e.Handled = true;

                return;
            }

            // The selection is replaced with the inclusive range between the anchor and the
            // clicked row, and the anchor stays fixed. For example, with anchor 2, clicking row 5
            // selects rows 2 to 5, and a following Shift-click on row 0 selects rows 0 to 2.
            dataGrid.SelectedItems.Clear();

            var start = Math.Min(_lastSelectedIndex, index);
            var end = Math.Max(_lastSelectedIndex, index);

            for (var i = start; i <= end; i++)
            {
                var itemToSelect = dataGrid.Items[i];

                if (itemToSelect is not null)
                {
                    dataGrid.SelectedItems.Add(itemToSelect);
                }
            }

            _focusedIndex = index;
            SetFocusedRow(_focusedIndex);
            e.Handled = true;
        }
        else
        {
            // A plain click only records the anchor and the focused row. Handled is not set, so
            // the DataGrid performs its usual single selection.
            _lastSelectedIndex = index;
            _focusedIndex = index;
        }
    }

    /// <summary>
    /// Replaces the DataGrid's keyboard selection and navigation. The checks run in a fixed order
    /// and each handled branch returns, so the first match wins. Keys that no branch handles go on
    /// to the DataGrid's default handling. An empty grid returns immediately without handling
    /// anything.
    /// </summary>
    private void GenericMaterialDesignDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        var dataGrid = sender as DataGrid;

        if (dataGrid is null) return;

        var allItems = dataGrid.Items.Cast<object>().ToList();

        if (allItems.Count == 0) return;

        var selectedIndex = dataGrid.SelectedIndex;
        bool isExtendedSelection = dataGrid.SelectionMode == DataGridSelectionMode.Extended;

        // Ctrl+A selects everything, but only in Extended mode. The anchor and the focused row are
        // then taken from whatever SelectedIndex reports after SelectAll.
        if (e.Key == Key.A
            && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control
            && isExtendedSelection)
        {
            dataGrid.SelectAll();

            _lastSelectedIndex = dataGrid.SelectedIndex;
            _focusedIndex = dataGrid.SelectedIndex;
            e.Handled = true;

            return;
        }

        bool isCtrlPressed = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
        bool isShiftPressed = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
        bool isUpOrDown = e.Key == Key.Up || e.Key == Key.Down;

        // Ctrl+Shift+Up/Down adds the rows between the anchor and the focused row to the selection
        if (isUpOrDown && isCtrlPressed && isShiftPressed)
        {
            // Outside Extended mode this returns without setting Handled, so the DataGrid's
            // default handling of the key applies.
            if (!isExtendedSelection) return;

            // A missing focused row or anchor is seeded from SelectedIndex, or from row 0 if
            // nothing is selected.
            if (_focusedIndex < 0)
            {
                _focusedIndex = selectedIndex >= 0 ? selectedIndex : 0;
            }

            if (_lastSelectedIndex < 0)
            {
                _lastSelectedIndex = selectedIndex >= 0 ? selectedIndex : 0;
            }

            var newIndex = _focusedIndex;

            if (e.Key == Key.Up && _focusedIndex > 0)
            {
                newIndex = _focusedIndex - 1;
            }
            else if (e.Key == Key.Down && _focusedIndex < allItems.Count - 1)
            {
                newIndex = _focusedIndex + 1;
            }

            // This range selection only adds rows and never clears existing ones, unlike
            // Shift+Up/Down. For example, with anchor 3, focus 3 and row 7 already selected, Down
            // selects rows 3 and 4 and keeps 7. At the first or last row the focus cannot move,
            // and the key is still marked handled.
            if (newIndex != _focusedIndex)
            {
                _focusedIndex = newIndex;

                var start = Math.Min(_lastSelectedIndex, _focusedIndex);
                var end = Math.Max(_lastSelectedIndex, _focusedIndex);

                for (var i = start; i <= end; i++)
                {
                    var item = dataGrid.Items[i];

                    if (item is not null && !dataGrid.SelectedItems.Contains(item))
                    {
                        dataGrid.SelectedItems.Add(item);
                    }
                }

                SetFocusedRow(_focusedIndex);
            }

            e.Handled = true;
            return;
        }

        // Ctrl+Up/Down moves the focus without changing the selection
        if (isUpOrDown && isCtrlPressed && !isShiftPressed)
        {
            // Moves only the focused row and leaves the selection and the anchor unchanged. At
            // either end the key is still handled, so nothing happens.
            if (!isExtendedSelection) return;

            if (_focusedIndex < 0)
            {
                _focusedIndex = selectedIndex >= 0 ? selectedIndex : 0;
            }

            var newIndex = _focusedIndex;

            if (e.Key == Key.Up && _focusedIndex > 0)
            {
                newIndex = _focusedIndex - 1;
            }
            else if (e.Key == Key.Down && _focusedIndex < allItems.Count - 1)
            {
                newIndex = _focusedIndex + 1;
            }

            if (newIndex != _focusedIndex)
            {
                _focusedIndex = newIndex;
                SetFocusedRow(_focusedIndex);
            }

            e.Handled = true;
            return;
        }

        // Space toggles, extends or sets the selection at the focused row
        if (e.Key == Key.Space && isExtendedSelection)
        {
            // Acts on the focused row, falling back to SelectedIndex. If the index is out of
            // range, the key is not handled here. It then falls past the later checks, none of
            // which match Space, and returns unhandled.
            var index = _focusedIndex >= 0 ? _focusedIndex : selectedIndex;

            if (index >= 0 && index < allItems.Count)
            {
                var item = dataGrid.Items[index];

                // Ctrl+Space toggles the row and makes it the anchor.
                if (isCtrlPressed)
                {
                    if (!dataGrid.SelectedItems.Contains(item))
                    {
                        dataGrid.SelectedItems.Add(item);
                    }
                    else
                    {
                        dataGrid.SelectedItems.Remove(item);
                    }

                    _lastSelectedIndex = index;
                }
                else if (isShiftPressed && _lastSelectedIndex >= 0)
                {
                    dataGrid.SelectedItems.Clear();

                    var start = Math.Min(_lastSelectedIndex, index);
                    var end = Math.Max(_lastSelectedIndex, index);

                    for (var i = start; i <= end; i++)
                    {
                        var itemToSelect = dataGrid.Items[i];

                        if (itemToSelect is not null)
                        {
                            dataGrid.SelectedItems.Add(itemToSelect);
                        }
                    }
                }
                else
                {
                    // Plain Space makes the row the only selected item and the new anchor.
                    dataGrid.SelectedItems.Clear();
                    dataGrid.SelectedItems.Add(item);
                    _lastSelectedIndex = index;
                }

                e.Handled = true;
                return;
            }
        }

        // Shift+Up/Down selects the range between the anchor and the new focused row
        if (isUpOrDown && isShiftPressed && !isCtrlPressed && isExtendedSelection)
        {
            // Shift+Up/Down moves the focused row one step and replaces the selection with the
            // range from the fixed anchor to it. For example, with anchor 2, Down twice selects
            // {2,3} and then {2,3,4}, and a following Up shrinks the selection to {2,3}.
            if (_lastSelectedIndex < 0)
            {
                _lastSelectedIndex = selectedIndex >= 0 ? selectedIndex : 0;
            }

            var start = _focusedIndex >= 0 ? _focusedIndex : selectedIndex;

            if (start < 0)
            {
                start = 0;
            }

            var newStart = start;

            if (e.Key == Key.Up && start > 0)
            {
                newStart = start - 1;
            }
            else if (e.Key == Key.Down && start < allItems.Count - 1)
            {
                newStart = start + 1;
            }

            if (newStart != start)
            {
                _focusedIndex = newStart;
                dataGrid.SelectedItems.Clear();

                var startIndex = Math.Min(_lastSelectedIndex, newStart);
                var end = Math.Max(_lastSelectedIndex, newStart);

                for (var i = startIndex; i <= end; i++)
                {
                    var item = dataGrid.Items[i];

                    if (item is not null)
                    {
                        dataGrid.SelectedItems.Add(item);
                    }
                }

                SetFocusedRow(_focusedIndex);
            }

            e.Handled = true;
            return;
        }

        // Up/Down without modifiers moves the single selection
        if (isUpOrDown && !isCtrlPressed && !isShiftPressed)
        {
            // The starting row is the focused row, otherwise the selected row, otherwise row 0.
            var current = 0;

            if (_focusedIndex >= 0)
            {
                current = _focusedIndex;
            }
            else if (selectedIndex >= 0)
            {
                current = selectedIndex;
            }

            var idx = current;

            if (e.Key == Key.Up && current > 0)
            {
                idx = current - 1;
            }
            else if (e.Key == Key.Down && current < allItems.Count - 1)
            {
                idx = current + 1;
            }

            // At the first or last row nothing changes and Handled is not set. The key then
            // reaches the Tab check, which returns, so the DataGrid's default handling applies.
            if (idx != current)
            {
                dataGrid.SelectedItems.Clear();
                dataGrid.SelectedIndex = idx;
                _lastSelectedIndex = idx;
                _focusedIndex = idx;
                // The container is requested right after ScrollIntoView without an UpdateLayout.
                // If it has not been generated yet, the focus call on the cell UiFinder returns
                // for column 0 is skipped.
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);

                var dataGridRow = (DataGridRow?)dataGrid.ItemContainerGenerator.ContainerFromIndex(idx);

                if (dataGridRow != null)
                {
                    var cell = UiFinder.GetCellAtColumn(dataGridRow, 0);
                    if (cell != null)
                    {
                        cell.Focus();
                    }
                }

                e.Handled = true;
                return;
            }
        }

        // Only Tab with a selected row goes further. Tab with nothing selected keeps the default
        // focus traversal.
        if (e.Key != Key.Tab || selectedIndex < 0)
        {
            return;
        }

        // Tab and Shift+Tab move the selection to the next or previous row, leaving the grid at its ends
        if (isShiftPressed)
        {
            // Shift+Tab moves the selection one row up. On the first row it instead moves keyboard
            // focus to the previous element, leaving the grid.
            if (selectedIndex > 0)
            {
                var previousIndex = selectedIndex - 1;

                dataGrid.SelectedIndex = previousIndex;
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
                _lastSelectedIndex = previousIndex;
                _focusedIndex = previousIndex;

                var dataGridRow = (DataGridRow?)dataGrid.ItemContainerGenerator.ContainerFromIndex(previousIndex);

                if (dataGridRow != null)
                {
                    var cell = UiFinder.GetCellAtColumn(dataGridRow, 0);
                    if (cell != null)
                    {
                        cell.Focus();
                    }
                }
            }
            else
            {
                dataGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            }
        }
        else
        {
            // Tab moves the selection one row down. On the last row it asks Paginator to move
            // focus to the next element in tab order.
            if (selectedIndex < allItems.Count - 1)
            {
                var nextIndex = selectedIndex + 1;

                dataGrid.SelectedIndex = nextIndex;
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
                _lastSelectedIndex = nextIndex;
                _focusedIndex = nextIndex;

                var dataGridRow = (DataGridRow?)dataGrid.ItemContainerGenerator.ContainerFromIndex(nextIndex);

                if (dataGridRow != null)
                {
                    var cell = UiFinder.GetCellAtColumn(dataGridRow, 0);
                    if (cell != null)
                    {
                        cell.Focus();
                    }
                }
            }
            else
            {
                Paginator.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        // Every Tab case that reaches this point is marked handled, including at the ends, so the
        // default Tab traversal does not run in addition to the custom move.
        e.Handled = true;
    }

    /// <summary>
    /// Calls the change callback with null as the new value, which removes the inner grid's menu.
    /// ContextMenuSource itself is left unchanged.
    /// </summary>
    private void ClearContextMenu()
    {
        ContextMenuSourceChanged(this,
            new DependencyPropertyChangedEventArgs(ContextMenuSourceProperty, ContextMenuSource, null));
    }

    /// <summary>
    /// Gives Paginator the TotalCount at that moment and sets both paginators to 50 items per page.
    /// Setting the flag afterwards stops this from running again.
    /// </summary>
    private void InitializeDataGrid()
    {
        Paginator.ItemCount = TotalCount;
        Paginator.ItemsPerPageValue = DefaultPaginatorItemsPerPage;

        TokenizedPaginatorControl.SelectedPageSize = DefaultPaginatorItemsPerPage;

        _isInitialized = true;
    }

    /// <summary>
    /// Adjusts the selection before a right-click menu opens. When the selected item or the clicked
    /// row is a UserGridItem, the method returns without touching the selection or the menu.
    /// Clicking empty space clears the selection.
    /// </summary>
    private void GenericMaterialDesignDataGrid_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        var dataGrid = sender as DataGrid;

        if (dataGrid is null)
        {
            return;
        }

        if (dataGrid.SelectedItem is UserGridItem)
        {
            return;
        }

        var source = e.OriginalSource as DependencyObject;

        while (source is not null && source is not System.Windows.Controls.DataGridRow)
        {
            source = VisualTreeHelper.GetParent(source);
        }

        DataGridRow? row = source as System.Windows.Controls.DataGridRow;

        if (row is not null)
        {
            if (row.Item is UserGridItem)
            {
                return;
            }

            // A right-click on a LockGridItem that is already selected keeps the whole selection,
            // so the menu applies to all selected locks. Any other row replaces the selection with
            // the clicked row alone.
            if (row.Item is not LockGridItem || !dataGrid.SelectedItems.Contains(row.Item))
            {
                dataGrid.SelectedItems.Clear();
                dataGrid.SelectedItems.Add(row.Item);
                dataGrid.SelectedItem = row.Item;
            }
        }
        else
        {
            dataGrid.SelectedItems.Clear();
            dataGrid.SelectedItem = null;
        }

        if (dataGrid.SelectedItem is not null)
        {
            CheckContextMenuSelection(dataGrid.SelectedItems);

            return;
        }

        // With no selection, the menu is removed so that right-clicking empty space shows nothing.
        // This only happens when there are entries that would otherwise appear.
        var hasItems = ContextMenuSource is not null && ContextMenuSource.Count > 0;

        if (hasItems == false)
        {
            return;
        }

        ClearContextMenu();
    }

    /// <summary>
    /// The caller only reaches this method with a non-null SelectedItem, so index 0 exists. When
    /// the first selected item is a LockGridItem, the first menu entry receives the LockIds of the
    /// selection through IsEnabledAction.
    /// </summary>
    private void CheckContextMenuSelection(System.Collections.IList selectedItems)
    {
        if (selectedItems[0] is LockGridItem)
        {
            // The predicate accepts everything, so this returns the first entry, or null for an
            // empty or null source.
            var lockContextMenuItem = ContextMenuSource?.FirstOrDefault(_ => true);
            lockContextMenuItem?.IsEnabledAction(selectedItems.Cast<LockGridItem>().Select(x => x.LockId).ToList());
        }

        // The callback is called directly with the same collection as both old and new value. This
        // forces a rebuild that the dependency property system would skip, because the value has
        // not changed.
        ContextMenuSourceChanged(this,
            new DependencyPropertyChangedEventArgs(ContextMenuSourceProperty, ContextMenuSource,
             ContextMenuSource));
    }

    /// <summary>
    /// Both page-size events go to the same handler, so the host sees one command whichever
    /// paginator is in use. From TokenizedPaginatorControl, only the page-size change is observed.
    /// </summary>
    private void InitializePaginatorEventHandlers()
    {
        Paginator.ItemsPerPageChanged += Paginator_ItemsPerPageChanged;
        Paginator.PageAndItemsPerPageChanged += Paginator_PageAndItemsPerPageChanged;
        Paginator.PageRequested += Paginator_PageChanged;

        TokenizedPaginatorControl.SelectedPageSizeChanged += Paginator_ItemsPerPageChanged;
    }

    /// <summary>
    /// Expects the host to have bound PageSizeChangedCommand; it is executed with the new page
    /// size.
    /// </summary>
    private void Paginator_ItemsPerPageChanged(object? sender, int e)
    {
        PageSizeChangedCommand.Execute(e);
    }

    /// <summary>
    /// Forwards a simultaneous page and page-size change as a single PageAndPageSizeChanged
    /// argument. PageAndPageSizeChangedCommand is expected to be bound.
    /// </summary>
    private void Paginator_PageAndItemsPerPageChanged(object? sender, PageAndPageSizeChanged e)
    {
        PageAndPageSizeChangedCommand.Execute(e);
    }

    /// <summary>
    /// Receives Paginator's PageRequested event. PageNumberChangedCommand is expected to be bound.
    /// </summary>
    private void Paginator_PageChanged(object? sender, int e)
    {
        PageNumberChangedCommand.Execute(e);
    }

    /// <summary>
    /// Properties without a DisplayAttribute are cancelled, so they get no column. Every other
    /// property gets a column built by GenericDataGridColumnFactory from the attribute, property
    /// name and type, with this control passed in.
    /// </summary>
    private void GenericMaterialDesignDataGrid_AutoGenerationColumn(object sender,
        DataGridAutoGeneratingColumnEventArgs e)
    {
        var dataGrid = sender as DataGrid;
        var itemsourceCollection = dataGrid?.ItemsSource;

        if (dataGrid is null || itemsourceCollection is null)
        {
            return;
        }

        var displayAttribute = GetDisplayAttributeForProperty(itemsourceCollection, e.PropertyName);

        if (displayAttribute is null)
        {
            e.Cancel = true;

            return;
        }

        e.Column = GenericDataGridColumnFactory.CreateColumn(displayAttribute, e.PropertyName, e.PropertyType, this);
    }

    /// <summary>
    /// Runs each time auto generation completes. It reorders the columns by DisplayAttribute Order
    /// and, on the first completion only, applies the paginator defaults.
    /// </summary>
    private void GenericMaterialDesignDataGrid_AutoGenerationColumn_AutoGeneratedColumns(object sender, EventArgs e)
    {
        var dataGrid = sender as DataGrid;

        if (dataGrid is null)
        {
            return;
        }

        SortColumns(dataGrid);

        if (!_isInitialized)
        {
            InitializeDataGrid();
        }
    }

    #endregion
}
