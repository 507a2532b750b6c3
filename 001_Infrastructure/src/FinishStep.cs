using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Waits until the programming key is connected again: the first step of each run, and the step
/// a workflow awaits when the key's connection changed. With stopWhenDisconnected (the fallback
/// taken when no key is connected) it does not wait: the run finishes there.
/// </summary>
internal sealed class FinishStep(IDeviceSession session, IClientEvents events, bool stopWhenDisconnected) : IConnectionChecker
{
    private readonly TaskCompletionSource<bool> connected = new();

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        if (session.IsConnected())
        {
            return true;
        }

        events.NotifyDisconnected();
        if (stopWhenDisconnected)
        {
            return false;
        }

        session.StateChanged += OnStateChanged;
        try
        {
            // Checked again after subscribing, so a connection made in between is not missed.
            if (!session.IsConnected())
            {
                await connected.Task.WaitAsync(cancellationToken);
            }
        }
        finally
        {
            session.StateChanged -= OnStateChanged;
        }

        events.NotifyConnected();
        return true;
    }

    private void OnStateChanged(object? sender, DeviceStateEventArgs e)
    {
        if (session.IsConnected())
        {
            connected.TrySetResult(true);
        }
    }
}
