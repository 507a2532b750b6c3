// Stand-in for the unserved Nodify package, written from its callers in this repository (009
// NodeEditorControl, NodeViewerControl): an items control that lists its items, keeps the selected
// ones in SelectedItems and reports each change through SelectionChanged, and zooms around a point.
// The viewport (ViewportLocation, ViewportSize) is in graph units.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Nodify;

public class NodifyEditor : ItemsControl
{
    private const double MinZoom = 0.1;
    private const double MaxZoom = 4;
    private const double WheelZoomStep = 1.1;

    public static readonly DependencyProperty SelectedItemsProperty =
        DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(NodifyEditor),
            new FrameworkPropertyMetadata(null, OnSelectedItemsChanged));

    public static readonly DependencyProperty ViewportLocationProperty =
        DependencyProperty.Register(nameof(ViewportLocation), typeof(Point), typeof(NodifyEditor),
            new FrameworkPropertyMetadata(default(Point), OnViewportLocationChanged));

    public static readonly DependencyProperty ViewportSizeProperty =
        DependencyProperty.Register(nameof(ViewportSize), typeof(Size), typeof(NodifyEditor),
            new FrameworkPropertyMetadata(Size.Empty));

    public static readonly RoutedEvent SelectionChangedEvent =
        EventManager.RegisterRoutedEvent(nameof(SelectionChanged), RoutingStrategy.Bubble,
            typeof(SelectionChangedEventHandler), typeof(NodifyEditor));

    private readonly TranslateTransform _pan = new();
    private readonly ScaleTransform _scale = new();
    private List<object> _selectionSnapshot = [];
    private double _zoom = 1;

    static NodifyEditor()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(NodifyEditor), new FrameworkPropertyMetadata(typeof(NodifyEditor)));
    }

    public NodifyEditor()
    {
        SetCurrentValue(SelectedItemsProperty, new ObservableCollection<object>());
        AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnItemsMouseLeftButtonDown), true);
    }

    public event SelectionChangedEventHandler SelectionChanged
    {
        add => AddHandler(SelectionChangedEvent, value);
        remove => RemoveHandler(SelectionChangedEvent, value);
    }

    public IList? SelectedItems
    {
        get => (IList?)GetValue(SelectedItemsProperty);
        set => SetValue(SelectedItemsProperty, value);
    }

    public Point ViewportLocation
    {
        get => (Point)GetValue(ViewportLocationProperty);
        set => SetValue(ViewportLocationProperty, value);
    }

    public Size ViewportSize
    {
        get => (Size)GetValue(ViewportSizeProperty);
        set => SetValue(ViewportSizeProperty, value);
    }

    /// <summary>The mouse position, in graph units.</summary>
    public Point MouseLocation => ToGraph(Mouse.GetPosition(this));

    /// <summary>
    /// Multiplies the zoom by <paramref name="zoom"/>, keeping the graph point
    /// <paramref name="location"/> where it is on screen.
    /// </summary>
    public void ZoomAtPosition(double zoom, Point location)
    {
        double newZoom = Math.Clamp(_zoom * zoom, MinZoom, MaxZoom);
        Point onScreen = new((location.X - ViewportLocation.X) * _zoom, (location.Y - ViewportLocation.Y) * _zoom);
        _zoom = newZoom;
        ViewportLocation = new Point(location.X - onScreen.X / newZoom, location.Y - onScreen.Y / newZoom);
        UpdateViewport();
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        if (GetTemplateChild("PART_ItemsHost") is UIElement itemsHost)
        {
            var transform = new TransformGroup();
            transform.Children.Add(_pan);
            transform.Children.Add(_scale);
            itemsHost.RenderTransform = transform;
        }

        UpdateViewport();
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
        base.OnRenderSizeChanged(sizeInfo);
        UpdateViewport();
    }

    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
        base.OnMouseWheel(e);
        ZoomAtPosition(e.Delta > 0 ? WheelZoomStep : 1 / WheelZoomStep, MouseLocation);
        e.Handled = true;
    }

    private Point ToGraph(Point onScreen) =>
        new(onScreen.X / _zoom + ViewportLocation.X, onScreen.Y / _zoom + ViewportLocation.Y);

    private void UpdateViewport()
    {
        _scale.ScaleX = _scale.ScaleY = _zoom;
        _pan.X = -ViewportLocation.X;
        _pan.Y = -ViewportLocation.Y;
        ViewportSize = new Size(ActualWidth / _zoom, ActualHeight / _zoom);
    }

    private static void OnViewportLocationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((NodifyEditor)d).UpdateViewport();
    }

    /// <summary>
    /// A click on an item selects it alone, or with Ctrl adds it to the selection or takes it out;
    /// a click beside the items clears the selection.
    /// </summary>
    private void OnItemsMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        IList? selected = SelectedItems;
        if (selected is null || e.OriginalSource is not DependencyObject source)
        {
            return;
        }

        DependencyObject? container = ContainerFromElement(source);
        object? item = container is null ? null : ItemContainerGenerator.ItemFromContainer(container);
        bool add = Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
        if (item is null || item == DependencyProperty.UnsetValue)
        {
            if (!add)
            {
                selected.Clear();
            }
        }
        else if (add)
        {
            if (selected.Contains(item))
            {
                selected.Remove(item);
            }
            else
            {
                selected.Add(item);
            }
        }
        else if (selected.Count != 1 || !selected.Contains(item))
        {
            selected.Clear();
            selected.Add(item);
        }

        ReportSelectionChanges();
    }

    private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var editor = (NodifyEditor)d;
        if (e.OldValue is INotifyCollectionChanged oldItems)
        {
            oldItems.CollectionChanged -= editor.OnSelectedItemsCollectionChanged;
        }

        if (e.NewValue is INotifyCollectionChanged newItems)
        {
            newItems.CollectionChanged += editor.OnSelectedItemsCollectionChanged;
        }

        editor.ReportSelectionChanges();
    }

    private void OnSelectedItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        ReportSelectionChanges();
    }

    /// <summary>
    /// Compares the selection with the one last reported, and raises SelectionChanged with the
    /// items added and removed since.
    /// </summary>
    private void ReportSelectionChanges()
    {
        List<object> current = SelectedItems?.Cast<object>().ToList() ?? [];
        List<object> added = current.Except(_selectionSnapshot).ToList();
        List<object> removed = _selectionSnapshot.Except(current).ToList();
        _selectionSnapshot = current;
        if (added.Count > 0 || removed.Count > 0)
        {
            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, removed, added));
        }
    }
}
