// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository (002 JaldaTraView): shows its Message while IsActive, and the messages of its
// MessageQueue one after another.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaterialDesignThemes.Wpf;

public class Snackbar : Control
{
    public static readonly DependencyProperty MessageQueueProperty =
        DependencyProperty.Register(nameof(MessageQueue), typeof(SnackbarMessageQueue), typeof(Snackbar),
            new FrameworkPropertyMetadata(null, OnMessageQueueChanged));

    public static readonly DependencyProperty IsActiveProperty =
        DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(Snackbar),
            new FrameworkPropertyMetadata(false, OnIsActiveChanged));

    public static readonly DependencyProperty MessageProperty =
        DependencyProperty.Register(nameof(Message), typeof(SnackbarMessage), typeof(Snackbar));

    private TaskCompletionSource? _hidden;

    static Snackbar()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(Snackbar), new FrameworkPropertyMetadata(typeof(Snackbar)));
    }

    public SnackbarMessageQueue? MessageQueue
    {
        get => (SnackbarMessageQueue?)GetValue(MessageQueueProperty);
        set => SetValue(MessageQueueProperty, value);
    }

    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    public SnackbarMessage? Message
    {
        get => (SnackbarMessage?)GetValue(MessageProperty);
        set => SetValue(MessageProperty, value);
    }

    /// <summary>
    /// Shows one queued message until its duration ends, its action runs or IsActive is set to
    /// false.
    /// </summary>
    internal async Task ShowAsync(object content, object? actionContent, Action? action, TimeSpan duration)
    {
        var hidden = new TaskCompletionSource();
        var message = new SnackbarMessage { Content = content, ActionContent = actionContent };
        if (action is not null)
        {
            message.ActionCommand = new SnackbarActionCommand(() =>
            {
                action();
                IsActive = false;
            });
        }

        Message = message;
        IsActive = true;
        _hidden = hidden;
        await Task.WhenAny(Task.Delay(duration), hidden.Task);
        _hidden = null;
        IsActive = false;
        Message = null;
        // Frees the content and action content, which the next message may show again.
        message.Content = null;
        message.ActionContent = null;
    }

    private static void OnMessageQueueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var snackbar = (Snackbar)d;
        (e.OldValue as SnackbarMessageQueue)?.Detach(snackbar);
        (e.NewValue as SnackbarMessageQueue)?.Attach(snackbar);
    }

    private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (!(bool)e.NewValue)
        {
            ((Snackbar)d)._hidden?.TrySetResult();
        }
    }

    private sealed class SnackbarActionCommand(Action execute) : ICommand
    {
        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object? parameter) => true;

        public void Execute(object? parameter) => execute();
    }
}
