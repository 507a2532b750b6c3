using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Application.Programming;

/// <summary>
/// Brings a device up to date as soon as it connects: a lock gets its pending request packet
/// (IPageService), a key its blocklist (IRefreshService). A disconnect cancels the update running
/// for that device; TurnOff stops watching and cancels both.
/// </summary>
internal sealed class DeviceOnConnectedUpdate : IDeviceOnConnectedUpdate
{
    private readonly ILockProgrammingManager lockManager;
    private readonly IKeyProgrammingManager keyManager;
    private readonly ILockDeviceSession lockSession;
    private readonly IHardPacketService keyStore;
    private readonly IPageService requestUpdate;
    private readonly IRefreshService blocklistUpdate;
    private readonly IClientEvents clientEvents;
    private CancellationTokenSource? lockUpdate;
    private CancellationTokenSource? keyUpdate;

    public DeviceOnConnectedUpdate(ILockProgrammingManager lockManager, IKeyProgrammingManager keyManager,
        ILockDeviceSession lockSession, IHardPacketService keyStore, IPageService requestUpdate,
        IRefreshService blocklistUpdate, IClientEvents clientEvents)
    {
        this.lockManager = lockManager;
        this.keyManager = keyManager;
        this.lockSession = lockSession;
        this.keyStore = keyStore;
        this.requestUpdate = requestUpdate;
        this.blocklistUpdate = blocklistUpdate;
        this.clientEvents = clientEvents;

        lockManager.LockConnected += OnLockConnected;
        lockManager.LockDisconnected += OnLockDisconnected;
        keyManager.KeyFobConnected += OnKeyConnected;
        keyManager.KeyFobDisconnected += OnKeyDisconnected;
    }

    public void TurnOff()
    {
        lockManager.LockConnected -= OnLockConnected;
        lockManager.LockDisconnected -= OnLockDisconnected;
        keyManager.KeyFobConnected -= OnKeyConnected;
        keyManager.KeyFobDisconnected -= OnKeyDisconnected;
        Cancel(ref lockUpdate);
        Cancel(ref keyUpdate);
    }

    private void OnLockConnected(object? sender, DeviceLockEventArgs e)
    {
        var token = Restart(ref lockUpdate);
        _ = RunAsync(() => requestUpdate.ProcessRequestAsync(e.ConnectionParameters.SerialNumber, lockSession, token));
    }

    private void OnLockDisconnected(object? sender, EventArgs e) => Cancel(ref lockUpdate);

    private void OnKeyConnected(object? sender, DeviceConnectedEventArgs e)
    {
        var token = Restart(ref keyUpdate);
        _ = RunAsync(() => blocklistUpdate.SyncBlocklistsAsync(keyStore, token));
    }

    private void OnKeyDisconnected(object? sender, EventArgs e) => Cancel(ref keyUpdate);

    private static CancellationToken Restart(ref CancellationTokenSource? update)
    {
        var next = new CancellationTokenSource();
        Interlocked.Exchange(ref update, next)?.Cancel();
        return next.Token;
    }

    private static void Cancel(ref CancellationTokenSource? update) => Interlocked.Exchange(ref update, null)?.Cancel();

    /// <summary>Runs an update off the event's thread; a failure goes to IClientEvents.</summary>
    private async Task RunAsync(Func<Task> update)
    {
        try
        {
            await Task.Run(update);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exception)
        {
            clientEvents.OnUnexpectedError(exception);
        }
    }
}
