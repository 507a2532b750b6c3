/*
 * Drives a dialog that reads audit trail data from a connected key fob and sends it to the audit
 * log provider. The constructor subscribes to programming-key events and immediately tries a read.
 * Key fob event handlers are added and removed as the dialog moves between states, and each change
 * is shown through observable properties for binding. A failed read either waits for the
 * programming key, waits for the fob to be removed, or counts down seven seconds and retries.
 * TryAgain cuts that countdown short, and Dispose removes the subscriptions and disposes the token
 * source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using JaldaTra.Domain.AuditLogs;
using JaldaTra.Domain.Keys;
using JaldaTra.Shared;
using JaldaTra.Application.Programming;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

public partial class ReadKeyFobAuditTrailsDialogViewModel : ObservableValidatorBase, IDisposable
{
    private readonly IProgrammingKeyProgrammingManager _programmingKeyProgrammingManager;
    private readonly ILockProgrammingManager _lockProgrammingManager;
    private readonly IKeyProgrammingManager _keyProgrammingManager;
    private readonly IAuditLogsProvider _auditLogsProvider;
    private readonly IKeysProvider _keysProvider;

    [ObservableProperty]
    private bool _hasError;

    [ObservableProperty]
    private bool _isConnectedKeyFobEmpty;

    [ObservableProperty]
    private bool _isConnectedKeyFobInvalid;

    [ObservableProperty]
    private bool _isProgrammingKeyConnected;

    [ObservableProperty]
    private ReadAuditTrailDialogState _state;

    [ObservableProperty]
    private int _secondsUntilRetry;

    /// <summary>
    /// Cancelled by TryAgain to end a countdown early; once cancelled, it is replaced before the
    /// next countdown starts.
    /// </summary>
    private CancellationTokenSource _timerCancellationSource = new();
    /// <summary>
    /// Set when a read fails because IsLockConnected reports false, so that the next valid
    /// programming-key connection returns the dialog to Connect.
    /// </summary>
    private bool _startWhenProgrammingKeyConnected;
    /// <summary>
    /// Assigned only in the valid-fob branch of the KeyFobConnected handler.
    /// </summary>
    private string _currentKeyFobSerialNumber;
    private string _auditTrailReadPacket;

    public ReadKeyFobAuditTrailsDialogViewModel(IProgrammingKeyProgrammingManager programmingKeyProgrammingManager,
        ILockProgrammingManager lockProgrammingManager, IKeyProgrammingManager keyProgrammingManager,
        IAuditLogsProvider auditLogsProvider, IKeysProvider keysProvider)
    {
        _programmingKeyProgrammingManager = programmingKeyProgrammingManager;
        _lockProgrammingManager = lockProgrammingManager;
        _keyProgrammingManager = keyProgrammingManager;
        _auditLogsProvider = auditLogsProvider;
        _keysProvider = keysProvider;

        _programmingKeyProgrammingManager.ProgrammingKeyConnected += ProgrammingKeyProgrammingManagerOnProgrammingKeyConnected;
        _programmingKeyProgrammingManager.ProgrammingKeyDisconnected += ProgrammingKeyProgrammingManagerOnProgrammingKeyDisconnected;

        // The returned task of the read is not awaited here, so the constructor can return before
        // the read finishes.
        TryToReadAuditTrailsIfProgrammingKeyAndKeyFobConnected();
    }

    public void Dispose()
    {
        _programmingKeyProgrammingManager.ProgrammingKeyConnected -= ProgrammingKeyProgrammingManagerOnProgrammingKeyConnected;
        _programmingKeyProgrammingManager.ProgrammingKeyDisconnected -= ProgrammingKeyProgrammingManagerOnProgrammingKeyDisconnected;
        _keyProgrammingManager.KeyFobDisconnected -= KeyProgrammingManagerOnKeyFobDisconnected;
        _keyProgrammingManager.KeyFobConnected -= KeyProgrammingManagerOnKeyFobConnected;
        _timerCancellationSource.Dispose();
    }

    [RelayCommand]
    private void TryAgain()
    {
        _timerCancellationSource.Cancel();
    }

    private void TryToReadAuditTrailsIfProgrammingKeyAndKeyFobConnected()
    {
        // If this reports false, nothing is subscribed for fobs yet; the ProgrammingKeyConnected
        // handler does that later.
        if (!_lockProgrammingManager.IsLockConnected(true))
        {
            return;
        }

        IsProgrammingKeyConnected = true;

        if (_keyProgrammingManager.IsAnyDeviceConnected())
        {
            State = ReadAuditTrailDialogState.ReadingAuditTrail;
            ReadKeyFobAuditTrails();
        }
        else
        {
            // No fob is present yet, so the read starts from the connect event instead.
            _keyProgrammingManager.KeyFobConnected += KeyProgrammingManagerOnKeyFobConnected;
        }
    }

    private async void KeyProgrammingManagerOnKeyFobConnected(object sender, DeviceConnectedEventArgs eventArgs)
    {
        // The handler removes itself first, so one connect event is handled once; it is added
        // again by the disconnect handler, a valid programming-key connection, or a failed retry.
        _keyProgrammingManager.KeyFobConnected -= KeyProgrammingManagerOnKeyFobConnected;

        var deviceState = eventArgs.GetDeviceState();

        // The switch has no default, so any other device state does nothing and leaves the handler
        // removed.
        switch (deviceState)
        {
            case DeviceState.Valid:
                _currentKeyFobSerialNumber = _keyProgrammingManager.GetSerialNumber();
                State = ReadAuditTrailDialogState.ReadingAuditTrail;

                await ReadKeyFobAuditTrails();

                break;
            case DeviceState.Empty:
                IsConnectedKeyFobEmpty = true;
                State = ReadAuditTrailDialogState.InvalidKeyFobConnected;
                // An empty fob can't be read; the dialog waits for it to be removed, then goes
                // back to Connect.
                _keyProgrammingManager.KeyFobDisconnected += KeyProgrammingManagerOnKeyFobDisconnected;
                break;
            case DeviceState.Invalid:
                IsConnectedKeyFobInvalid = true;
                // Unlike the empty case, an invalid fob is also flagged as an error.
                HasError = true;
                State = ReadAuditTrailDialogState.InvalidKeyFobConnected;
                _keyProgrammingManager.KeyFobDisconnected += KeyProgrammingManagerOnKeyFobDisconnected;
                break;
        }
    }

    private void ProgrammingKeyProgrammingManagerOnProgrammingKeyConnected(object sender, DeviceStateEventArgs eventArgs)
    {
        // Events reporting any state other than Valid are ignored.
        if (eventArgs.State != DeviceState.Valid)
        {
            return;
        }

        IsProgrammingKeyConnected = true;
        _keyProgrammingManager.KeyFobConnected += KeyProgrammingManagerOnKeyFobConnected;

        if (_startWhenProgrammingKeyConnected)
        {
            State = ReadAuditTrailDialogState.Connect;
        }
    }

    private void ProgrammingKeyProgrammingManagerOnProgrammingKeyDisconnected(object sender, EventArgs e)
    {
        IsProgrammingKeyConnected = false;
    }

    private void KeyProgrammingManagerOnKeyFobDisconnected(object sender, EventArgs e)
    {
        // Resets the dialog to Connect and re-arms the connect handler so the next fob is handled.
        IsConnectedKeyFobEmpty = false;
        State = ReadAuditTrailDialogState.Connect;

        _keyProgrammingManager.KeyFobDisconnected -= KeyProgrammingManagerOnKeyFobDisconnected;
        _keyProgrammingManager.KeyFobConnected += KeyProgrammingManagerOnKeyFobConnected;
    }

    private async Task ReadKeyFobAuditTrails()
    {
        try
        {
            // A null packet is turned into an empty string before it is passed to the read.
            if (string.IsNullOrEmpty(_auditTrailReadPacket))
            {
                _auditTrailReadPacket = string.Empty;
            }

            // An exception from either the read or the send falls into the catch block below.
            var auditTrails = await _keyProgrammingManager.ReadSydetoDataFromAuditMemoryAsync(_auditTrailReadPacket);

            await _auditLogsProvider.SendFullAuditTrails(_currentKeyFobSerialNumber, auditTrails);

            // After a successful read, the dialog waits for the fob to be removed before another
            // one is handled.
            _keyProgrammingManager.KeyFobDisconnected += KeyProgrammingManagerOnKeyFobDisconnected;

            HasError = false;
            State = ReadAuditTrailDialogState.Done;
        }
        catch (Exception)
        {
            HasError = true;
            // The connection is checked again so the catch block can pick a recovery path.
            IsProgrammingKeyConnected = _lockProgrammingManager.IsLockConnected(true);
            State = ReadAuditTrailDialogState.Done;

            if (!IsProgrammingKeyConnected)
            {
                _startWhenProgrammingKeyConnected = true;
            }
            else if (_keyProgrammingManager.IsAnyDeviceConnected())
            {
                _keyProgrammingManager.KeyFobDisconnected += KeyProgrammingManagerOnKeyFobDisconnected;
            }
            else
            {
                // The programming key is present but no fob is, so a seven-second countdown to
                // retry starts.
                State = ReadAuditTrailDialogState.UserInterrupted;
                SecondsUntilRetry = 7;
                // A cancelled source can't be reset, so a fresh one is created before its token is
                // used.
                if (_timerCancellationSource.IsCancellationRequested)
                {
                    _timerCancellationSource.Dispose();
                    _timerCancellationSource = new CancellationTokenSource();
                }

                await Timer(_timerCancellationSource.Token);
            }
        }
    }

    /// <summary>
    /// Counts down by calling itself once per second. For example, starting at 7, it takes seven
    /// one-second steps down to 0, then reads. Cancellation is only checked at the start of each
    /// call, and the delay ignores the token, so TryAgain takes effect within about one second.
    /// </summary>
    private async Task Timer(CancellationToken token)
    {
        if (token.IsCancellationRequested)
        {
            SecondsUntilRetry = 0;
        }

        if (SecondsUntilRetry > 0)
        {
            SecondsUntilRetry--;
            await Task.Delay(1000);
            await Timer(token);
            return;
        }

        try
        {
            State = ReadAuditTrailDialogState.ReadingAuditTrail;
            // A failed retry goes through the catch block in the read method again, which can
            // start a new countdown while no fob is present.
            await ReadKeyFobAuditTrails();
        }
        catch (Exception)
        {
            // If the retry throws, the dialog falls back to Connect and waits for a fob to
            // connect.
            State = ReadAuditTrailDialogState.Connect;
            _keyProgrammingManager.KeyFobConnected += KeyProgrammingManagerOnKeyFobConnected;
        }
    }
}
