/*
 * Shows an audit trail data grid with a "load more results" button that floats over the grid in
 * its adorner layer. The constructor refreshes the culture, builds the button in code, binds it to
 * the view model once the page loads, and adorns the grid once the grid loads. The button's
 * command, visibility, margin, label visibility and tooltip visibility all come from the view
 * model. Resizing rebuilds the adorner, and each scroll change tells the view model whether the
 * grid's vertical scrollbar is shown.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using dalbeNia.wpf.Common;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.IxneZo.Common;
using System.Windows.Documents;
using SharpVectors.Converters;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

internal partial class AuditTrailsPage : UserControl
{
    /// <summary>
    /// Found on the first scroll event and cached for later ones.
    /// </summary>
    private ScrollViewer? _dataGridScrollViewer;
    private AuditTrailsPageViewModel? _viewModel;
    /// <summary>
    /// The layer and presenter are kept so the presenter can be removed before a new one is added.
    /// </summary>
    private AdornerLayer? _adornerLayer;
    private AdornerContentPresenter? _adornerContentPresenter;
    /// <summary>
    /// Set once the SizeChanged handler is attached, so repeated grid loads don't attach it again.
    /// </summary>
    private bool _isSizeChangedHandlerAttached;

    public AuditTrailsPage(ILocalizationService localizationService)
    {
        // Runs before InitializeComponent so the culture is refreshed before the XAML content is
        // built.
        localizationService.RefreshCulture();
        InitializeComponent();

        var createButton = CreateLoadMoreButton();
        var moreButtonTextBlock = createButton.textBlock;
        var showMoreButton = createButton.button;
        var tooltip = createButton.tooltip;

        // Bindings wait for Loaded because they read DataContext. If it isn't an
        // AuditTrailsPageViewModel, every binding gets a null source and the button has no
        // command.
        Loaded += (_, _) =>
        {
            InitializeButtonBindings(showMoreButton, moreButtonTextBlock, tooltip);
        };

        // GetAdornerLayer finds a layer only once the grid is in the visual tree, so the adorner
        // is created on the grid's Loaded event.
        AuditTrailsDataGrid.Loaded += (_, _) =>
        {
            CreateAdorner(showMoreButton);
        };
    }

    /// <summary>
    /// The label and tooltip are returned with the button so their visibility can be bound
    /// separately later.
    /// </summary>
    private static (TextBlock textBlock, Button button, ToolTip tooltip) CreateLoadMoreButton()
    {
        var stackPanel = new StackPanel
        {
            Orientation = System.Windows.Controls.Orientation.Horizontal
        };

        var img = new SvgBitmap
        {
            UriSource = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/Load more results.svg"),
            Margin = new Thickness(16),
            VerticalAlignment = VerticalAlignment.Center,
            Height = 24,
            Width = 24
        };

        var textBlock = new TextBlock
        {
            Text = AuditTrailsStrings.LoadMoreResults,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(-4, 0, 20, 0),
            Style = Application.Current.Resources["MaterialDesignLabelLargeTextBlock"] as Style
        };


        stackPanel.Children.Add(img);
        stackPanel.Children.Add(textBlock);

        var tooltip = new ToolTip
        {
            Content = AuditTrailsStrings.LoadMoreResults
        };

        var showMoreButton = new Button
        {
            Content = stackPanel,
            Height = 56,
            Padding = new Thickness(0),
            VerticalAlignment = VerticalAlignment.Bottom,
            HorizontalAlignment = HorizontalAlignment.Right,
            ToolTip = tooltip,
            BorderThickness = new Thickness(0),
            Style = Application.Current.Resources["MaterialDesignRaisedButton"] as Style,
            Background = Application.Current.Resources["PrimaryContainerBrush"] as Brush,
            Foreground = Application.Current.Resources["OnPrimaryContainerBrush"] as Brush
        };

        ButtonAssist.SetCornerRadius(showMoreButton, new CornerRadius(12));
        ElevationAssist.SetElevation(showMoreButton, Elevation.Dp4);

        return (textBlock, showMoreButton, tooltip);
    }

    private static void RefreshDatePickerSelectedDate(DatePicker datePicker)
    {
        var selectedDateTime = datePicker.SelectedDate;
        if (selectedDateTime == null)
        {   
            // Forces datepicker to apply displaydate correctly when no date has been selected by changing display date one day forward, refreshing the state and then changing it back.
            var dateTime = datePicker.DisplayDate;
            datePicker.DisplayDate = dateTime.AddDays(1);
            datePicker.DisplayDate = dateTime;
            return;
        }

        // Clearing and then restoring the same date makes the picker apply it again, because
        // setting an unchanged value alone raises no change.
        datePicker.SelectedDate = null;
        datePicker.SelectedDate = selectedDateTime;
    }

    private void CreateAdorner(Button showMoreButton)
    {
        // Loaded can fire more than once, so the old presenter is removed first to keep a single
        // button over the grid.
        if (_adornerContentPresenter is not null)
            _adornerLayer?.Remove(_adornerContentPresenter);
        _adornerLayer = AdornerLayer.GetAdornerLayer(AuditTrailsDataGrid);

        _adornerContentPresenter = new AdornerContentPresenter(AuditTrailsDataGrid)
        {
            Content = showMoreButton
        };
        // The null-conditional skips the add when no adorner layer is found.
        _adornerLayer?.Add(_adornerContentPresenter);

        if (_isSizeChangedHandlerAttached)
            return;
        _isSizeChangedHandlerAttached = true;

        // Keeps adorner attached to the ui so custom content will be shown properly
        SizeChanged += (s, e) =>
        {
            if (_adornerContentPresenter is not null)
                _adornerLayer?.Remove(_adornerContentPresenter);
            _adornerLayer = AdornerLayer.GetAdornerLayer(AuditTrailsDataGrid);
            // This repeats the build in CreateAdorner, with the same button instance as content.
            _adornerContentPresenter = new AdornerContentPresenter(AuditTrailsDataGrid)
            {
                Content = showMoreButton
            };
            _adornerLayer?.Add(_adornerContentPresenter);
        };
    }

    private void InitializeButtonBindings(Button showMoreButton, TextBlock moreButtonTextBlock, ToolTip toolTip)
    {
        _viewModel = DataContext as AuditTrailsPageViewModel;

        showMoreButton.Command = _viewModel?.LoadMoreAuditTrailsCommand;

        // The whole button shows only while the view model reports more results.
        var showMoreButtonVisibilityBinding = new Binding(nameof(AuditTrailsPageViewModel.AreThereModeResults))
        {
            Source = _viewModel,
            Converter = new BooleanToVisibilityConverter()
        };
        showMoreButton.SetBinding(VisibilityProperty, showMoreButtonVisibilityBinding);

        // After the button is clicked, the label is hidden, and the tooltip below becomes visible
        // to carry the same text.
        var moreButtonTextBlockVisibilityBinding = new Binding(nameof(AuditTrailsPageViewModel.IsLoadMoreDataButtonClicked))
        {
            Source = _viewModel,
            Converter = new BooleanNegationToVisibilityConverter()
        };
        moreButtonTextBlock.SetBinding(VisibilityProperty, moreButtonTextBlockVisibilityBinding);

        // The button's margin is fully controlled by the view model and replaces the default zero
        // margin.
        var showMoreButtonVerticalMarginBinding = new Binding(nameof(AuditTrailsPageViewModel.LoadMoreButtonMargin))
        {
            Source = _viewModel
        };
        showMoreButton.SetBinding(MarginProperty, showMoreButtonVerticalMarginBinding);

        var tooltipVisibilityBinding = new Binding(nameof(AuditTrailsPageViewModel.IsLoadMoreDataButtonClicked))
        {
            Source = _viewModel,
            Converter = new BooleanToVisibilityConverter()
        };
        toolTip.SetBinding(VisibilityProperty, tooltipVisibilityBinding);
    }

    private void DataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // The ??= does the visual-tree search only until a ScrollViewer is found.
        _dataGridScrollViewer ??= (sender as DataGrid).FindVisualChild<ScrollViewer>();
        if (_dataGridScrollViewer is null)
            return;

        // ScrollChanged also fires when the extent changes, such as when more rows load, so this
        // value follows the scrollbar appearing or disappearing.
        if (_viewModel is not null)
            _viewModel.IsScrollBarVisible = _dataGridScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible;
    }
}
