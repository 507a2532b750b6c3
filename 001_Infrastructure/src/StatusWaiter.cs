/*
 * Holds a check until the device session connects: a session that is not ready passes at once,
 * otherwise the client is told the lock disconnected and the check completes when Connected fires,
 * or throws when the token is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

internal sealed class StatusWaiter : IConnectionChecker
{
    private ProgrammingRequest _entry;
    private IDeviceSession _context;
    private IClientEvents _eventSource;
    private readonly TaskCompletionSource<bool> _completion;

    public StatusWaiter(ProgrammingRequest entry, IDeviceSession context, IClientEvents eventSource)
    {
        _entry = entry;
        _context = context;
        _eventSource = eventSource;
        _completion = new TaskCompletionSource<bool>();
    }

    public async Task<bool> CheckAsync(CancellationToken token)
    {
        if (!_context.IsReady())
        {
            return true;
        }

        // The handler is attached before OnLockDisconnected so that a Connected event raised
        // during that call is not missed.
        _context.Connected += OnStatusChanged;
        try
        {
            _eventSource.OnLockDisconnected(_entry);
            await _completion.Task.WaitAsync(token);
            return true;
        }
        finally
        {
            _context.Connected -= OnStatusChanged;
        }
    }

    private void OnStatusChanged(object sender, EventArgs e)
    {
        _completion.TrySetResult(true);
    }
}
