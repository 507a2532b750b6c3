/*
 * Provides a TabControl whose template supplies a custom panel that reports which elements no
 * longer fit, plus a button that stands in for them. Each time the panel reports a new overflow
 * set, the control shows the header of the selected overflowed tab on the button, or the default
 * text, and flags the button active or inactive. A click on the button either raises the close
 * event on the selected overflowed tab, when the click started on an inner CloseButton, or
 * rebuilds the button's context menu from the overflowed tabs. OnApplyTemplate must run before any
 * handler, because the panel is read through a property that throws until the template has
 * supplied it.
 */
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace dalbeNia.wpf.IxneZo.Common.Controls.OverflowTabControl;

public class OverflowTabControl : TabControl, IDisposable
{
    /// <summary>
    /// Template part names looked up in OnApplyTemplate; the control template must use exactly
    /// these names.
    /// </summary>
    private const string OverflowButtonName = "OverflowButton";
    private const string MeasureOverflowButtonName = "MeasureOverflowButton";
    private const string OverflowTabPanelName = "OverflowTabPanel";

    public static readonly DependencyProperty OverflowTabHeaderTextProperty = DependencyProperty.Register(
        nameof(OverflowTabHeaderText),
        typeof(string),
        typeof(OverflowTabControl),
        new PropertyMetadata(null)
        );

    /// <summary>
    /// Registered with Inherits, so elements below the control in the tree, such as parts of the
    /// template, see the same value.
    /// </summary>
    public static readonly DependencyProperty OverflowButtonActiveProperty = DependencyProperty.RegisterAttached(
        nameof(OverflowButtonActive),
        typeof(bool),
        typeof(OverflowTabControl),
        new FrameworkPropertyMetadata(
            false,
            FrameworkPropertyMetadataOptions.Inherits)
        );

    public static readonly DependencyProperty OverflowButtonTabClosableProperty = DependencyProperty.RegisterAttached(
        nameof(OverflowButtonTabClosable),
        typeof(bool),
        typeof(OverflowTabControl),
        new FrameworkPropertyMetadata(
            false,
            FrameworkPropertyMetadataOptions.Inherits
        )
    );

    /// <summary>
    /// True while the overflow context menu is open; set in the click handler and reset when the
    /// menu closes.
    /// </summary>
    public static readonly DependencyProperty OverflowButtonContextMenuOpenProperty = DependencyProperty.RegisterAttached(
        nameof(OverflowButtonContextMenuOpen),
        typeof(bool),
        typeof(OverflowTabControl),
        new FrameworkPropertyMetadata(
            false,
            FrameworkPropertyMetadataOptions.Inherits
        )
    );


    /// <summary>
    /// Assigned in OnApplyTemplate; stays null if the template has no matching part.
    /// </summary>
    private OverflowTabPanel? _overflowTabPanel;

    public OverflowTabControl()
    {
        // Gives the button a label before the panel first reports overflow.
        OverflowTabHeaderText = CommonStrings.OverflowTabText;
    }

    /// <summary>
    /// Raised by the close-all menu entry; subscribers do the actual closing.
    /// </summary>
    public event EventHandler? CloseAllTabsEvent;

    public bool OverflowButtonTabClosable
    {
        get => (bool)GetValue(OverflowButtonTabClosableProperty);
        set => SetValue(OverflowButtonTabClosableProperty, value);
    }

    public bool OverflowButtonContextMenuOpen
    {
        get => (bool)GetValue(OverflowButtonContextMenuOpenProperty);
        private set => SetValue(OverflowButtonContextMenuOpenProperty, value);
    }

    /// <summary>
    /// Read each time the menu is built, so a change takes effect on the next click.
    /// </summary>
    private bool _closeAllTabsButtonVisible;

    public bool CloseAllTabsButtonVisible
    {
        get => _closeAllTabsButtonVisible;
        set => _closeAllTabsButtonVisible = value;
    }

    public string OverflowTabHeaderText
    {
        get => (string)GetValue(OverflowTabHeaderTextProperty);
        private set => SetValue(OverflowTabHeaderTextProperty, value);
    }

    public bool OverflowButtonActive
    {
        get => (bool)GetValue(OverflowButtonActiveProperty);
        private set => SetValue(OverflowButtonActiveProperty, value);
    }

    private OverflowTabPanel OverflowTabPanel => _overflowTabPanel
        ?? throw new InvalidOperationException("OverflowTabPanel is not initialized. Ensure that the control template is applied correctly.");


    /// <summary>
    /// Returns the display text for a tab and, through selectedItem, the value to select. A
    /// TextBlock header gives its Text; a Panel gives the Text of its first TextBlock child, for
    /// example "Reports" from a StackPanel holding an Image and a TextBlock. A Panel with no
    /// TextBlock gives an empty string and a null selectedItem. A view-model header with an empty
    /// Header falls through to ToString.
    /// </summary>
    private static string GetTabHeaderAndSelectedItem(TabItem tabItem, out object? selectedItem)
    {
        string tabHeader = string.Empty;
        selectedItem = null;

        if (tabItem.Header is TextBlock textBlockHeader)
        {
            tabHeader = textBlockHeader.Text;
            selectedItem = tabItem;
        }
        else if (tabItem.Header is Panel panel)
        {
            // Etsitään ensimmäinen TextBlock
            foreach (var child in panel.Children)
            {
                if (child is TextBlock tb)
                {
                    tabHeader = tb.Text;
                    selectedItem = tabItem;
                    break;
                }
            }
        }
        else if (tabItem.Header is ListControlPageTabPageViewModelBase tabViewModel
            && !string.IsNullOrEmpty(tabViewModel.Header))
        {
            tabHeader = tabViewModel.Header;

            // The view model, not the container, becomes the selection value, so SelectedItem is
            // set to the data object the header holds.
            selectedItem = tabItem.Header;
        }
        else
        {
            var header = tabItem.Header;

            tabHeader = header == null
                ? string.Empty
                : header.ToString() ?? string.Empty;

            selectedItem = tabItem;
        }

        return tabHeader;
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // If the part is missing or of another type, the field stays null and the next line throws
        // through the OverflowTabPanel property.
        _overflowTabPanel = GetTemplateChild(OverflowTabPanelName) as OverflowTabPanel;
        OverflowTabPanel.OverflowItemsChanged += OnOverflowTabPanelOverflowItemsChanged;

        ButtonBase? overflowButton = GetTemplateChild(OverflowButtonName) as ButtonBase;
        // Without both buttons, no click or size handlers are attached; the overflow subscription
        // above remains in place.
        if (overflowButton == null) { return; }

        ButtonBase? measureOverflowButton = GetTemplateChild(MeasureOverflowButtonName) as ButtonBase;
        if (measureOverflowButton == null) { return; }

        OverflowTabPanel.MeasureOverflowButton = measureOverflowButton;
        OverflowTabPanel.OverflowButton = overflowButton;

        // Removing before adding keeps a single subscription when the template is applied again to
        // the same button.
        OverflowTabPanel.OverflowButton.Click -= OverflowButton_Click;
        OverflowTabPanel.OverflowButton.Click += OverflowButton_Click;
        OverflowTabPanel.OverflowButton.SizeChanged -= OverflowButton_SizeChanged;
        OverflowTabPanel.OverflowButton.SizeChanged += OverflowButton_SizeChanged;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// With disposing false, nothing is released.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
        {
            return;
        }

        // Only what OnApplyTemplate actually found is unsubscribed.
        if (_overflowTabPanel is not { } panel) { return; }
        panel.OverflowItemsChanged -= OnOverflowTabPanelOverflowItemsChanged;
        if (panel.OverflowButton is not { } overflowButton) { return; }
        overflowButton.Click -= OverflowButton_Click;
        overflowButton.SizeChanged -= OverflowButton_SizeChanged;
    }

    protected override AutomationPeer OnCreateAutomationPeer()
    {
        return new GenericAutomationPeer(this);
    }

    #region Private methods
    /// <summary>
    /// A change in the button's size, such as a longer header, makes the parent grid measure again
    /// so the layout accounts for it.
    /// </summary>
    private void OverflowButton_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Refresh ViewBox parent Grid
        if (OverflowTabPanel.Parent is Grid parent)
        {
            parent.InvalidateMeasure();
        }
    }

    /// <summary>
    /// e is the panel's current list of overflowed elements. If the selected tab "Reports" is among
    /// them, the button shows "Reports" and becomes active; otherwise it shows the default text and
    /// is inactive.
    /// </summary>
    private void OnOverflowTabPanelOverflowItemsChanged(object? sender, List<UIElement> e)
    {
        string originalHeader = OverflowTabHeaderText;

        TabItem? tabItem = e
            .OfType<TabItem>()
            .FirstOrDefault(tabItem => tabItem.IsSelected);

        if (tabItem is not null)
        {
            OverflowTabHeaderText = GetTabHeaderAndSelectedItem(tabItem, out var _);
            OverflowButtonActive = true;
        }
        else
        {
            OverflowTabHeaderText = CommonStrings.OverflowTabText;
            OverflowButtonActive = false;
        }

        // The button is measured again only when its text changed, because only a new text can
        // change its desired size here.
        if (originalHeader != OverflowTabHeaderText)
        {
            OverflowTabPanel.OverflowButton.InvalidateMeasure();
        }
    }


    private void OverflowButton_Click(object sender, RoutedEventArgs e)
    {
        // With nothing overflowed, the click does nothing, not even the close path.
        if (OverflowTabPanel.OverflowItems.Count == 0) return;

        if (sender is not ButtonBase button)
        {
            return;
        }

        if (button.ContextMenu is not ContextMenu contextMenu)
        {
            return;
        }

        // Click is a bubbling routed event, so a press on an inner button named CloseButton
        // arrives here as OriginalSource. That case closes the selected overflowed tab instead of
        // opening the menu.
        if (e.OriginalSource is Button originalButton && originalButton.Name == "CloseButton")
        {
            // Only tab items among the overflow items are considered.
            IEnumerable<TabItem> tabs = OverflowTabPanel.OverflowItems.OfType<TabItem>();
            var selectedTab = tabs.FirstOrDefault(x => x.IsSelected);
            if (selectedTab != null)
            {
                // The tab itself is the event source, so handlers can tell which tab to close.
                RoutedEventArgs args = new RoutedEventArgs(IxneZoTabItem.ClosedEvent, selectedTab);
                selectedTab.RaiseEvent(args);
            }
            return;
        }

        // The menu is rebuilt on every click so that it matches the current overflow set.
        contextMenu.Items.Clear();

        foreach (UIElement item in OverflowTabPanel.OverflowItems)
        {
            // The selected tab is left out because the button already shows it; tabs with a null
            // header are skipped too.
            if (item is TabItem tabItem && tabItem.Header != null && !tabItem.IsSelected)
            {
                MenuItem menuItem = CreateContextMenuItem(tabItem);
                contextMenu.Items.Add(menuItem);
            }
        }

        if (CloseAllTabsButtonVisible)
        {
            // Wrapping the separator in a disabled item means it cannot be chosen.
            MenuItem separator = new MenuItem()
            {
                Header = new Separator(),
                IsEnabled = false
            };

            contextMenu.Items.Add(separator);

            MenuItem closeAll = new MenuItem()
            {
                Header = CommonStrings.CloseAllTabs,
                Command = new RelayCommand(CloseAllTabsCommand),
            };
            contextMenu.Items.Add(closeAll);
        }

        // Show the context menu below the button
        contextMenu.PlacementTarget = button;
        contextMenu.Placement = PlacementMode.Bottom;
        contextMenu.IsOpen = true;
        contextMenu.Closed += (_,_) => OverflowButtonContextMenuOpen = false;
        OverflowButtonContextMenuOpen = true;
    }

    private void CloseAllTabsCommand()
    {
        CloseAllTabsEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Choosing the entry sets SelectedItem to the value captured here: the tab item, or the view
    /// model for view-model headers. If a Panel header had no TextBlock, that value is null.
    /// </summary>
    private MenuItem CreateContextMenuItem(TabItem tabItem)
    {
        string header = GetTabHeaderAndSelectedItem(tabItem, out object? selectedItem);
        return new MenuItem()
        {
            Header = header,
            Command = new RelayCommand(() => SelectedItem = selectedItem)
        };
    }
    #endregion
}
