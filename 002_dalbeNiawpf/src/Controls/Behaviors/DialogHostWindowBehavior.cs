/*
 * Turns a WPF window into a host for one MaterialDesign dialog and, optionally, sizes the window
 * once for the current screen. When the window is initialized, its content is replaced by a
 * transparent DialogHost whose height follows the window, and the behavior's dialog properties are
 * copied into it; later changes to those properties are copied again through
 * OnDialogPropertyChanged. Scaling goes through WpfWindowScaler using the screen of the main
 * window. Two static fields hold the last screen and the size the user dragged to, and every
 * instance shares them, so a later window on the same screen reuses that size. Closing the window
 * closes an open dialog with a Cancel result.
 */
using dalbeNia.wpf.Common;
using MaterialDesignThemes.Wpf;
using Microsoft.Xaml.Behaviors;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;

namespace dalbeNia.wpf.Controls.Behaviors;

public class DialogHostWindowBehavior : Behavior<Window>
{
    public static readonly DependencyProperty DialogIdentifierProperty =
        DependencyProperty.Register(
            nameof(DialogIdentifier),
            typeof(object),
            typeof(DialogHostWindowBehavior),
            new PropertyMetadata(null, OnDialogPropertyChanged)
        );

    public static readonly DependencyProperty DialogContentProperty =
        DependencyProperty.Register(
            nameof(DialogContent),
            typeof(object),
            typeof(DialogHostWindowBehavior),
            new PropertyMetadata(null, OnDialogPropertyChanged)
        );

    public static readonly DependencyProperty CloseOnClickAwayProperty =
        DependencyProperty.Register(
            nameof(CloseOnClickAway),
            typeof(bool),
            typeof(DialogHostWindowBehavior),
            new PropertyMetadata(false, OnDialogPropertyChanged)
        );

    public static readonly DependencyProperty DialogCornerRadiusProperty =
        DependencyProperty.Register(
            nameof(DialogCornerRadius),
            typeof(double),
            typeof(DialogHostWindowBehavior),
            new PropertyMetadata(UserInterfaceConstants.DefaultDialogHostWindowCornerRadius, OnDialogPropertyChanged)
        );

    public static readonly DependencyProperty EnableScalingProperty =
        DependencyProperty.Register(
            nameof(EnableScaling),
            typeof(bool),
            typeof(DialogHostWindowBehavior),
            new PropertyMetadata(true)
        );

    /// <summary>
    /// When null, the settings from GetDefaultScalingSettings are used instead.
    /// </summary>
    public static readonly DependencyProperty ScalingSettingsProperty =
        DependencyProperty.Register(
            nameof(ScalingSettings),
            typeof(WpfWindowScalerSettings),
            typeof(DialogHostWindowBehavior)
        );

    private DialogHost? _dialogHost;
    /// <summary>
    /// Static, so every behavior instance shares it; only its DeviceName is compared to detect a
    /// move to another screen.
    /// </summary>
    private static Screen? _previousScreen;
    /// <summary>
    /// Static, shared across instances, and passed to ScaleForm as the preferred size; it is
    /// cleared when the screen changes.
    /// </summary>
    private static Size? _userModifiedSize;
    /// <summary>
    /// Per instance; set once scaling has run so that only later resizes are recorded as user
    /// sizes.
    /// </summary>
    private bool _hasScaledWindow;

    public object? DialogIdentifier
    {
        get => GetValue(DialogIdentifierProperty);
        set => SetValue(DialogIdentifierProperty, value);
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

    public double DialogCornerRadius
    {
        get => (double)GetValue(DialogCornerRadiusProperty);
        set => SetValue(DialogCornerRadiusProperty, value);
    }

    public bool EnableScaling
    {
        get => (bool)GetValue(EnableScalingProperty);
        set => SetValue(EnableScalingProperty, value);
    }

    public WpfWindowScalerSettings? ScalingSettings
    {
        get => (WpfWindowScalerSettings?)GetValue(ScalingSettingsProperty);
        set => SetValue(ScalingSettingsProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        if (AssociatedObject is null) return;

        // Setup waits for Initialized, so any Content set on the window in XAML is replaced by the
        // dialog host at that point.
        AssociatedObject.Initialized += AssociatedObject_Initialized;
        AssociatedObject.SizeChanged += AssociatedObject_SizeChanged;
        AssociatedObject.Closing += AssociatedObject_Closing;
    }

    protected override void OnDetaching()
    {
        if (AssociatedObject is not null)
        {
            AssociatedObject.Initialized -= AssociatedObject_Initialized;
            AssociatedObject.SizeChanged -= AssociatedObject_SizeChanged;
            AssociatedObject.Closing -= AssociatedObject_Closing;
        }

        // Only the reference is dropped; the host stays as the window's content.
        _dialogHost = null;
        base.OnDetaching();
    }

    private void AssociatedObject_Initialized(object? sender, EventArgs e)
    {
        InitializeDialogHost();

        if (EnableScaling)
        {
            ApplyWindowScaling();
        }

        WinApiHelper.SetWindowTitleBarColor(AssociatedObject, "SurfaceBrush");
    }

    private void AssociatedObject_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Resizes before scaling or while the window is hidden are ignored. For example, if a
        // window scaled to 1000x710 is dragged to 1100x800, that size is stored and handed to
        // ScaleForm for the next window on the same screen.
        if (_hasScaledWindow && AssociatedObject.Visibility == Visibility.Visible)
        {
            _userModifiedSize = e.NewSize;
        }
    }

    private void AssociatedObject_Closing(object sender, CancelEventArgs e)
    {
        // The dialog is closed only if no earlier handler has already cancelled the close; the
        // awaiting caller receives SessionExpiredReLoginResult.Cancel.
        if (_dialogHost is not null && DialogHost.IsDialogOpen(DialogIdentifier) && !e.Cancel)
        {
            DialogHost.Close(DialogIdentifier, SessionExpiredReLoginResult.Cancel);
        }
    }

    private static void OnDialogPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is DialogHostWindowBehavior behavior)
        {
            // Before initialization _dialogHost is null and the update returns at once; values set
            // earlier are applied by the call at the end of InitializeDialogHost.
            behavior.UpdateDialogHostProperties();
        }
    }

    private void InitializeDialogHost()
    {
        if (AssociatedObject is null) return;

        _dialogHost = new DialogHost
        {
            VerticalAlignment = VerticalAlignment.Center,
            DialogBackground = Brushes.Transparent,
            Background = Brushes.Transparent,
            DialogMargin = new Thickness(0),
            CornerRadius = new CornerRadius(DialogCornerRadius),
            DialogContentUniformCornerRadius = DialogCornerRadius,
        };

        try
        {
            // FindResource throws when the key is missing, so the catch below keeps the host's
            // default style.
            if (AssociatedObject.FindResource("MaterialDesignDialogHostModified") is Style modifiedDialogStyle)
            {
                _dialogHost.Style = modifiedDialogStyle;
            }
        }
        catch (ResourceReferenceKeyNotFoundException)
        {
        }

        // Binding the height to the window's ActualHeight lets the host fill the window while its
        // content stays vertically centered.
        System.Windows.Data.Binding heightBinding = new()
        {
            Source = AssociatedObject,
            Path = new PropertyPath(nameof(FrameworkElement.ActualHeight))
        };
        _dialogHost.SetBinding(FrameworkElement.HeightProperty, heightBinding);

        AssociatedObject.Content = _dialogHost;
        UpdateDialogHostProperties();
    }

    private void UpdateDialogHostProperties()
    {
        if (_dialogHost is null) return;

        _dialogHost.Identifier = DialogIdentifier;
        _dialogHost.CloseOnClickAway = CloseOnClickAway;
        _dialogHost.CornerRadius = new CornerRadius(DialogCornerRadius);
        _dialogHost.DialogContentUniformCornerRadius = DialogCornerRadius;
        _dialogHost.Content = DialogContent;
    }

    #region Window Scaling
    private void ApplyWindowScaling()
    {
        if (AssociatedObject is null) return;

        var mainWindow = WpfWindowScaler.MainWpfWindow;
        if (mainWindow is null) return;

        try
        {
            // The screen is taken from the main window's handle, not from this window.
            Screen currentScreen = Screen.FromHandle(new WindowInteropHelper(WpfWindowScaler.MainWpfWindow).Handle);

            // If both device names are null they count as the same screen, so the stored size is
            // kept.
            if (currentScreen?.DeviceName != _previousScreen?.DeviceName)
            {
                _userModifiedSize = null;
            }

            // Scaling runs at most once per behavior instance.
            if (!_hasScaledWindow)
            {
                var settings = ScalingSettings ?? GetDefaultScalingSettings();

                WpfWindowScaler.ScaleForm(
                    AssociatedObject,
                    settings,
                    _userModifiedSize,
                    currentScreen?.WorkingArea.Width,
                    currentScreen?.WorkingArea.Height
                );

                _hasScaledWindow = true;

                // Only Manual is switched to CenterScreen; any other startup location is left as
                // set.
                if (AssociatedObject.WindowStartupLocation == WindowStartupLocation.Manual)
                {
                    AssociatedObject.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }

            // Recorded even when no scaling happened, so the next comparison uses this screen.
            _previousScreen = currentScreen;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds a new settings object on each call; its values are passed unchanged to ScaleForm when
    /// ScalingSettings is unset.
    /// </summary>
    private static WpfWindowScalerSettings GetDefaultScalingSettings()
    {
        return new()
        {
            HeightLessThan768 = 550,
            Height768 = 600,
            Height900 = 710,
            Height1080 = 850,
            Height1200 = 950,
            Height1440 = 1100,
            Height2304 = 1600,
            WidthLessThan1366 = 950,
            Width1366 = 1000,
            Width1600 = 1150,
            Width1920 = 1400,
            Width2560 = 1800,
            Width4096 = 2800
        };
    }
    #endregion
}
