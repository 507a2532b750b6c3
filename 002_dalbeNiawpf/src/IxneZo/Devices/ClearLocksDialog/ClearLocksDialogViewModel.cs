/*
 * Drives a dialog that clears locks as they are touched to a programming key. Device events and
 * the clearing steps add and remove flags on State, and every change to State recomputes the
 * dialog's button, icon and texts in UpdateDialogState. When a lock connects, its serial number is
 * used to fetch its information, and a lock whose id is in LockIds is put on the Clear programming
 * queue and processed at once, while any other lock waits for confirmation. A failed clear is
 * sorted by whether the lock is still connected or touching, and one case starts a 7-second
 * countdown that retries by itself unless TryAgain cancels it and retries at once. Dispose
 * detaches the event handlers, disposes the queue manager and cancels the countdown.
 */
using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Devices;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Application.Programming;

#pragma warning disable 0067

namespace dalbeNia.wpf.IxneZo.Devices.ClearLocksDialog;

public partial class ClearLocksDialogViewModel : ObservableValidatorBase, IDisposable
{
    private readonly ILockProgrammingManager _lockProgrammingManager;
    private readonly IProgrammingKeyProgrammingManager _programmingKeyProgrammingManager;
    private readonly IProgrammingQueueManager _programmingQueueManager;
    private readonly ILockRepository _lockQueries;
    /// <summary>
    /// Queue for the Clear action; ClearLockAsync adds one item per attempt and then processes it.
    /// </summary>
    private readonly IProgramQueue<ClearingQueueItem> _lockClearingQueue;

    private bool _disposed;
    /// <summary>
    /// Token source for the retry countdown; ClearLockAsync replaces it before each countdown, and
    /// TryAgain and Dispose cancel it to stop Timer early.
    /// </summary>
    private CancellationTokenSource _timerCancellationSource = new();


    /// <summary>
    /// Display name of the lock that is connected
    /// </summary>
    [ObservableProperty]
    private string _connectedLockName = string.Empty;

    /// <summary>
    /// Serial number of the touching lock, which GetLockData uses to look up the lock's
    /// information.
    /// </summary>
    [ObservableProperty]
    private string _currentLockSerialNumber = string.Empty;


    [ObservableProperty] 
    private ClearLockDialogIconState _dialogIcon = ClearLockDialogIconState.Clear;
    
    [ObservableProperty] 
    private ClearLockDialogMainTextState _dialogMainText;
    
    [ObservableProperty] 
    private ClearLockDialogSubTextState _dialogSubText;
    
    [ObservableProperty] 
    private ClearLockDialogButtonState _dialogButton;

    /// <summary>
    /// Ids of locks that GetLockData clears without asking for confirmation.
    /// </summary>
    [ObservableProperty] 
    private List<Guid> _lockIds;


    /// <summary>
    /// Null when no lock is connected or its information could not be read; ClearLockAsync does
    /// nothing while it is null.
    /// </summary>
    [ObservableProperty] 
    private ConnectedLockInformation? _connectedLockData;

    [ObservableProperty]
    private bool _isTryAgainButtonVisible;
   
    /// <summary>
    /// Seconds left before the automatic retry; Timer lowers it once per second and retries when it
    /// reaches 0.
    /// </summary>
    [ObservableProperty]
    private int _secondsUntilRetry;


    /// <summary>
    /// A combination of flags rather than a single value, so each step adds or removes its own flag
    /// with |= and &amp;= ~.
    /// </summary>
    [ObservableProperty]
    private ConnectedLockClearingState _state;
    /// <summary>
    /// Generated hook of the toolkit property, run after each change to State, so every flag change
    /// refreshes the dialog.
    /// </summary>
    partial void OnStateChanged(ConnectedLockClearingState value)
    {
        UpdateDialogState();
    }

    [ObservableProperty]
    private bool _startWhenProgrammingKeyConnected;

    public ClearLocksDialogViewModel(IProgrammingQueueManager programmingQueueManager, ILockProgrammingManager lockProgrammingManager,
        IProgrammingKeyProgrammingManager programmingKeyProgrammingManager, ILockRepository lockQueries, List<Guid> lockIds)
    {
        _lockProgrammingManager = lockProgrammingManager;
        _programmingKeyProgrammingManager = programmingKeyProgrammingManager;
        _programmingQueueManager = programmingQueueManager;
        _lockQueries = lockQueries;

        _programmingKeyProgrammingManager.ProgrammingKeyConnected += ProgrammingKeyProgrammingManagerOnProgrammingKeyConnected;
        _programmingKeyProgrammingManager.ProgrammingKeyDisconnected += ProgrammingKeyProgrammingManagerOnProgrammingKeyDisconnected;

        _lockProgrammingManager.LockDisconnected += LockProgrammingManagerOnLockDisconnected;
        _lockProgrammingManager.LockConnected += LockProgrammingManagerOnLockConnected;

        _lockClearingQueue = _programmingQueueManager.GetProgrammingQueue(ProgrammingAction.Clear);
        ((IProgramQueue)_lockClearingQueue).ThrowOnError = true;

        _lockIds = lockIds;

        // The ProgrammingKeyConnected flag is set from the result of IsLockConnected(true).
        if (_lockProgrammingManager.IsLockConnected(true))
            State |= ConnectedLockClearingState.ProgrammingKeyConnected;

        if (_programmingKeyProgrammingManager is not null
            && !_programmingKeyProgrammingManager.IsValidProgrammingKeyConnected()
            && _programmingKeyProgrammingManager.IsProgrammingKeyConnected())
        {
            State |= ConnectedLockClearingState.InvalidProgrammingKeyConnected;
            // With an invalid key present, no lock read starts.
            return;
        }

        // Not awaited, since a constructor cannot await; reading the lock and any clearing
        // continue after construction returns.
        if (_lockProgrammingManager.IsLockTouching())
            LockConnectedAsync(_lockProgrammingManager.GetLockSerialNumber());
    }
    

    [RelayCommand]
    public virtual async Task ClearLockAsync()
    {
        var clearingInterrupted = false;

        try
        {
            // Without lock information there is nothing to queue, and State is left unchanged.
            if (ConnectedLockData is null) return;

            // The in-progress flag is set before the queue work starts, so the spinner shows
            // during Process. The confirmation, success and failure flags from an earlier attempt
            // are removed so they cannot decide the result of this one.
            State |= ConnectedLockClearingState.ClearingInProgress;
            State &= ~ConnectedLockClearingState.ClearingRequiresConfirmation;
            State &= ~ConnectedLockClearingState.ClearFailed;
            State &= ~ConnectedLockClearingState.ClearSuccessful;
            IsTryAgainButtonVisible = false;
            
            _lockClearingQueue.Add(new ClearingQueueItem(
                ConnectedLockData.LockId,
                ConnectedLockData.LockType,
                ConnectedLockData.PlacementName,
                ConnectedLockData.PlacementCode,
                ConnectedLockData.CurrentSoftwareVersion,
                ConnectedLockData.CurrentFirmwareVersion,
                ConnectedLockData.CurrentCpldVersion,
                ConnectedLockData.CurrentHardwareVersion,
                ConnectedLockData.ProdDate,
                ConnectedLockData.IsUsingNorMemory));

            // Returns only after the queued item is done; an error here skips the success flags
            // below and lands in the catch.
            await _lockClearingQueue.Process();

            State &= ~ConnectedLockClearingState.ClearingInProgress;
            State |= ConnectedLockClearingState.ClearSuccessful;
        }
        catch (Exception)
        {
            clearingInterrupted = true;
        }

        // A successful clear ends here; everything below sorts out a failure.
        if (!clearingInterrupted) return;

        State &= ~ConnectedLockClearingState.ClearingInProgress;

        // Lock no longer reachable: dropping ProgrammingKeyConnected while adding
        // ClearingInterrupted selects the first branch of UpdateDialogState, which asks for the
        // programming key to be connected.
        if (!_lockProgrammingManager.IsLockConnected(true))
        {
            StartWhenProgrammingKeyConnected = true;
            State &= ~ConnectedLockClearingState.ProgrammingKeyConnected;
            State |= ConnectedLockClearingState.ClearingInterrupted;
            return;
        }

        // Lock still touching: the failure is final and the dialog tells the user to remove the
        // lock.
        if (_lockProgrammingManager.IsLockTouching())
        {
            State |= ConnectedLockClearingState.ClearFailed;
            return;
        }

        // Otherwise the clear is treated as interrupted with the lock lifted; UpdateDialogState
        // shows the try-again button and the countdown below starts.
        State |= ConnectedLockClearingState.ClearingInterrupted;
        State &= ~ConnectedLockClearingState.LockConnected;

        // Timer counts 7, 6, … 1 at one-second steps and retries once it reads 0, about 7 seconds
        // later.
        SecondsUntilRetry = 7;

        // The new source is in place before the old one is disposed, so TryAgain and Dispose
        // always reach the token this countdown uses.
        var previousCancellationSource = _timerCancellationSource;
        _timerCancellationSource = new CancellationTokenSource();
        previousCancellationSource.Dispose();

        // The command stays running until the countdown retries or is cancelled.
        await Timer(_timerCancellationSource.Token);
    }

    [RelayCommand]
    public async Task TryAgain()
    {
        if (_disposed) return;

        try
        {
            // Cancelling makes the pending Task.Delay in Timer throw, so the countdown ends
            // without its own retry and only the retry below runs.
            await _timerCancellationSource.CancelAsync();
        }
        catch (ObjectDisposedException)
        {
            // The source was already disposed by Dispose, so no retry is started.
            return;
        }

        SecondsUntilRetry = 0;

        IsTryAgainButtonVisible = false;
        await RetryLockClearingAsync();
    }


    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Only managed clean-up exists, so a call from a finalizer does nothing.
        if (!disposing) return;

        // Repeated calls return here, so handlers are detached and the source disposed only once.
        if (_disposed) return;

        _disposed = true;

        _programmingKeyProgrammingManager.ProgrammingKeyConnected -= ProgrammingKeyProgrammingManagerOnProgrammingKeyConnected;
        _programmingKeyProgrammingManager.ProgrammingKeyDisconnected -= ProgrammingKeyProgrammingManagerOnProgrammingKeyDisconnected;

        _lockProgrammingManager.LockDisconnected -= LockProgrammingManagerOnLockDisconnected;
        _lockProgrammingManager.LockConnected -= LockProgrammingManagerOnLockConnected;

        // The view model disposes the queue manager passed to it, so the caller must not use that
        // manager afterwards.
        _programmingQueueManager.Dispose();

        // Cancelling before disposing makes a running Timer leave its delay instead of continuing
        // to count.
        if(_timerCancellationSource is { IsCancellationRequested: false })
            _timerCancellationSource.Cancel();

        _timerCancellationSource.Dispose();
    }

    /// <summary>
    /// The first matching branch wins, so the order sets priority; if no branch matches, the dialog
    /// keeps its previous values. For example, ProgrammingKeyConnected | LockConnected |
    /// ClearingInProgress matches no earlier branch and shows Abort with a spinner.
    /// </summary>
    private void UpdateDialogState()
    {
        // ClearingInterrupted outranks every other flag, including ClearingInProgress and
        // ClearSuccessful.
        if (State.HasFlag(ConnectedLockClearingState.ClearingInterrupted) && !State.HasFlag(ConnectedLockClearingState.ProgrammingKeyConnected))
        {
            DialogButton = ClearLockDialogButtonState.Close;
            DialogIcon = ClearLockDialogIconState.Alert;
            DialogMainText = ClearLockDialogMainTextState.LockClearedFailed;
            DialogSubText = ClearLockDialogSubTextState.LockClearFailedConnectProgrammingKey;
        }
        else if (State.HasFlag(ConnectedLockClearingState.ClearingInterrupted))
        {
            DialogButton = ClearLockDialogButtonState.Close;
            DialogIcon = ClearLockDialogIconState.Alert;
            DialogMainText = ClearLockDialogMainTextState.LockClearedFailed;
            DialogSubText = ClearLockDialogSubTextState.LockClearFailedWaitAMoment;

            // The try-again button is shown only for an interrupt while the key flag is still set.
            IsTryAgainButtonVisible = true;
        }
        else if (!State.HasFlag(ConnectedLockClearingState.ProgrammingKeyConnected))
        {
            DialogButton = ClearLockDialogButtonState.Cancel;
            DialogIcon = ClearLockDialogIconState.Clear;
            DialogMainText = ClearLockDialogMainTextState.ProgrammingKeyNotConnected;
            DialogSubText = ClearLockDialogSubTextState.None;
        }
        else if (State.HasFlag(ConnectedLockClearingState.InvalidProgrammingKeyConnected))
        {
            DialogButton = ClearLockDialogButtonState.Close;
            DialogIcon = ClearLockDialogIconState.Alert;
            DialogMainText = ClearLockDialogMainTextState.InvalidProgrammingKeyConnected;
            DialogSubText = ClearLockDialogSubTextState.DisconnectProgrammingKeyAndTryAgainWithValidProgrammingKey;
        }
        else if (!State.HasFlag(ConnectedLockClearingState.LockConnected))
        {
            DialogButton = ClearLockDialogButtonState.Cancel;
            DialogIcon = ClearLockDialogIconState.Clear;
            DialogMainText = ClearLockDialogMainTextState.LockNotConnected;
            DialogSubText = ClearLockDialogSubTextState.None;
        }
        else if (State.HasFlag(ConnectedLockClearingState.ClearingInProgress))
        {
            DialogButton = ClearLockDialogButtonState.Abort;
            DialogIcon = ClearLockDialogIconState.Spinner;
            DialogMainText = ClearLockDialogMainTextState.LockConnected;
            DialogSubText = ClearLockDialogSubTextState.LockClearing;
        }
        else if (State.HasFlag(ConnectedLockClearingState.ClearingRequiresConfirmation))
        {
            DialogButton = ClearLockDialogButtonState.Clear;
            DialogIcon = ClearLockDialogIconState.Warning;
            DialogMainText = ClearLockDialogMainTextState.LockConnected;
            DialogSubText = ClearLockDialogSubTextState.LockNotSelectedForClearing;
        }
        else if (State.HasFlag(ConnectedLockClearingState.ClearSuccessful))
        {
            DialogButton = ClearLockDialogButtonState.Close;
            DialogIcon = ClearLockDialogIconState.Approve;
            DialogMainText = ClearLockDialogMainTextState.LockCleared;
            DialogSubText = ClearLockDialogSubTextState.LockClearedRemoveLock;
        }
        else if (State.HasFlag(ConnectedLockClearingState.ClearFailed))
        {
            DialogButton = ClearLockDialogButtonState.Close;
            DialogIcon = ClearLockDialogIconState.Alert;
            DialogMainText = ClearLockDialogMainTextState.LockClearedFailed;
            DialogSubText = ClearLockDialogSubTextState.LockClearFailedRemoveLock;
        }
    }

    /// <summary>
    /// Reads information for CurrentLockSerialNumber, builds the display name, then clears the lock
    /// or asks for confirmation.
    /// </summary>
    private async Task GetLockData()
    {
        var dataResult = await _lockProgrammingManager.GetLockInformationAsync(CurrentLockSerialNumber);

        var data = dataResult;
        ConnectedLockData = data;

        // A lock whose information cannot be read is reported as a failed clear, and any earlier
        // success flag is dropped.
        if (ConnectedLockData is null)
        {
            State &= ~ConnectedLockClearingState.ClearSuccessful;
            State |= ConnectedLockClearingState.ClearFailed;
            return;
        }

        // Name takes the form "<mapped placement> (<software version>, <hardware version>)".
        var lockName = new StringBuilder();

        lockName
            .Append(LockNameMapper.MapPlacementCodeAndNameToString(ConnectedLockData.PlacementCode,
                ConnectedLockData.PlacementName))
            .Append($" ({ConnectedLockData.CurrentSoftwareVersion}, {ConnectedLockData.CurrentHardwareVersion})");

        ConnectedLockName = lockName.ToString();

        // Only locks listed in LockIds are cleared without the user confirming.
        if (LockIds.Contains(ConnectedLockData.LockId))
            await ClearLockAsync();
        else
            State |= ConnectedLockClearingState.ClearingRequiresConfirmation;
    }

    private async Task LockConnectedAsync(string serialNumber)
    {
        // Set before GetLockData, which reads this property rather than taking a parameter.
        CurrentLockSerialNumber = serialNumber;

        State |= ConnectedLockClearingState.LockConnected;
        
        await GetLockData();
    }

    private void ProgrammingKeyProgrammingManagerOnProgrammingKeyConnected(object sender,
        DeviceStateEventArgs eventArgs)
    {
        if (_lockProgrammingManager.IsLockConnected(true))
            State |= ConnectedLockClearingState.ProgrammingKeyConnected;

        // Unlike the constructor, this checks only validity, because a key has just connected.
        if (!_programmingKeyProgrammingManager.IsValidProgrammingKeyConnected())
        {
            State |= ConnectedLockClearingState.InvalidProgrammingKeyConnected;
            return;
        }

        if (_lockProgrammingManager.IsLockTouching())
            LockConnectedAsync(_lockProgrammingManager.GetLockSerialNumber());
    }

    private void ProgrammingKeyProgrammingManagerOnProgrammingKeyDisconnected(object sender, EventArgs e)
    {
        State &= ~ConnectedLockClearingState.ProgrammingKeyConnected;
        State &= ~ConnectedLockClearingState.InvalidProgrammingKeyConnected;

        // Without a key the lock cannot be reached either, so the lock is treated as disconnected
        // too.
        LockDisconnected();
    }

    private void LockProgrammingManagerOnLockConnected(object sender, DeviceLockEventArgs eventArgs)
    {
        // Four device states start a lock read; any other state is ignored, as is a connection
        // with no serial number.
        switch (eventArgs.Device)
        {
            case DeviceState.Valid:
            case DeviceState.Timeout:
            case DeviceState.Unknown:
            case DeviceState.Unsupported:
                if (eventArgs.ConnectionParameters.SerialNumber is not null)
                    LockConnectedAsync(eventArgs.ConnectionParameters.SerialNumber);
                break;
        }
    }

    private void LockProgrammingManagerOnLockDisconnected(object sender, EventArgs e)
    {
        LockDisconnected();
    }

    private void LockDisconnected()
    {
        // Clearing the data makes ClearLockAsync return early until a new lock is read.
        ConnectedLockData = null;
        ConnectedLockName = string.Empty;

        State &= ~ConnectedLockClearingState.LockConnected;
        // ClearSuccessful and ClearFailed stay set, but the lock-not-connected branch outranks
        // them in UpdateDialogState.
        State &= ~ConnectedLockClearingState.ClearingRequiresConfirmation;
    }

    private async Task RetryLockClearingAsync()
    {
        try
        {
            // The serial number is read again, because the lock in contact may differ from the one
            // that was interrupted.
            CurrentLockSerialNumber = _lockProgrammingManager.GetLockSerialNumber();
            // Removing the interrupt flag lets UpdateDialogState leave the failure view before the
            // lock is read again.
            State &= ~ConnectedLockClearingState.ClearingInterrupted;

            await GetLockData();
        }
        catch (Exception)
        {
            // ClearLockAsync catches its own errors, so this catches failures reading the serial
            // number or the lock information; the interrupt flag is still removed.
            State &= ~ConnectedLockClearingState.ClearingInterrupted;
        }
    }

    private async Task Timer(CancellationToken token)
    {
        // Stops counting once the view model is disposed.
        while (!_disposed)
        {
            if (SecondsUntilRetry <= 0)
            {
                IsTryAgainButtonVisible = false;
                // Reached once SecondsUntilRetry is 0; one retry runs and the loop ends.
                await RetryLockClearingAsync();

                break;
            }
            
            try
            {
                await Task.Delay(1000, token);

                SecondsUntilRetry--;
            }
            catch (TaskCanceledException)
            {
                // TryAgain or Dispose cancelled the countdown, so it ends without retrying.
                break;
            }
            catch (ObjectDisposedException)
            {
                // The token's source was disposed during the delay, so the countdown ends without
                // retrying.
                break;
            }
        }

    }
}
