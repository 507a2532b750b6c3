/*
 * Reads a lock's audit trail through a connected programming key and passes the result, with the
 * lock's serial number, to the audit logs provider. Connect and disconnect events from the key and
 * lock managers move State through connect, reading, invalid, interrupted and done, while two
 * private flags decide which lock events are acted on. A read fetches the read packet once and
 * caches it, reads the trail from the lock, then sends it on. If a read fails while the key is
 * still present but no lock is detected, a seven-second countdown retries automatically, and
 * TryAgain cuts that countdown short. Dispose unsubscribes the four event handlers and turns off
 * the busy service's auto refresh.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Domain.AuditLogs;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.ProgrammingKeys;
using JaldaTra.Shared;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Programming;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

public partial class ReadAuditTrailDialogViewModel : ObservableValidatorBase, IDisposable
{
    private readonly IAuditLogsProvider _auditLogsProvider;
    private readonly ILockProgrammingManager _lockProgrammingManager;
    private readonly IProgrammingKeyProgrammingManager _programmingKeyProgrammingManager;
    private readonly IDeviceBusyService _deviceBusyService;
    private readonly ILocksProvider _locksProvider;

    /// <summary>
    /// Cancelled by TryAgain to end the retry countdown early and by Dispose; after a cancellation,
    /// ReadAuditTrail swaps in a fresh source before starting another countdown.
    /// </summary>
    private CancellationTokenSource _timerCancellationSource = new();
    /// <summary>
    /// Set when a read fails because the key is gone, so the next valid key connection switches
    /// State to Connect.
    /// </summary>
    private bool _startWhenProgrammingKeyConnected;
    /// <summary>
    /// Cached after the first fetch so later reads and retries reuse the packet without asking the
    /// locks provider again.
    /// </summary>
    private string _auditTrailReadPacket = string.Empty;
    private string _currentLockSerialNumber = string.Empty;
    /// <summary>
    /// Gate flags: a lock connect event is handled only while _handleLockConnected is set, and a
    /// disconnect only while _handleLockDisconnected is set; each handler clears its own flag, so
    /// one event is processed per arming.
    /// </summary>
    private bool _handleLockConnected;
    private bool _handleLockDisconnected;
    
    [ObservableProperty] private bool _hasError;
    [ObservableProperty] private bool _programmingKeyConnected;
    [ObservableProperty] private int _secondsUntilRetry;
    [ObservableProperty] private ReadAuditTrailDialogState _state;
    [ObservableProperty] private bool _connectedLockIsCleared;

    public ReadAuditTrailDialogViewModel(
        ILockProgrammingManager ixneZoLockProgrammingManager,
        IProgrammingKeyProgrammingManager programmingKeyProgrammingManager,
        ILocksProvider locksProvider,
        IAuditLogsProvider auditLogsProvider,
        IDeviceBusyService deviceBusyService)
    {
        _lockProgrammingManager = ixneZoLockProgrammingManager;
        _programmingKeyProgrammingManager = programmingKeyProgrammingManager;
        _locksProvider = locksProvider;
        _auditLogsProvider = auditLogsProvider;
        _deviceBusyService = deviceBusyService;
        // Turned back off in Dispose.
        _deviceBusyService.AutoRefreshEnabled = true;
        
        _programmingKeyProgrammingManager.ProgrammingKeyConnected += OnProgrammingKeyConnected;
        _programmingKeyProgrammingManager.ProgrammingKeyDisconnected += OnProgrammingKeyDisconnected;
        _lockProgrammingManager.LockConnected += LockProgrammingManagerOnLockConnected;
        _lockProgrammingManager.LockDisconnected += LockProgrammingManagerOnLockDisconnected;
        
        // With no key attached, State keeps its default and the dialog waits for
        // OnProgrammingKeyConnected.
        if (_lockProgrammingManager.IsProgrammingKeyConnected() is not true)
        {
            return;
        }

        if (_lockProgrammingManager.IsProgrammingKeyProgrammer() is not true)
        {
            State = ReadAuditTrailDialogState.InvalidProgrammingKeyConnected;
            return;
        }

        ProgrammingKeyConnected = true;

        // A lock already on the key is read at once; if getting its serial number throws, the flag
        // is armed so the next LockConnected event starts the read instead.
        try
        {
            _currentLockSerialNumber = _lockProgrammingManager.GetLockSerialNumber();
            State = ReadAuditTrailDialogState.ReadingAuditTrail;
            ReadAuditTrail();
        }
        catch (Exception)
        {
            _handleLockConnected = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposing) return;

        // The null check keeps a second Dispose from touching the source; a cancelled token with a
        // null source is what makes Timer return without retrying.
        if (_timerCancellationSource != null)
        {
            _timerCancellationSource.Cancel();
            _timerCancellationSource.Dispose();
            _timerCancellationSource = null!;
        }
        
        _handleLockConnected = false;
        _handleLockDisconnected = false;
        _programmingKeyProgrammingManager.ProgrammingKeyConnected -= OnProgrammingKeyConnected;
        _programmingKeyProgrammingManager.ProgrammingKeyDisconnected -= OnProgrammingKeyDisconnected;
        _lockProgrammingManager.LockConnected -= LockProgrammingManagerOnLockConnected;
        _lockProgrammingManager.LockDisconnected -= LockProgrammingManagerOnLockDisconnected;
        _deviceBusyService.AutoRefreshEnabled = false;
    }

    private void OnProgrammingKeyConnected(object? sender, DeviceStateEventArgs eventArgs)
    {
        // A key in any state other than Valid is reported as invalid and does not arm lock
        // handling.
        if (eventArgs.State != DeviceState.Valid)
        {
            State = ReadAuditTrailDialogState.InvalidProgrammingKeyConnected;
            return;
        }

        ProgrammingKeyConnected = true;
        // Arms lock handling so the lock placed on this key triggers a read.
        _handleLockConnected = true;

        if (_startWhenProgrammingKeyConnected)
        {
            State = ReadAuditTrailDialogState.Connect;
        }
    }

    private void OnProgrammingKeyDisconnected(object? sender, EventArgs e)
    {
        // Losing the key mid-read is shown as an interruption; in any other state the dialog goes
        // back to asking for a connection.
        State = State == ReadAuditTrailDialogState.ReadingAuditTrail ? ReadAuditTrailDialogState.UserInterrupted : ReadAuditTrailDialogState.Connect;
        ProgrammingKeyConnected = false;
        _handleLockConnected = false;
    }

    private void LockProgrammingManagerOnLockConnected(object? sender, DeviceLockEventArgs eventArgs)
    {
        // The flag is cleared before anything else, so only the first connect after arming is
        // handled.
        switch (_handleLockConnected)
        {
            case false:
                return;
            default:
                _handleLockConnected = false;
                break;
        }

        var wrongLock = false;
        var deviceState = eventArgs.Device;
        // Valid takes the serial number from the event; Empty also raises ConnectedLockIsCleared;
        // WaitingToBeRetry and Disconnected count as the wrong lock. Any other state leaves
        // wrongLock false and reads with the serial number already held.
        switch (deviceState)
        {
            case DeviceState.Valid:
                _currentLockSerialNumber = eventArgs.ConnectionParameters.SerialNumber;
                break;
            case DeviceState.Empty:
                wrongLock = true;
                ConnectedLockIsCleared = true;
                break;
            case DeviceState.WaitingToBeRetry:
            case DeviceState.Disconnected:
                wrongLock = true;
                break;
        }
            
        switch (wrongLock)
        {
            case true:
                State = ReadAuditTrailDialogState.InvalidLockConnected;
                // The rejected lock must be removed before another connect is accepted.
                _handleLockDisconnected = true;
                break;
            case false:
                State = ReadAuditTrailDialogState.ReadingAuditTrail;
                ReadAuditTrail();
                break;
        }
    }

    private void LockProgrammingManagerOnLockDisconnected(object? sender, EventArgs e)
    {
        // Removing a rejected or finished lock resets the dialog and re-arms the connect handler
        // for the next lock.
        if (_handleLockDisconnected is false) return;
        _handleLockDisconnected = false;
        
        ConnectedLockIsCleared = false;
        State = ReadAuditTrailDialogState.Connect;
        _handleLockConnected = true;
    }

    private async Task ReadAuditTrail()
    {
        try
        {
            if (string.IsNullOrEmpty(_auditTrailReadPacket))
            {
                var auditTrailReadPacketDto = await _locksProvider.GetAuditTrailReadPacket();
                _auditTrailReadPacket = auditTrailReadPacketDto.Packet;
            }

            // The serial number comes from the constructor, the LockConnected event or Timer.
            var readAuditTrail = await _lockProgrammingManager.ReadAuditTrail(_auditTrailReadPacket);
            if (_currentLockSerialNumber is not null)
            {
                await _auditLogsProvider.SendFullAuditTrails(_currentLockSerialNumber, readAuditTrail);
            }

            // Lets removal of the finished lock return the dialog to Connect.
            _handleLockDisconnected = true;
            HasError = false;
            State = ReadAuditTrailDialogState.Done;
        }
        catch (Exception)
        {
            HasError = true;
            // Re-queries the key to choose how to recover from the failure.
            ProgrammingKeyConnected = _lockProgrammingManager.IsProgrammingKeyConnected();
            switch (ProgrammingKeyConnected)
            {
                case false:
                    _startWhenProgrammingKeyConnected = true;
                    break;
                default:
                    // If the lock is still detected, the failure ends in Done with HasError set,
                    // and removing the lock resets the dialog.
                    switch (_lockProgrammingManager.IsLockConnected(false))
                    {
                        case true:
                            _handleLockDisconnected = true;
                            State = ReadAuditTrailDialogState.Done;
                            break;
                        default:
                            State = ReadAuditTrailDialogState.UserInterrupted;
                            SecondsUntilRetry = 7;
                            switch (_timerCancellationSource != null)
                            {
                                case true:
                                    // A source already cancelled by TryAgain would end the next
                                    // countdown at once, so it is replaced by a new one.
                                    if (_timerCancellationSource.IsCancellationRequested)
                                    {
                                        _timerCancellationSource.Dispose();
                                        _timerCancellationSource = new CancellationTokenSource();
                                    }

                                    Timer(_timerCancellationSource.Token);
                                    break;
                            }

                            break;
                    }

                    break;
            }
        }
    }

    private async Task Timer(CancellationToken token)
    {
        try
        {
            int currentSeconds;
            // Starting from 7, the loop shows 6 and waits a second, and so on down to 0 with a
            // final wait, about seven seconds in total; cancellation throws out of Task.Delay and
            // skips the remaining steps.
            while (SecondsUntilRetry > 0)
            {
                currentSeconds = SecondsUntilRetry;
                SecondsUntilRetry = --currentSeconds;

                await Task.Delay(1000, token);
            }
        }
        catch (OperationCanceledException) { }

        // Only a cancelled token together with a null source (after Dispose) stops here; a
        // TryAgain cancellation falls through and retries immediately.
        if (token.IsCancellationRequested && _timerCancellationSource is null) return;

        try
        {
            // If the serial number cannot be read, the dialog returns to Connect and waits for the
            // next lock event.
            _currentLockSerialNumber = _lockProgrammingManager.GetLockSerialNumber();
            State = ReadAuditTrailDialogState.ReadingAuditTrail;
            await ReadAuditTrail();
        }
        catch (Exception)
        {
            _handleLockConnected = true;
            State = ReadAuditTrailDialogState.Connect;
        }
    }

    /// <summary>
    /// Cancelling during a countdown triggers an immediate retry; outside a countdown, it only
    /// marks the source, which ReadAuditTrail replaces before the next countdown.
    /// </summary>
    [RelayCommand]
    private void TryAgain() => _timerCancellationSource?.Cancel();
}
