using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Application.Locks;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

internal sealed class LockSession : IConnectionChecker
{
    private LockRequest _lock;
    private IDeviceSession2 _deviceManager;
    private IDeviceSession _context;
    private IClientEvents _notifier;
    private bool requireNfcInit;
    private readonly TaskCompletionSource<bool> _invalidPasswordDecision = new();
    private CancellationToken _ct;

    public LockSession(
        LockRequest lockConfig,
        IDeviceSession2 deviceManager,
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
        SubscribeToEvents();

        try
        {
            if (!TryConnect())
            {
                // requires a later device state change to confirm the lock
                await _invalidPasswordDecision.Task.WaitAsync(ct);
            }

            _notifier.NotifyConnected(_lock);
            return true;
        }
        finally
        {
            UnsubscribeFromEvents();
        }
    }

    private bool TryConnect()
    {
        if (!_deviceManager.IsConnected)
        {
            _notifier.NotifyFailure(requireNfcInit, _lock);
            return false;
        }

        if (!_deviceManager.TryGetLockArgs(out ConnectionState? lockArgs))
        {
            if (lockArgs == null)
            {
                _notifier.NotifyFailure(requireNfcInit, _lock);
            }
            else
            {
                _notifier.NotifyLocked(lockArgs);
            }

            return false;
        }

        if (_lock.Password == string.Empty)
        {
            if (!_deviceManager.HasAccess(_lock.LockId))
            {
                _notifier.NotifyInvalidPassword(_lock);
                return false;
            }
        }
        else if (_lock.Password != _deviceManager.Password)
        {
            _notifier.NotifyInvalidPassword(_lock);
            return false;
        }

        if (_deviceManager.TryOpen(_lock.LockId))
        {
            return true;
        }

        _notifier.NotifyAccessDenied(_lock);
        return false;
    }

    private void OnDeviceDisconnected(object? sender, EventArgs e)
    {
        _notifier.NotifyFailure(requireNfcInit, _lock);
    }

    private void OnDeviceConnected(object? sender, ConnectedDeviceType type)
    {
        _notifier.NotifyDeviceConnected(new DeviceExpectation(type, GetConnectionName()));
    }

    private void OnDeviceStateChanged(object? sender, DeviceLockEventArgs args)
    {
        switch (args.State)
        {
            case DeviceState.Locked:
                OnLockStateChanged(args.LockArgs);
                return;
            case DeviceState.Authenticated:
                OnAuthenticated(args.Parameters);
                return;
            case DeviceState.Connected:
                OnConnected(args.Parameters);
                return;
            case DeviceState.Idle:
                OnLockStateChanged(null);
                return;
            default:
                return;
        }
    }

    private string? GetConnectionName()
    {
        if (_lock.Password == string.Empty)
        {
            return null;
        }

        var lockname = LockNameMapper.MapPlacementCodeAndNameToString(_lock.PlacementCode, _lock.Name);
        return $"{lockname}/{_lock.SerialNumber}/{_lock.Password}/";
    }

    private void OnLockStateChanged(ConnectionState? lockArgs)
    {
        if (lockArgs != null)
        {
            _notifier.NotifyLocked(lockArgs);
            return;
        }

        _notifier.NotifyUnlocked();
    }

    private void OnAuthenticated(LockConnectionParameters parameters)
    {
        if (_lock.Password == string.Empty || _lock.Password != parameters.Password)
        {
            _notifier.NotifyInvalidPassword(_lock);
            return;
        }

        _invalidPasswordDecision.TrySetResult(true);
    }

    private void OnConnected(LockConnectionParameters parameters)
    {
        if (!_deviceManager.TryOpen(_lock.LockId))
        {
            _notifier.NotifyAccessDenied(_lock);
            return;
        }

        if (_lock.Password != string.Empty && _lock.Password != parameters.Password)
        {
            _notifier.NotifyInvalidPassword(_lock);
            return;
        }

        _invalidPasswordDecision.TrySetResult(true);
    }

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
        _deviceManager.StateChanged += OnDeviceStateChanged;
        _deviceManager.Disconnected += OnDeviceDisconnected;
        _deviceManager.DeviceConnected += OnDeviceConnected;
        _context.Reconnected += OnReconnected;
    }

    private void UnsubscribeFromEvents()
    {
        _deviceManager.StateChanged -= OnDeviceStateChanged;
        _deviceManager.Disconnected -= OnDeviceDisconnected;
        _deviceManager.DeviceConnected -= OnDeviceConnected;
        _context.Reconnected -= OnReconnected;
    }
}
