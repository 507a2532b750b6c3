/*
 * Splits a bound list of button view models into buttons shown inline and menu items moved to an
 * overflow menu, according to the control's current width. Each button's width is read from the
 * containers a measuring panel generates. Items are placed in order until one does not fit, and
 * that item and every later visible one go to the overflow list. Layout is recomputed on load, on
 * resize, when Items is replaced and when the bound collection changes. The overflow button opens
 * a context menu filled with the overflow items.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;

public partial class OverflowButtonBarControl : UserControl, INotifyPropertyChanged
{
    #region Fields

    /// <summary>
    /// Width reserved for the overflow button while more visible items remain than the one being
    /// placed.
    /// </summary>
    private const double KebabMenuWidth = 40;

    public static readonly DependencyProperty ItemsProperty =
        DependencyProperty.Register(nameof(Items), typeof(ObservableCollection<OverflowButtonBarItemViewModel>), typeof(OverflowButtonBarControl), new PropertyMetadata(null, OnItemsChanged));

    /// <summary>
    /// Both output collections are readonly and cleared in place on each update, so bindings keep
    /// pointing at the same instances.
    /// </summary>
    private readonly ObservableCollection<OverflowButtonBarItemViewModel> _visibleButtons = [];
    private readonly ObservableCollection<MenuItem> _overflowMenuItems = [];
    /// <summary>
    /// Set while UpdateButtonBar runs, so a call arriving during that time returns at once instead
    /// of re-running the layout.
    /// </summary>
    private bool _isUpdating;
    private bool _isOverflowMenuVisible;

    #endregion

    #region Events

    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion

    #region Properties

    public bool IsOverflowMenuVisible
    {
        get => _isOverflowMenuVisible;
        set
        {
            // Raises PropertyChanged only when the value actually differs.
            if (_isOverflowMenuVisible == value)
                return;

            _isOverflowMenuVisible = value;
            OnPropertyChanged(nameof(IsOverflowMenuVisible));
        }
    }

    public ObservableCollection<OverflowButtonBarItemViewModel> Items
    {
        get => (ObservableCollection<OverflowButtonBarItemViewModel>)GetValue(ItemsProperty);
        set => SetValue(ItemsProperty, value);
    }

    public ObservableCollection<OverflowButtonBarItemViewModel> VisibleButtonItems => _visibleButtons;

    public ObservableCollection<MenuItem> OverflowMenuItems => _overflowMenuItems;

    #endregion

    #region Constructor

    public OverflowButtonBarControl()
    {
        InitializeComponent();

        // Bind events
        Loaded += (_, _) => UpdateButtonBar();
        SizeChanged += (_, _) => UpdateButtonBar();
    }

    #endregion

    #region Events & Callbacks

    /// <summary>
    /// Moves the CollectionChanged subscription from the old collection to the new one, so only the
    /// current collection triggers updates and a replaced collection no longer holds a reference to
    /// this control.
    /// </summary>
    private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not OverflowButtonBarControl control)
            return;

        // Unbind events
        if (e.OldValue is ObservableCollection<OverflowButtonBarItemViewModel> old)
            old.CollectionChanged -= control.Items_CollectionChanged;

        // Bind events
        if (e.NewValue is ObservableCollection<OverflowButtonBarItemViewModel> val)
            val.CollectionChanged += control.Items_CollectionChanged;

        control.UpdateButtonBar();
    }

    protected virtual void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => UpdateButtonBar();

    /// <summary>
    /// This function contains the main logic of button layout determination
    /// </summary>
    private void UpdateButtonBar()
    {
        // Skips work until Items is set and the measuring panel from XAML exists.
        if (_isUpdating || Items == null || MeasuringPanel == null)
            return;

        try
        {
            // A return inside the try still runs the finally block, so the flag is cleared even
            // when the width is still zero.
            _isUpdating = true;

            // Check if the control's size can be derived
            if (ActualWidth <= 0)
                return;

            // Reset state
            VisibleButtonItems.Clear();
            OverflowMenuItems.Clear();

            double availableWidth = ActualWidth;
            double currentWidth = 0;

            // Add all visible buttons
            List<OverflowButtonBarItemViewModel> visibleItems = Items.Where(x => x.IsVisible)
                                                                     .ToList();

            // Translate XAML items into visual buttons 
            for (var i = 0; i < MeasuringPanel.Items.Count; i++)
            {
                // The index walks the measuring panel's items but reads Items[i], which assumes
                // both lists have the same order and length.
                OverflowButtonBarItemViewModel item = Items[i];

                // Ignore hidden items
                if (item == null || !item.IsVisible)
                    continue;

                // The container is null until the generator has produced it, so that item is
                // skipped.
                ContentPresenter? container = MeasuringPanel.ItemContainerGenerator.ContainerFromIndex(i) as ContentPresenter;
                if (container == null)
                    continue;

                // Applying the template first makes sure the button exists as the container's
                // first visual child.
                container.ApplyTemplate();
                if (VisualTreeHelper.GetChild(container, 0) is not Button button)
                    continue;

                // Horizontal margins count toward the space an item takes.
                double itemWidth = button.ActualWidth + button.Margin.Left + button.Margin.Right;

                // With 5 visible items, a width of 300 and buttons of 70, the first three fit
                // within 260 (300 − 40). The fourth would need 280, so it and the fifth overflow.
                // When only the last item remains, nothing is reserved, because if it fits no menu
                // is needed.
                double menuWidth = VisibleButtonItems.Count + 1 < visibleItems.Count
                                       ? KebabMenuWidth
                                       : 0;

                // If the the item fits -> show it
                if (currentWidth + itemWidth <= availableWidth - menuWidth)
                {
                    VisibleButtonItems.Add(item);
                    currentWidth += itemWidth;
                }
                else
                {
                    // If the item does not fit -> move into overflow menu
                    IEnumerable<MenuItem> menuItems = Items.Skip(i)
                                                           .Where(x => x.IsVisible)
                                                           .Select(x => new MenuItem
                                                           {
                                                               Header = x.Content,
                                                               Command = x.Command,
                                                               Visibility = x.Visibility,
                                                               IsEnabled = x.IsEnabled
                                                           });

                    // The lazy query runs here and builds a new MenuItem for each remaining
                    // visible item. The loop then breaks, so no button after the first misfit is
                    // shown inline.
                    foreach (MenuItem item1 in menuItems)
                        OverflowMenuItems.Add(item1);

                    break;
                }
            }

            // Add kebab menu if needed
            IsOverflowMenuVisible = OverflowMenuItems.Count > 0;

            // Raised explicitly alongside the collection changes so bindings on these properties
            // refresh.
            OnPropertyChanged(nameof(VisibleButtonItems));
            OnPropertyChanged(nameof(OverflowMenuItems));
        }
        finally
        {
            _isUpdating = false;
        }
    }

    /// <summary>
    /// The menu's source and its placement below the button are set on every click before it opens.
    /// Marking the event handled stops it from bubbling further.
    /// </summary>
    private void OverflowItemsKebabMenu_Click(object sender, RoutedEventArgs e)
    {
        if (sender is not Button button)
            return;

        if (button.ContextMenu != null)
        {
            button.ContextMenu.PlacementTarget = button;
            button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            button.ContextMenu.ItemsSource = OverflowMenuItems;
            button.ContextMenu.IsOpen = true;
        }

        e.Handled = true;
    }

    #endregion
}
