/*
 * A view model for a key-clearing dialog that follows the programming key and a connected key
 * through connect and disconnect events from two managers and sets State for each step. When a key
 * arrives, it loads that key's record and assigned user and fills type-specific texts.
 * ClearKeyAsync then either updates the stored clearing state directly or queues a ProgrammingForm
 * on the Clear debouncer and executes it. Failures from either path go through
 * OnKeyClearingFailed, and removing the key mid-clear starts a seven-second retry countdown.
 * Dispose detaches the handlers the constructor attached.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Application.Keys;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using JaldaTra.Application.Programming;

namespace dalbeNia.wpf.IxneZo.Keys.ClearKeyDialog;

public partial class ClearKeyDialogViewModel : ObservableValidatorBase, IDisposable
{
    /// <summary>
    /// Cancels the retry countdown run by Timer. A cancelled source cannot be reset, so
    /// KeyDisconnected replaces it before starting a new countdown.
    /// </summary>
    private CancellationTokenSource _timerCancellationSource = new();
    private readonly IProgrammingKeyProgrammingManager _programmingKeyProgrammingManager;
    private readonly IKeyProgrammingManager _keyProgrammingManager;
    private readonly IProgrammingQueueManager _programmingQueueManager;
    /// <summary>
    /// Debouncer for the Clear action, taken from the queue manager in the constructor with
    /// debouncing turned off there.
    /// </summary>
    private readonly Debouncer<ProgrammingForm> _keyClearingQueue;
    private readonly IKeyQueryService _keyQueries;
    private readonly IKeyClearingService _keyCommands;
    private readonly IUserRepository _userQueries;
    /// <summary>
    /// Record of the connected key. When it is null, ClearKeyAsync does nothing. It is reset to
    /// null when the key is removed outside a clear, or when the countdown ends without both
    /// devices connected.
    /// </summary>
    private Key? _keyToClear;
    private Task _timerTask;
    /// <summary>
    /// Seconds shown on the Try again button. KeyDisconnected sets it to 7 and Timer counts it down
    /// to 0.
    /// </summary>
    private int _secondsUntilRetry;

    /// <summary>
    /// Drives which dialog step is shown. Every event handler and command in this class sets it.
    /// </summary>
    [ObservableProperty]
    private ClearKeyDialogState _state;

    [ObservableProperty]
    private string _tryAgainButton = string.Empty;

    /// <summary>
    /// This and the following text properties are filled by the Init*Texts methods from localized
    /// strings split at '|'.
    /// </summary>
    [ObservableProperty]
    private string _programKeyConnectText = string.Empty;

    [ObservableProperty]
    private string _yourProgramKeyText = string.Empty;

    [ObservableProperty]
    private string _toComputerText = string.Empty;

    [ObservableProperty]
    private string _placeText = string.Empty;

    [ObservableProperty]
    private string _aKeyFobText = string.Empty;

    [ObservableProperty]
    private string _toProgramKeyText = string.Empty;

    [ObservableProperty]
    private string _keyFobText = string.Empty;

    [ObservableProperty]
    private string _found = string.Empty;

    [ObservableProperty]
    private string _foundAssignedTo = string.Empty;

    [ObservableProperty]
    private string _keyFobLabel = string.Empty;

    [ObservableProperty]
    private string _keyFobAssignedTo = string.Empty;

    [ObservableProperty]
    private string _keyFob2Text = string.Empty;

    [ObservableProperty]
    private string _clearedText = string.Empty;

    [ObservableProperty]
    private string _unableToClearText = string.Empty;

    /// <summary>
    /// Set only by OnKeyClearingFailed, when the failure carries a non-empty message.
    /// </summary>
    [ObservableProperty]
    private string _exceptionMessage = string.Empty;

    [ObservableProperty]
    private string _removeKeyText = string.Empty;

    [ObservableProperty]
    private string _confirmClearText = string.Empty;

    [ObservableProperty]
    private bool _keepDraft;

    public ClearKeyDialogViewModel(
        IProgrammingKeyProgrammingManager programmingKeyProgrammingManager,
        IKeyProgrammingManager keyProgrammingManager,
        IProgrammingQueueManager programmingQueueManager,
        IKeyQueryService keyQueries,
        IKeyClearingService keyCommands,
        IUserRepository userQueries)
    {
        this._programmingKeyProgrammingManager = programmingKeyProgrammingManager;
        this._keyProgrammingManager = keyProgrammingManager;
        this._programmingQueueManager = programmingQueueManager;
        // The Clear debouncer's Object failure event is hooked below only when Object is non-null,
        // and Dispose uses the same guard to unhook it.
        this._keyClearingQueue = this._programmingQueueManager.GetDebouncer(ProgrammingAction.Clear);
        this._keyClearingQueue.DisableDebounce = true;
        this._keyQueries = keyQueries;
        this._keyCommands = keyCommands;
        this._userQueries = userQueries;
        this._programmingKeyProgrammingManager.ProgrammingKeyConnected += this.ProgrammingKeyConnected;
        this._programmingKeyProgrammingManager.ProgrammingKeyDisconnected += this.ProgrammingKeyDisconnected;
        this._keyProgrammingManager.KeyFobConnected += this.KeyConnected;
        this._keyProgrammingManager.KeyFobDisconnected += this.KeyDisconnected;

        if (this._keyClearingQueue.Object != null)
        {
            this._keyClearingQueue.Object.KeyClearingFailedEvent += this.OnKeyClearingFailed;
        }

        this._keyToClear = null;
        // Start by assuming no programming key. The two text sets for the connect steps are filled
        // here because they do not depend on the key type.
        this.State = ClearKeyDialogState.ProgrammingKeyNotConnected;
        this.InitProgramKeyTexts();
        this.InitConnectKeyTexts();

        if (this._programmingKeyProgrammingManager.IsProgrammingKeyConnected())
        {
            this.State = ClearKeyDialogState.KeyNotConnected;
        }

        // If a key is already attached, load its data now as a K5 key or key fob. InitKeyData is
        // not awaited, so State changes when the lookup finishes.
        if (this._keyProgrammingManager?.IsProgrammingKeyConnected == true && this._keyProgrammingManager.IsKeyConnected)
        {
            this.InitKeyData(this._keyProgrammingManager.IsBluetoothK5Key ? KeyType.K5Key : KeyType.KeyFob);
        }
    }

    /// <summary>
    /// For example, "A | B" gives ["A", "B"], and text without a separator gives a single element.
    /// </summary>
    private static string[] SplitAndTrim(string text, char separator = '|') =>
        text.Split(separator)
            .Select(s => s.Trim())
            .ToArray();

    [RelayCommand]
    public async Task ClearKeyAsync()
    {
        // No record is loaded, either because no key is connected or because the lookup failed, so
        // the state is left unchanged.
        if (this._keyToClear == null)
        {
            return;
        }

        this.State = ClearKeyDialogState.ClearingKey;

        try
        {
            // With SkipKeyProgramming set, no device write happens and only the stored clearing
            // state changes. A key whose State is not None is marked ClearingStarted, while a key
            // in None has its clearing completed at once.
            if (this._keyProgrammingManager.SkipKeyProgramming)
            {
                if (this._keyToClear.State != KeyProgrammingState.None)
                {
                    await this._keyCommands.SetKeyClearingState(this._keyToClear.Id, KeyClearingState.ClearingStarted);
                }
                else
                {
                    await this._keyCommands.CompleteKeyClearing(this._keyToClear.Id);
                }
            }
            else
            {
                // The form is built from the key record, set on the debouncer and executed. The
                // key is marked ClearingSuccessful only after Execute completes without throwing.
                var programmingForm = new ProgrammingForm(
                    this._keyToClear.Id,
                    this._keyToClear.Type,
                    this._keyToClear.DeviceType,
                    this._keyToClear.ActivationCode,
                    this._keyToClear.LockCustomerId,
                    this._keyToClear.State,
                    true,
                    this._keyToClear.LocationId);

                this._keyClearingQueue.Set(programmingForm);
                await this._keyClearingQueue.Execute();
                await this._keyCommands.SetKeyClearingState(this._keyToClear.Id, KeyClearingState.ClearingSuccessful);
            }

            this.State = ClearKeyDialogState.KeyCleared;
        }
        catch (Exception ex)
        {
            // Any exception is converted to a ProgrammingException and handled by the same method
            // as the queue's failure event, so both paths choose the failure state the same way.
            this.OnKeyClearingFailed(this, ex.ToProgrammingException());
        }
    }

    [RelayCommand]
    public async Task TryAgainAsync()
    {
        // Cancelling stops a running countdown. If Timer is inside Task.Delay, the cancellation
        // throws there, so its closing state update does not run.
        await this._timerCancellationSource.CancelAsync();

        // Retries only while the key manager reports the programming key connected; otherwise the
        // dialog goes back to waiting for a key.
        if (this._keyProgrammingManager.IsProgrammingKeyConnected)
        {
            await this.ClearKeyAsync();
        }
        else
        {
            this.State = ClearKeyDialogState.KeyNotConnected;
        }
    }

    public void Dispose()
    {
        // Disposes the injected queue manager as well as removing the handlers.
        this._programmingQueueManager.Dispose();

        this._programmingKeyProgrammingManager.ProgrammingKeyConnected -= this.ProgrammingKeyConnected;
        this._programmingKeyProgrammingManager.ProgrammingKeyDisconnected -= this.ProgrammingKeyDisconnected;
        this._keyProgrammingManager.KeyFobConnected -= this.KeyConnected;
        this._keyProgrammingManager.KeyFobDisconnected -= this.KeyDisconnected;

        if (this._keyClearingQueue.Object != null)
        {
            this._keyClearingQueue.Object.KeyClearingFailedEvent -= this.OnKeyClearingFailed;
        }

        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Decrements before each one-second delay and updates the text after it. Starting at 7, the
    /// button shows 7, then 6 and so on down to 0 over about seven seconds. At the end the dialog
    /// returns to KeyConnected, keeping the record, only if both devices are still present.
    /// </summary>
    private async Task Timer()
    {
        this.UpdateTryAgainText();

        while (this._secondsUntilRetry > 0)
        {
            // A cancel seen between delays exits the loop, and the closing state logic still runs.
            if (this._timerCancellationSource.Token.IsCancellationRequested)
            {
                break;
            }

            this._secondsUntilRetry--;

            await Task.Delay(1000, this._timerCancellationSource.Token);

            this.UpdateTryAgainText();
        }

        // Forces zero after an early break.
        this._secondsUntilRetry = 0;

        if (this._keyProgrammingManager.IsProgrammingKeyConnected && this._keyProgrammingManager.IsKeyConnected)
        {
            this.State = ClearKeyDialogState.KeyConnected;
        }
        else
        {
            this.State = ClearKeyDialogState.KeyNotConnected;
            this._keyToClear = null;
        }
    }

    private void UpdateTryAgainText() =>
        this.TryAgainButton =
            string.Format(ClearKeyDialogStrings.TryAgainButton, this._secondsUntilRetry);

    private void InitProgramKeyTexts()
    {
        // Formatting with "|" puts the separator where the placeholder was, so the pieces are the
        // text before and after it. The localized string must contain that placeholder, or index 1
        // is out of range.
        var programKeyTexts = SplitAndTrim(string.Format(ClearKeyDialogStrings.ConnectProgrammingKeyToComputer, "|"));
        this.ProgramKeyConnectText = programKeyTexts[0];
        this.YourProgramKeyText = ClearKeyDialogStrings.ProgrammingKey;
        this.ToComputerText = programKeyTexts[1];
    }

    private void InitConnectKeyTexts()
    {
        var connectKeyTexts = SplitAndTrim(string.Format(ClearKeyDialogStrings.ConnectKeyToComputer, "|"));
        this.PlaceText = connectKeyTexts[0];
        this.AKeyFobText = DialogStrings.Key;
        this.ToProgramKeyText = connectKeyTexts[1];
    }

    private void InitRemoveKeyTexts(KeyType type) =>
        this.RemoveKeyText = type == KeyType.KeyFob ? ClearKeyDialogStrings.RemoveKeyFob : ClearKeyDialogStrings.RemoveK5Key;

    private void InitKeyConnectedTexts(KeyType type)
    {
        var str = type == KeyType.KeyFob ? ClearKeyDialogStrings.KeyFobFound : ClearKeyDialogStrings.K5KeyFound;
        // Three placeholders give four pieces. Pieces 0, 1 and 3 are used, and piece 2 is not
        // assigned.
        var keyFoundTexts = SplitAndTrim(string.Format(str, "|", "|", "|"));
        this.KeyFob2Text = keyFoundTexts[0];
        this.FoundAssignedTo = keyFoundTexts[1];
        this.Found = keyFoundTexts[3];

        this.ConfirmClearText = type == KeyType.KeyFob ? ClearKeyDialogStrings.ConfirmClearingKeyFob : ClearKeyDialogStrings.ConfirmClearingK5;
    }

    private void InitKeyClearedTexts(KeyType type)
    {
        var str = type == KeyType.KeyFob ? ClearKeyDialogStrings.KeyFobCleared : ClearKeyDialogStrings.K5KeyCleared;
        var keyClearedTexts = SplitAndTrim(string.Format(str, "|"));
        this.KeyFobText = keyClearedTexts[0];
        this.ClearedText = keyClearedTexts[1];
    }

    private void InitKeyClearFailedTexts(KeyType type)
    {
        var str = type == KeyType.KeyFob ? ClearKeyDialogStrings.UnableToClearKeyFob : ClearKeyDialogStrings.UnableToClearK5Key;
        // Only the text before the placeholder is kept.
        var unableToClearTexts = SplitAndTrim(string.Format(str, "|"));
        this.UnableToClearText = unableToClearTexts[0];
    }

    private void KeyDisconnected(object? sender, EventArgs e)
    {
        // Removing the key while clearing, or again after a failed removal, counts as a failure
        // and restarts a seven-second countdown. Removal in any other state returns to waiting for
        // a key and drops the record.
        if (this.State is ClearKeyDialogState.ClearingKey or ClearKeyDialogState.KeyClearingFailedKeyRemoved)
        {
            this.State = ClearKeyDialogState.KeyClearingFailedKeyRemoved;
            // Without a fresh source, a countdown started after TryAgain cancelled the old one
            // would stop at once.
            if (this._timerCancellationSource.IsCancellationRequested)
            {
                this._timerCancellationSource.Dispose();
                this._timerCancellationSource = new CancellationTokenSource();
            }

            this._secondsUntilRetry = 7;
            // Timer runs up to its first await and returns its task, which is stored but not
            // awaited.
            this._timerTask = this.Timer();
        }
        else
        {
            this.State = ClearKeyDialogState.KeyNotConnected;
            this._keyToClear = null;
        }
    }

    private void KeyConnected(object? sender, DeviceConnectedEventArgs eventArgs)
    {
        switch (eventArgs.GetDeviceState())
        {
            case DeviceState.Valid:
                // A valid key connected during the countdown is ignored; Timer decides the state
                // when the countdown ends.
                if (this.State == ClearKeyDialogState.KeyClearingFailedKeyRemoved)
                {
                    return;
                }

                this.InitKeyData(eventArgs.GetConnectionParameters().Type);
                break;
            case DeviceState.Empty:
                // Called without awaiting, so the handler returns before the key lookup completes.
                this.EmptyKeyFobConnectedAsync(eventArgs.GetConnectionParameters().Type);
                break;
        }
    }

    private void OnKeyClearingFailed(object? sender, ProgrammingException e)
    {
        // This state is kept only if one of the later checks does not overwrite it. It is
        // overwritten whenever the key manager still reports the programming key connected.
        if (!this._programmingKeyProgrammingManager.IsProgrammingKeyReady)
        {
            this.State = ClearKeyDialogState.KeyClearingFailedProgramKeyDisconnected;
        }

        if (!this._keyProgrammingManager.IsProgrammingKeyConnected)
        {
            return;
        }

        // Checks run in order: unblock failure first, then a non-empty message, then the generic
        // failure.
        if (e.ExceptionType == ProgrammingExceptionType.UnblockBlockedKeyFailed)
        {
            this.State = ClearKeyDialogState.KeyClearingFailedUnblockBlockedKeyFailed;
            return;
        }

        if (!string.IsNullOrEmpty(e.Message))
        {
            this.State = ClearKeyDialogState.KeyClearingFailedWithException;
            this.ExceptionMessage = e.Message;
            return;
        }

        this.State = ClearKeyDialogState.KeyClearingFailed;
    }

    /// <summary>
    /// Fills the type-specific texts, shows the label or "-", and looks up the record by
    /// ConnectedProgrammingKeyId, treating not-found as null. If the id is null, the previous
    /// record is kept. A missing record throws a ProgrammingException, and because callers do not
    /// await this method, the exception stays in the returned task.
    /// </summary>
    private async Task InitKeyData(KeyType type)
    {
        this.InitKeyConnectedTexts(type);
        this.InitKeyClearedTexts(type);
        this.InitKeyClearFailedTexts(type);
        this.InitRemoveKeyTexts(type);

        this.KeyFobLabel = this._keyProgrammingManager.ConnectedKeyLabel ?? "-";
        this.KeyFobAssignedTo = string.Empty;

        try
        {
            if (this._keyProgrammingManager.ConnectedProgrammingKeyId != null)
            {
                this._keyToClear =
                    await this._keyQueries.GetKeyById(this._keyProgrammingManager.ConnectedProgrammingKeyId.Value);
            }
        }
        catch (IxneZoNotFoundException)
        {
            this._keyToClear = null;
        }

        if (this._keyToClear == null)
        {
            this.State = ClearKeyDialogState.KeyClearingFailed;
            throw new ProgrammingException(ClearKeyDialogStrings.ValidKeyDetectedNotFoundError);
        }

        // A key that cannot be cleared shows the failed state without an exception.
        if (!this._keyToClear.CanBeCleared)
        {
            this.State = ClearKeyDialogState.KeyClearingFailed;
            return;
        }

        // Guid.Empty means the key is unassigned. Otherwise the user's first and last names are
        // joined with a space.
        if (this._keyToClear.UserId != Guid.Empty)
        {
            var containerUser = await this._userQueries.GetUserById(this._keyToClear.UserId);
            this.KeyFobAssignedTo = containerUser.FirstName + " " + containerUser.LastName;
        }

        this.State = ClearKeyDialogState.KeyConnected;
    }

    /// <summary>
    /// Differs from InitKeyData in two ways: not-found goes back to KeyNotConnected instead of
    /// throwing, and the resulting state depends on the key's programming state.
    /// </summary>
    private async Task EmptyKeyFobConnectedAsync(KeyType type)
    {
        this.InitKeyConnectedTexts(type);
        this.InitKeyClearedTexts(type);
        this.InitKeyClearFailedTexts(type);
        this.InitRemoveKeyTexts(type);

        try
        {
            if (this._keyProgrammingManager.ConnectedProgrammingKeyId != null)
            {
                this._keyToClear =
                    await this._keyQueries.GetKeyById(this._keyProgrammingManager.ConnectedProgrammingKeyId.Value);
            }
        }
        catch (IxneZoNotFoundException)
        {
            this._keyToClear = null;
            this.State = ClearKeyDialogState.KeyNotConnected;
            return;
        }

        this.KeyFobLabel = this._keyProgrammingManager.ConnectedKeyLabel ?? "-";

        if (this._keyToClear != null && this._keyToClear.UserId != Guid.Empty)
        {
            var containerUser = await this._userQueries.GetUserById(this._keyToClear.UserId);
            this.KeyFobAssignedTo = containerUser.FirstName + " " + containerUser.LastName;
        }
        else
        {
            this.KeyFobAssignedTo = string.Empty;
        }

        // A null record yields a null State, which matches none of these values and so leads to
        // KeyClearingFailed.
        if (this._keyToClear?.State is KeyProgrammingState.None
            or KeyProgrammingState.ClearingSuccessful
            or KeyProgrammingState.Activated
            or KeyProgrammingState.ActivatedInvalidChecksum)
        {
            this.State = ClearKeyDialogState.KeyConnected;
        }
        else
        {
            this.State = ClearKeyDialogState.KeyClearingFailed;
        }
    }

    /// <summary>
    /// Removing the programming key resets the dialog from any step.
    /// </summary>
    private void ProgrammingKeyDisconnected(object? sender, EventArgs e) =>
        this.State = ClearKeyDialogState.ProgrammingKeyNotConnected;

    private void ProgrammingKeyConnected(object? sender, DeviceStateEventArgs eventArgs)
    {
        // Only a valid programming key advances the dialog; any other device state leaves State
        // unchanged.
        if (eventArgs.State == DeviceState.Valid)
        {
            this.State = ClearKeyDialogState.KeyNotConnected;
        }
    }
}
