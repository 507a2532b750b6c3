// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository (002 SnackbarController, JaldaTraView, UsersPageViewModel; 003 IoCConfig). Messages
// wait in order (a promoted one goes first) and are shown one at a time, each for its duration, on
// the Snackbar that uses this queue; with DiscardDuplicates, a message whose content is already
// waiting or showing is dropped unless it is never to be considered a duplicate.
namespace MaterialDesignThemes.Wpf;

public class SnackbarMessageQueue : ISnackbarMessageQueue
{
    private static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(3);

    private readonly LinkedList<QueuedMessage> _waiting = new();
    private readonly List<Snackbar> _snackbars = [];
    private QueuedMessage? _showing;
    private bool _pumping;

    public bool DiscardDuplicates { get; set; }

    public void Enqueue(object content) =>
        Enqueue(content, null, null, null, false, false);

    public void Enqueue(object content, object? actionContent, Action<object?>? actionHandler, object? actionArgument,
        bool promote, bool neverConsiderToBeDuplicate, TimeSpan? durationOverride = null) =>
        Enqueue<object?>(content, actionContent, actionHandler, actionArgument, promote, neverConsiderToBeDuplicate, durationOverride);

    public void Enqueue<TArgument>(object content, object? actionContent, Action<TArgument?>? actionHandler,
        TArgument? actionArgument, bool promote, bool neverConsiderToBeDuplicate, TimeSpan? durationOverride = null)
    {
        ArgumentNullException.ThrowIfNull(content);
        Action? action = actionHandler is null ? null : () => actionHandler(actionArgument);
        var message = new QueuedMessage(content, actionContent, action, durationOverride ?? DefaultDuration);
        lock (_waiting)
        {
            if (DiscardDuplicates && !neverConsiderToBeDuplicate
                && (_waiting.Any(waiting => Equals(waiting.Content, content)) || Equals(_showing?.Content, content)))
            {
                return;
            }

            if (promote)
            {
                _waiting.AddFirst(message);
            }
            else
            {
                _waiting.AddLast(message);
            }
        }

        StartShowing();
    }

    internal void Attach(Snackbar snackbar)
    {
        lock (_waiting)
        {
            _snackbars.Remove(snackbar);
            _snackbars.Add(snackbar);
        }

        StartShowing();
    }

    internal void Detach(Snackbar snackbar)
    {
        lock (_waiting)
        {
            _snackbars.Remove(snackbar);
        }
    }

    /// <summary>Shows the waiting messages on the snackbar that took this queue last.</summary>
    private void StartShowing()
    {
        Snackbar? snackbar;
        lock (_waiting)
        {
            snackbar = _snackbars.LastOrDefault();
            if (snackbar is null || _pumping || _waiting.Count == 0)
            {
                return;
            }

            _pumping = true;
        }

        snackbar.Dispatcher.BeginInvoke(() => ShowWaitingAsync(snackbar));
    }

    private async Task ShowWaitingAsync(Snackbar snackbar)
    {
        try
        {
            while (true)
            {
                QueuedMessage message;
                lock (_waiting)
                {
                    if (_waiting.First is null || !_snackbars.Contains(snackbar))
                    {
                        _showing = null;
                        return;
                    }

                    message = _waiting.First.Value;
                    _waiting.RemoveFirst();
                    _showing = message;
                }

                await snackbar.ShowAsync(message.Content, message.ActionContent, message.Action, message.Duration);
            }
        }
        finally
        {
            lock (_waiting)
            {
                _pumping = false;
            }

            // A snackbar that took the queue meanwhile shows what is left.
            StartShowing();
        }
    }

    private sealed record QueuedMessage(object Content, object? ActionContent, Action? Action, TimeSpan Duration);
}
