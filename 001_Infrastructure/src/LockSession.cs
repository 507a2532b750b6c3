/*
 * Runs one lock-connection check. It subscribes to device and session events, tries to connect at
 * once, and if that fails waits until an event handler completes a shared completion source. Each
 * failed step reports a specific notifier callback rather than throwing. When the device session
 * reconnects, a finish step runs with handlers detached, and then the direct connect is retried.
 * The finally block detaches the handlers whether the check succeeds or is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Application.Locks;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

internal sealed class LockSession : IConnectionChecker
{
    private LockRequest _lock;
    private ILockDeviceSession _deviceManager;
    private IDeviceSession _context;
    private IClientEvents _notifier;
    private bool requireNfcInit;
    /// <summary>
    /// OnAuthenticated, OnConnected and OnReconnected complete this. TrySetResult lets a second
    /// completion pass without throwing. The field is readonly and never reset, so an instance
    /// supports one successful wait.
    /// </summary>
    private readonly TaskCompletionSource<bool> _invalidPasswordDecision = new();
    /// <summary>
    /// Stored so the async reconnect handler can pass the same cancellation to FinishStep.
    /// </summary>
    private CancellationToken _ct;

    public LockSession(
        LockRequest lockConfig,
        ILockDeviceSession deviceManager,
        IDeviceSession context,
        IClientEvents notifier,
        bool requireNfcInit = false)
    {
        _lock = lockConfig;
        _deviceManager = deviceManager;
        _context = context;
        _notifier = notifier;
        this.requireNfcInit = requireNfcInit;
    }

    public async Task<bool> CheckAsync(CancellationToken ct)
    {
        _ct = ct;
        // Subscribing before TryConnect means events raised during the attempt are already
        // handled.
        SubscribeToEvents();

        try
        {
            if (!TryConnect())
            {
                // requires a later device state change to confirm the lock
                await _invalidPasswordDecision.Task.WaitAsync(ct);
            }

            _notifier.OnNetworkModuleReplaced(_lock);
            return true;
        }
        finally
        {
            UnsubscribeFromEvents();
        }
    }

    /// <summary>
    /// Checks run in order: authentication, auth result, reference match or supported kind, then
    /// session open. The first failing step raises its own notification and returns false.
    /// </summary>
    private bool TryConnect()
    {
        if (!_deviceManager.IsAuthenticated)
        {
            _notifier.OnNetworkModuleConnected(requireNfcInit, _lock);
            return false;
        }

        if (!_deviceManager.TryGetAuthResult(out ConnectionState? lockArgs))
        {
            // A null state gives nothing to show, so the user gets the same connect prompt as when
            // unauthenticated.
            if (lockArgs == null)
            {
                _notifier.OnNetworkModuleConnected(requireNfcInit, _lock);
            }
            else
            {
                _notifier.OnConnectionStateChanged(lockArgs);
            }

            return false;
        }

        // An empty reference accepts any device of a supported kind. A non-empty one must equal
        // the session id, so reference "A1" against session "B2" is rejected.
        if (_lock.Reference == string.Empty)
        {
            if (!_deviceManager.IsDeviceTypeSupported(_lock.Kind))
            {
                _notifier.OnOnlineDeviceConnected(_lock);
                return false;
            }
        }
        else if (_lock.Reference != _deviceManager.GetSessionId())
        {
            _notifier.OnOnlineDeviceConnected(_lock);
            return false;
        }

        if (_deviceManager.TryOpenSession())
        {
            return true;
        }

        _notifier.OnOnlineDeviceDetected(_lock);
        return false;
    }

    private void OnDeviceDisconnected(object? sender, EventArgs e)
    {
        _notifier.OnNetworkModuleConnected(requireNfcInit, _lock);
    }

    private void OnDeviceConnected(object? sender, ConnectedDeviceType type)
    {
        _notifier.OnUnexpectedDevice(new DeviceExpectation(type, GetConnectionName()));
    }

    private void OnDeviceStateChanged(object? sender, DeviceLockEventArgs args)
    {
        // Unsupported and Empty both go to OnLockStateChanged. Only Valid and Unknown can complete
        // the wait, and any other value is ignored.
        switch (args.Device)
        {
            case DeviceState.Unsupported:
                OnLockStateChanged(args.LockHandle);
                return;
            case DeviceState.Valid:
                OnAuthenticated(args.ConnectionParameters);
                return;
            case DeviceState.Unknown:
                OnConnected(args.ConnectionParameters);
                return;
            case DeviceState.Empty:
                OnLockStateChanged(null);
                return;
            default:
                return;
        }
    }

    private string? GetConnectionName()
    {
        if (_lock.Reference == string.Empty)
        {
            return null;
        }

        var lockname = LockNameMapper.MapPlacementCodeAndNameToString(_lock.Label, _lock.LockName);
        // When a reference is set, the name always ends with a trailing slash after it.
        return $"{lockname}/{_lock.LockDescription}/{_lock.Reference}/";
    }

    private void OnLockStateChanged(ConnectionState? lockArgs)
    {
        if (lockArgs != null)
        {
            _notifier.OnConnectionStateChanged(lockArgs);
            return;
        }

        _notifier.NotifyReady();
    }

    private void OnAuthenticated(LockConnectionParameters parameters)
    {
        // Here a device must match a non-empty reference by serial number. In OnConnected an empty
        // reference accepts any serial, but a session must still open.
        if (_lock.Reference == string.Empty || _lock.Reference != parameters.SerialNumber)
        {
            _notifier.OnOnlineDeviceConnected(_lock);
            return;
        }

        _invalidPasswordDecision.TrySetResult(true);
    }

    private void OnConnected(LockConnectionParameters parameters)
    {
        if (_lock.Reference != string.Empty && _lock.Reference != parameters.SerialNumber)
        {
            _notifier.OnOnlineDeviceConnected(_lock);
            return;
        }

        if (!_deviceManager.TryOpenSession())
        {
            _notifier.OnOnlineDeviceDetected(_lock);
            return;
        }

        _invalidPasswordDecision.TrySetResult(true);
    }

    /// <summary>
    /// Handlers are detached while FinishStep runs, so events it raises are not handled here; then
    /// they are reattached and connect is retried. Cancellation is swallowed because the awaiting
    /// CheckAsync observes the same token.
    /// </summary>
    private async void OnReconnected(object? sender, EventArgs e)
    {
        try
        {
            UnsubscribeFromEvents();
            await new FinishStep(_context, _notifier, false).CheckAsync(_ct);
            SubscribeToEvents();

            if (TryConnect())
            {
                _invalidPasswordDecision.TrySetResult(true);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    private void SubscribeToEvents()
    {
        _deviceManager.DeviceEvent += OnDeviceStateChanged;
        _deviceManager.SessionClosed += OnDeviceDisconnected;
        _deviceManager.ConnectedDeviceChanged += OnDeviceConnected;
        _context.Connected += OnReconnected;
    }

    /// <summary>
    /// Mirrors SubscribeToEvents. Removing a handler that is not attached does nothing for standard
    /// events, so calling this twice is harmless.
    /// </summary>
    private void UnsubscribeFromEvents()
    {
        _deviceManager.DeviceEvent -= OnDeviceStateChanged;
        _deviceManager.SessionClosed -= OnDeviceDisconnected;
        _deviceManager.ConnectedDeviceChanged -= OnDeviceConnected;
        _context.Connected -= OnReconnected;
    }
}
