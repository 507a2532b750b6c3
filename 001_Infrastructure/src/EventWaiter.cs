/*
 * Holds a check until the device session disconnects: a session that is not prepared passes at
 * once, otherwise the client is told the lock was replaced and the check completes when
 * Disconnected fires, or throws when the token is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

internal sealed class EventWaiter : IConnectionChecker
{
    private ProgrammingRequest _entry;
    private IDeviceSession _context;
    private IClientEvents _eventSource;
    private readonly TaskCompletionSource<bool> _completion;

    public EventWaiter(ProgrammingRequest entry, IDeviceSession context, IClientEvents eventSource)
    {
        _entry = entry;
        _context = context;
        _eventSource = eventSource;
        _completion = new TaskCompletionSource<bool>();
    }

    public async Task<bool> CheckAsync(CancellationToken token)
    {
        if (!_context.IsPrepared)
        {
            return true;
        }

        // Subscribing before the notification means a disconnect raised during OnLockReplaced
        // still completes the wait, and the finally block detaches the handler whether the wait
        // ends normally or by cancellation.
        _context.Disconnected += OnEventRaised;
        try
        {
            _eventSource.OnLockReplaced(_entry);
            await _completion.Task.WaitAsync(token);
            return true;
        }
        finally
        {
            _context.Disconnected -= OnEventRaised;
        }
    }

    private void OnEventRaised(object sender, EventArgs e)
    {
        _completion.TrySetResult(true);
    }
}
