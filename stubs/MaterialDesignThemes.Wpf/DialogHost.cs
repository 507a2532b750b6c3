// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository (002: GenericDialogHandler, the dialog view models, DialogHostWindowBehavior,
// JaldaTraView, IxneZoLoginWindow). A DialogHost shows its Content, and while a dialog is open,
// the dialog content in an overlay over it. Show(content, identifier) opens the loaded host with
// that Identifier and completes with the value given to Close(identifier, result) or to
// CloseDialogCommand.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace MaterialDesignThemes.Wpf;

public class DialogHost : ContentControl
{
    /// <summary>Closes the host that it is routed to; its parameter is the dialog's result.</summary>
    public static readonly RoutedCommand CloseDialogCommand = new(nameof(CloseDialogCommand), typeof(DialogHost));

    public static readonly DependencyProperty IdentifierProperty =
        DependencyProperty.Register(nameof(Identifier), typeof(object), typeof(DialogHost));

    public static readonly DependencyProperty IsOpenProperty =
        DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(DialogHost),
            new FrameworkPropertyMetadata(false, OnIsOpenChanged));

    public static readonly DependencyProperty DialogContentProperty =
        DependencyProperty.Register(nameof(DialogContent), typeof(object), typeof(DialogHost));

    public static readonly DependencyProperty CloseOnClickAwayProperty =
        DependencyProperty.Register(nameof(CloseOnClickAway), typeof(bool), typeof(DialogHost));

    public static readonly DependencyProperty DialogBackgroundProperty =
        DependencyProperty.Register(nameof(DialogBackground), typeof(Brush), typeof(DialogHost));

    public static readonly DependencyProperty DialogMarginProperty =
        DependencyProperty.Register(nameof(DialogMargin), typeof(Thickness), typeof(DialogHost));

    public static readonly DependencyProperty CornerRadiusProperty =
        DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(DialogHost));

    public static readonly DependencyProperty DialogContentUniformCornerRadiusProperty =
        DependencyProperty.Register(nameof(DialogContentUniformCornerRadius), typeof(double), typeof(DialogHost),
            new FrameworkPropertyMetadata(0d, OnDialogContentUniformCornerRadiusChanged));

    private static readonly List<DialogHost> LoadedHosts = [];

    private TaskCompletionSource<object?>? _pendingResult;
    private Border? _dialogCard;
    private ContentPresenter? _dialogPresenter;

    static DialogHost()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogHost), new FrameworkPropertyMetadata(typeof(DialogHost)));
    }

    public DialogHost()
    {
        Loaded += (_, _) => { lock (LoadedHosts) { LoadedHosts.Add(this); } };
        Unloaded += (_, _) => { lock (LoadedHosts) { LoadedHosts.Remove(this); } };
        CommandBindings.Add(new CommandBinding(CloseDialogCommand, OnCloseDialogCommand, (_, e) => e.CanExecute = IsOpen));
    }

    public object? Identifier
    {
        get => GetValue(IdentifierProperty);
        set => SetValue(IdentifierProperty, value);
    }

    public bool IsOpen
    {
        get => (bool)GetValue(IsOpenProperty);
        set => SetValue(IsOpenProperty, value);
    }

    public object? DialogContent
    {
        get => GetValue(DialogContentProperty);
        set => SetValue(DialogContentProperty, value);
    }

    public bool CloseOnClickAway
    {
        get => (bool)GetValue(CloseOnClickAwayProperty);
        set => SetValue(CloseOnClickAwayProperty, value);
    }

    public Brush? DialogBackground
    {
        get => (Brush?)GetValue(DialogBackgroundProperty);
        set => SetValue(DialogBackgroundProperty, value);
    }

    public Thickness DialogMargin
    {
        get => (Thickness)GetValue(DialogMarginProperty);
        set => SetValue(DialogMarginProperty, value);
    }

    public CornerRadius CornerRadius
    {
        get => (CornerRadius)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    public double DialogContentUniformCornerRadius
    {
        get => (double)GetValue(DialogContentUniformCornerRadiusProperty);
        set => SetValue(DialogContentUniformCornerRadiusProperty, value);
    }

    /// <summary>
    /// Opens the loaded host whose Identifier equals <paramref name="dialogIdentifier"/> with
    /// <paramref name="content"/>; the task completes with the result that the dialog is closed with.
    /// </summary>
    public static Task<object?> Show(object content, object? dialogIdentifier)
    {
        DialogHost host = GetHost(dialogIdentifier);
        return host.Dispatcher.Invoke(() => host.Open(content));
    }

    /// <summary>False also when no loaded host has the identifier.</summary>
    public static bool IsDialogOpen(object? dialogIdentifier)
    {
        DialogHost? host = FindHost(dialogIdentifier);
        return host is not null && host.Dispatcher.Invoke(() => host.IsOpen);
    }

    public static void Close(object? dialogIdentifier, object? parameter)
    {
        DialogHost host = GetHost(dialogIdentifier);
        host.Dispatcher.Invoke(() =>
        {
            if (!host.IsOpen)
            {
                throw new InvalidOperationException("The DialogHost is not open.");
            }

            host.CloseDialog(parameter);
        });
    }

    public override void OnApplyTemplate()
    {
        if (GetTemplateChild("PART_Overlay") is UIElement oldOverlay)
        {
            oldOverlay.MouseLeftButtonUp -= OnOverlayMouseLeftButtonUp;
        }

        base.OnApplyTemplate();
        _dialogCard = GetTemplateChild("PART_DialogCard") as Border;
        _dialogPresenter = GetTemplateChild("PART_DialogContent") as ContentPresenter;
        if (GetTemplateChild("PART_Overlay") is UIElement overlay)
        {
            overlay.MouseLeftButtonUp += OnOverlayMouseLeftButtonUp;
        }

        UpdateDialogCornerRadius();
    }

    private static DialogHost GetHost(object? dialogIdentifier) =>
        FindHost(dialogIdentifier)
        ?? throw new InvalidOperationException($"No loaded DialogHost has the Identifier '{dialogIdentifier}'.");

    private static DialogHost? FindHost(object? dialogIdentifier)
    {
        List<DialogHost> hosts;
        lock (LoadedHosts)
        {
            hosts = LoadedHosts.ToList();
        }

        List<DialogHost> matching = hosts
            .Where(host => host.Dispatcher.Invoke(() => Equals(host.Identifier, dialogIdentifier)))
            .ToList();
        return matching.Count switch
        {
            0 => null,
            1 => matching[0],
            _ => throw new InvalidOperationException($"Several loaded DialogHosts have the Identifier '{dialogIdentifier}'."),
        };
    }

    private Task<object?> Open(object content)
    {
        if (IsOpen)
        {
            throw new InvalidOperationException("The DialogHost is already open.");
        }

        var pendingResult = new TaskCompletionSource<object?>();
        _pendingResult = pendingResult;
        DialogContent = content;
        IsOpen = true;
        // Focus goes into the dialog, so that CloseDialogCommand run without a target is routed
        // from there to this host.
        Dispatcher.BeginInvoke(DispatcherPriority.Input, () =>
            _dialogPresenter?.MoveFocus(new TraversalRequest(FocusNavigationDirection.First)));
        return pendingResult.Task;
    }

    private void CloseDialog(object? result)
    {
        TaskCompletionSource<object?>? pendingResult = _pendingResult;
        _pendingResult = null;
        IsOpen = false;
        DialogContent = null;
        pendingResult?.TrySetResult(result);
    }

    private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var host = (DialogHost)d;
        // Closed by setting IsOpen: the dialog's result is null.
        if (!(bool)e.NewValue && host._pendingResult is not null)
        {
            host.CloseDialog(null);
        }
    }

    private void OnCloseDialogCommand(object sender, ExecutedRoutedEventArgs e)
    {
        if (IsOpen)
        {
            CloseDialog(e.Parameter);
        }

        e.Handled = true;
    }

    private void OnOverlayMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        // Only a click on the overlay itself, not on the dialog over it.
        if (CloseOnClickAway && IsOpen && ReferenceEquals(e.OriginalSource, sender))
        {
            CloseDialog(null);
        }
    }

    private static void OnDialogContentUniformCornerRadiusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((DialogHost)d).UpdateDialogCornerRadius();
    }

    private void UpdateDialogCornerRadius()
    {
        if (_dialogCard is not null)
        {
            _dialogCard.CornerRadius = new CornerRadius(DialogContentUniformCornerRadius);
        }
    }
}
