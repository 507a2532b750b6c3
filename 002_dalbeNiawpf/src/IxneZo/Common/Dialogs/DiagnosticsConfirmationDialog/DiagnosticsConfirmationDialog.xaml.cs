/*
 * Shows a confirmation question whose texts are set through four dependency properties, and, when
 * given a positive time span, a live countdown in Details. The full constructor chains to the
 * parameterless one, so the markup is loaded and the Loaded, Unloaded and timer Tick handlers are
 * wired before the fields are set and the timer starts. On load, the caller's Details is replaced
 * by text formatted from the device type, the device name and the remaining time. Each one-second
 * tick then lowers the remaining time and reformats that text. The timer stops when the time
 * reaches zero or when the dialog unloads.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using JaldaTra.Shared.OnlineDevices;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.DiagnosticsConfirmationDialog;

public partial class DiagnosticsConfirmationDialog
{
    public DiagnosticsConfirmationDialog(
        string question,
        string details,
        string confirmButtonText,
        string cancelButtonText,
        OnlineDeviceType deviceType,
        string deviceName,
        TimeSpan timeLeft) : this()
    {
        Question = question;
        Details = details;
        ConfirmButtonText = confirmButtonText;
        CancelButtonText = cancelButtonText;
        _deviceType = deviceType;
        _deviceName = deviceName;
        _timeLeft = timeLeft;

        // With zero or negative time no countdown runs, and the caller's Details stays as given.
        if (_timeLeft > TimeSpan.Zero)
        {
            _countdownTimer.Start();
        }
    }

    private readonly DispatcherTimer _countdownTimer = new()
    {
        Interval = TimeSpan.FromSeconds(1)
    };

    private readonly OnlineDeviceType _deviceType;
    private readonly string _deviceName = string.Empty;
    /// <summary>
    /// Remaining time; each tick lowers it, and it is clamped to zero when a tick takes it to or
    /// past zero.
    /// </summary>
    private TimeSpan _timeLeft;

    public DiagnosticsConfirmationDialog()
    {
        InitializeComponent();

        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
        _countdownTimer.Tick += OnCountdownTick;
    }

    /// <summary>
    /// Identifies the CancelButtonText dependency property.
    /// </summary>
    public static readonly DependencyProperty CancelButtonTextProperty =
        DependencyProperty.Register(nameof(CancelButtonText), typeof(string), typeof(DiagnosticsConfirmationDialog), new FrameworkPropertyMetadata());

    public string CancelButtonText
    {
        // An unset property reads as an empty string rather than null.
        get => GetValue(CancelButtonTextProperty)?.ToString() ?? string.Empty;
        set => SetValue(CancelButtonTextProperty, value);
    }

    /// <summary>
    /// Identifies the ConfirmButtonText dependency property.
    /// </summary>
    public static readonly DependencyProperty ConfirmButtonTextProperty =
        DependencyProperty.Register(nameof(ConfirmButtonText), typeof(string), typeof(DiagnosticsConfirmationDialog), new FrameworkPropertyMetadata());

    public string ConfirmButtonText
    {
        get => GetValue(ConfirmButtonTextProperty)?.ToString() ?? string.Empty;
        set => SetValue(ConfirmButtonTextProperty, value);
    }

    /// <summary>
    /// Identifies the Details dependency property.
    /// </summary>
    public static readonly DependencyProperty DetailsProperty =
        DependencyProperty.Register(nameof(Details), typeof(string), typeof(DiagnosticsConfirmationDialog), new FrameworkPropertyMetadata());

    public string Details
    {
        get => GetValue(DetailsProperty)?.ToString() ?? string.Empty;
        set => SetValue(DetailsProperty, value);
    }

    /// <summary>
    /// Identifies the Question dependency property.
    /// </summary>
    public static readonly DependencyProperty QuestionProperty =
        DependencyProperty.Register(nameof(Question), typeof(string), typeof(DiagnosticsConfirmationDialog), new FrameworkPropertyMetadata());

    public string Question
    {
        get => GetValue(QuestionProperty)?.ToString() ?? string.Empty;
        set => SetValue(QuestionProperty, value);
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Uses the same test as the constructor, so Details is reformatted only when a countdown
        // was started.
        if (_timeLeft > TimeSpan.Zero)
        {
            Details = DevicesDiagnosticsMappers.FormatActiveConfirmationText(_deviceType, _deviceName, _timeLeft);
        }
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        // Stopping here keeps further ticks from updating a dialog that is no longer shown.
        _countdownTimer.Stop();
    }

    private void OnCountdownTick(object? sender, EventArgs e)
    {
        // Starting at 3 s, the ticks show 2 s, 1 s, then 0 s, and the timer stops. Starting at 1.5
        // s, the second tick reaches -0.5 s, which is clamped to 0.
        _timeLeft -= TimeSpan.FromSeconds(1);

        if (_timeLeft <= TimeSpan.Zero)
        {
            _countdownTimer.Stop();
            _timeLeft = TimeSpan.Zero;
        }

        // Runs after the clamp, so the last tick displays zero instead of a negative time.
        Details = DevicesDiagnosticsMappers.FormatActiveConfirmationText(_deviceType, _deviceName, _timeLeft);
    }
}
