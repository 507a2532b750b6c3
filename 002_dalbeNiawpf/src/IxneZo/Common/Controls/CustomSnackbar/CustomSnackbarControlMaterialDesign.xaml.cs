/*
 * Exposes the settings of a snackbar user control as WPF dependency properties: the message text,
 * a close command, two on/off flags, a MaterialDesignThemes message queue and a host mode. The
 * class holds no logic of its own; each CLR property only reads or writes its registered
 * dependency property, so values can come from bindings, styles or code. Nothing here links the
 * flags, the queue or the host mode to each other.
 */
using System.Windows;
using System.Windows.Controls;

using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls.CustomSnackbar;

internal partial class CustomSnackbarControl : UserControl
{
    /// <summary>
    /// Each registration names this control as owner; reference-typed properties default to null
    /// until a value is set.
    /// </summary>
    public static readonly DependencyProperty SnackbarMessageProperty = DependencyProperty.Register(nameof(SnackbarMessage), typeof(string), typeof(CustomSnackbarControl), new PropertyMetadata(default(string)));
    public static readonly DependencyProperty CloseSnackbarCommandProperty = DependencyProperty.Register(nameof(CloseSnackbarCommand), typeof(IRelayCommand), typeof(CustomSnackbarControl), new PropertyMetadata(default(IRelayCommand)));
    /// <summary>
    /// Both activity flags default to false and are independent of each other.
    /// </summary>
    public static readonly DependencyProperty IsSnackbarActiveProperty = DependencyProperty.Register(nameof(IsSnackbarActive), typeof(bool), typeof(CustomSnackbarControl), new PropertyMetadata(defaultValue: false));
    public static readonly DependencyProperty IsSnackbarWithQueueActiveProperty = DependencyProperty.Register(nameof(IsSnackbarWithQueueActive), typeof(bool), typeof(CustomSnackbarControl), new PropertyMetadata(defaultValue: false));
    public static readonly DependencyProperty SnackbarMessageQueueProperty = DependencyProperty.Register(nameof(SnackbarMessageQueue), typeof(MaterialDesignThemes.Wpf.ISnackbarMessageQueue), typeof(CustomSnackbarControl), new PropertyMetadata(default(MaterialDesignThemes.Wpf.ISnackbarMessageQueue)));
    /// <summary>
    /// When no value is assigned, HostMode reads as CustomSnackbarHostMode.Window.
    /// </summary>
    public static readonly DependencyProperty HostModeProperty = DependencyProperty.Register(nameof(HostMode), typeof(CustomSnackbarHostMode), typeof(CustomSnackbarControl), new PropertyMetadata(CustomSnackbarHostMode.Window));
    
    public CustomSnackbarControl()
    {
        // Builds the visual content declared in the partial class's XAML; it must run before any
        // named element of that markup is used.
        InitializeComponent();
    }

    /// <summary>
    /// Bindings and styles can set the dependency property without calling this setter, so logic
    /// placed in these wrappers would be skipped.
    /// </summary>
    public string SnackbarMessage
    {
        get => (string)GetValue(SnackbarMessageProperty);
        set => SetValue(SnackbarMessageProperty, value);
    }
    
    public IRelayCommand CloseSnackbarCommand
    {
        get => (IRelayCommand)GetValue(CloseSnackbarCommandProperty);
        set => SetValue(CloseSnackbarCommandProperty, value);
    }

    public bool IsSnackbarActive
    {
        get => (bool)GetValue(IsSnackbarActiveProperty);
        set => SetValue(IsSnackbarActiveProperty, value);
    }

    public bool IsSnackbarWithQueueActive
    {
        get => (bool)GetValue(IsSnackbarWithQueueActiveProperty);
        set => SetValue(IsSnackbarWithQueueActiveProperty, value);
    }
        
    public MaterialDesignThemes.Wpf.ISnackbarMessageQueue SnackbarMessageQueue
    {
        get => (MaterialDesignThemes.Wpf.ISnackbarMessageQueue)GetValue(SnackbarMessageQueueProperty);
        set => SetValue(SnackbarMessageQueueProperty, value);
    }
        
    public CustomSnackbarHostMode HostMode
    {
        get => (CustomSnackbarHostMode)GetValue(HostModeProperty);
        set => SetValue(HostModeProperty, value);
    }
}
