/*
 * Turns programming-key events from the notifier into feedback on a done page: a list of progress
 * items, a single action item, and batch counters on the last entry of the page's feedback items.
 * RegisterEvents must run first. It stores the page, builds the skip callback and subscribes all
 * thirteen handlers, and Dispose removes the same thirteen. Most handlers build their items
 * through the action item factory and pass them to UpdateProgressAndActionItems, which replaces
 * both feedback properties on the application dispatcher. Skip callbacks count a skip on the last
 * entry, clear the feedback, then forward the skip to the notifier.
 */
namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;
using dalbeNia.wpf.IxneZo.Devices.Program;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Programming;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

/// <summary>
/// Subscribes to programming events from <see cref="IProgrammingKeyProgrammingEventNotifier"/>
/// to update a <see cref="IFeedbackViewModel"/> with progress, results and action items.
/// </summary>
public sealed class ProgrammingKeyProgrammingEventHandler : IProgrammingKeyProgrammingEventHandler, IDisposable
{
    private readonly IDispatcherHelper _dispatcherHelper;
    private readonly IProgrammingKeyProgrammingEventNotifier _eventNotifier;
    private readonly IActionItemFactory _actionItemFactory;
    /// <summary>
    /// Null until RegisterEvents runs. Every dispatcher lambda checks it, together with
    /// FeedbackContent, and silently drops the update when either is missing.
    /// </summary>
    private IxneZoDonePageViewModel? _donePage;
    /// <summary>
    /// Built by RegisterEvents and invoked at the end of HandleSkip, so the notifier hears about a
    /// skip only after the feedback has been cleared.
    /// </summary>
    private Action? _currentSkipAction;

    public ProgrammingKeyProgrammingEventHandler(
        IDispatcherHelper dispatcherHelper,
        IProgrammingKeyProgrammingEventNotifier eventNotifier,
        IActionItemFactory actionItemFactory)
    {
        _dispatcherHelper = dispatcherHelper;
        _eventNotifier = eventNotifier;
        _actionItemFactory = actionItemFactory;
    }

    /// <inheritdoc/>
    public void RegisterEvents(IxneZoDonePageViewModel donePage)
    {
        _donePage = donePage;

        // Kept in a field so HandleSkip can forward the request outside its dispatcher lambda; it
        // stays null, and a skip only updates the UI, if RegisterEvents never ran.
        _currentSkipAction = () =>
        {
            _eventNotifier.OnSkipProgrammingKeyRequested();
        };

        _eventNotifier.SingleProgrammingKeyFilterPropertyChanged += OnUpdateProgress;
        _eventNotifier.SingleProgrammingKeyRequested += OnProgrammingKeyRequested;
        _eventNotifier.SingleInvalidProgrammingKeyConnected += OnInvalidProgrammingKeyConnected;
        _eventNotifier.SingleInvalidFirstProgrammingKeyConnected += OnInvalidFirstProgrammingKeyConnected;
        _eventNotifier.SingleOutdatedProgrammingKeyConnected += OnOutdatedProgrammingKeyConnected;
        _eventNotifier.SingleDisconnectProgrammingKeyRequested += OnDisconnectProgrammingKeyRequested;
        _eventNotifier.SlaveProgrammingKeyRequested += OnSlaveProgrammingKeyRequested;
        _eventNotifier.InvalidSlaveProgrammingKeyConnected += OnInvalidSlaveProgrammingKeyConnected;
        _eventNotifier.OutdatedSlaveProgrammingKeyConnected += OnOutdatedSlaveProgrammingKeyConnected;
        _eventNotifier.RemoveSlaveProgrammingKeyRequested += OnRemoveSlaveProgrammingKeyRequested;
        _eventNotifier.ProgrammingKeyProgrammingStarted += OnProgrammingKeyProgrammingStarted;
        _eventNotifier.ProgrammingRetryLoopEnter += OnProgrammingRetryLoopEnter;
        _eventNotifier.ProgrammingProgressFinished += OnProgrammingFinished;
    }

    #region Static helpers

    /// <summary>
    /// Clear work is checked before the empty-key flag, so clearing a first empty key still gets
    /// the clearing text; every branch fills in the key's HexIdInt.
    /// </summary>
    private static string GetProgrammingStartedText(ProgrammingKeyWork e, bool isFirstEmptyProgrammingKey)
    {
        if (e.Type == WorkType.Clear)
        {
            return string.Format(ProgrammingKeysStrings.ClearingProgrammingKey, e.Key.HexIdInt);
        }

        if (isFirstEmptyProgrammingKey)
        {
            return string.Format(ProgrammingKeysStrings.EmptyProgrammingKeyConnected, e.Key.HexIdInt);
        }

        return string.Format(ProgrammingKeysStrings.ProgrammingKeyPlaced, e.Key.HexIdInt);
    }

    #endregion

    /// <summary>
    /// Gets the action item for the connected programming key.
    /// </summary>
    /// <returns>The action item.</returns>
    private ActionItem GetProgrammingKeyConnectedActionItem() =>
        _actionItemFactory.CreateInfoItem(ProgrammingKeysStrings.ProgrammingKeyConnected, ActionItemIconType.ProgrammingKey);

    /// <summary>
    /// Advances the batch counter on the newest feedback entry each time the filter property
    /// changes, for example a total of 3 with current 1 becomes current 2, text "2/3" and result
    /// Success.
    /// </summary>
    private void OnUpdateProgress(object? sender, EventArgs e)
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            if (_donePage is null)
            {
                return;
            }
            if (_donePage.FeedbackContent is null)
            {
                return;
            }
            if (_donePage.FeedbackContent.Items is not { } items)
            {
                return;
            }
            if (items.Count <= 0)
            {
                return;
            }
            if (items[items.Count - 1] is not { } currentProgrammingObject)
            {
                return;
            }
            // Entries with a total of 0 or 1 keep no batch counter, so their text is never
            // touched.
            if (currentProgrammingObject.BatchCountTotal <= 1)
            {
                return;
            }

            // The increment happens before the bound check, so extra events push the counter past
            // the total while the text stays at the last in-range value, such as "3/3".
            currentProgrammingObject.BatchCountCurrent++;
            if (currentProgrammingObject.BatchCountCurrent > currentProgrammingObject.BatchCountTotal)
            {
                return;
            }

            currentProgrammingObject.BatchCountText = $"{currentProgrammingObject.BatchCountCurrent}/{currentProgrammingObject.BatchCountTotal}";
            currentProgrammingObject.BatchResult = BatchResult.Success;
        });
    }

    /// <summary>
    /// Each retry reason maps to three values: the message, whether the prompt gets a skip
    /// callback, and whether a "key connected" progress item is shown above it.
    /// </summary>
    private void OnProgrammingRetryLoopEnter(object? sender, ProgrammingRetryLoopEventArgs e)
    {
        var reason = e.Reason;
        var id = e.Label;

        (var displayText, var canSkip, var showConnected) = reason switch
        {
            ProgrammingRetryReason.FirstEmptyProgrammingKeyDisconnected
                => (ProgrammingKeysStrings.EmptyProgrammingKeyDisconnected, true, false),
            ProgrammingRetryReason.SlaveProgrammingKeyDisconnected
                => (string.Format(ProgrammingKeysStrings.ProgrammingKeyRemovedDuringProgramming, id), true, false),
            ProgrammingRetryReason.EmptySlaveProgrammingKeyDisconnected
                => (ProgrammingKeysStrings.EmptyProgrammingKeyRemovedDuringProgramming, true, true),
            ProgrammingRetryReason.ProgrammingKeyDisconnected
                => (string.Format(ProgrammingKeysStrings.ProgrammingKeyRemovedDuringProgramming, id), true, true),
            ProgrammingRetryReason.LockDisconnected
                => (string.Format(ProgramLocksStrings.EnsureLockInPlace, id), true, true),
            ProgrammingRetryReason.MasterProgrammingKeyDisconnectedDuringProgramming
                => (ProgrammingKeysStrings.EnsureProgrammingKeyProperlyConnected, false, false),
            ProgrammingRetryReason.EmptyLockDisconnected
                => (string.Format(ProgramLocksStrings.EnsureEmptyLockInPlace, id), true, true),
            _ => throw new ArgumentOutOfRangeException(),
        };

        // Only retry reasons marked skippable get a skip callback.
        // MasterProgrammingKeyDisconnectedDuringProgramming leaves the user with a warning and no skip.
        ActionItem actionItem = canSkip
            ? _actionItemFactory.CreateActionItemWithCallback(displayText, ActionItemIconType.None, HandleSkip)
            : _actionItemFactory.CreateActionItem(displayText, ActionItemIconType.None);

        // The connected item appears only for the empty slave key, programming key, lock and empty
        // lock reasons, where the tuple's third value is true.
        ActionItem[] progressItems = showConnected
            ? [GetProgrammingKeyConnectedActionItem()]
            : [];

        UpdateProgressAndActionItems(progressItems, actionItem);
    }

    /// <summary>
    /// Each path clears the progress list. Null work and non-empty work show the same generic
    /// connect prompt; only empty work names the key by its HexIdInt.
    /// </summary>
    private void OnProgrammingKeyRequested(object? sender, ProgrammingKeyWork? e)
    {
        if (e is null)
        {
            UpdateProgressAndActionItems([], _actionItemFactory.CreateInfoItem(ProgramLocksStrings.ConnectYourProgrammingKey, ActionItemIconType.ConnectProgrammingKey));
            return;
        }

        if (e.IsEmpty())
        {
            var newActionItem = _actionItemFactory.CreateInfoItem(string.Format(ProgrammingKeysStrings.ConnectEmptyProgrammingKey, e.Key.HexIdInt), ActionItemIconType.ConnectProgrammingKey);
            UpdateProgressAndActionItems([], newActionItem);
            return;
        }

        var actionItem = _actionItemFactory.CreateInfoItem(ProgramLocksStrings.ConnectYourProgrammingKey, ActionItemIconType.ConnectProgrammingKey);
        UpdateProgressAndActionItems([], actionItem);
    }

    /// <summary>
    /// Wrong-key and outdated cases use CreateActionItem, while instructions such as connect, place
    /// and remove use CreateInfoItem.
    /// </summary>
    private void OnInvalidProgrammingKeyConnected(object? sender, EventArgs e)
    {
        var actionItem = _actionItemFactory.CreateActionItem(ProgramLocksStrings.InvalidProgrammingKeyConnected, ActionItemIconType.ProgrammingKey);
        UpdateProgressAndActionItems([], actionItem);
    }

    /// <summary>
    /// Shown when the first key in the sequence does not meet the condition checked upstream; it
    /// also clears any progress items.
    /// </summary>
    private void OnInvalidFirstProgrammingKeyConnected(object? sender, EventArgs e)
    {
        var actionItem = _actionItemFactory.CreateActionItem(ProgrammingKeysStrings.EmptyFirstProgrammingKeyRequired, ActionItemIconType.ProgrammingKey);
        UpdateProgressAndActionItems([], actionItem);
    }

    /// <summary>
    /// The tuple fills the format string in the order expected, then current.
    /// </summary>
    private void OnOutdatedProgrammingKeyConnected(object? sender, (int expected, int current) e)
    {
        var actionItem = _actionItemFactory.CreateActionItem(string.Format(ProgrammingKeysStrings.OutdatedFirmwareVersion, e.expected, e.current), ActionItemIconType.ProgrammingKey);
        UpdateProgressAndActionItems([], actionItem);
    }

    /// <summary>
    /// Single-key handlers pass an empty progress array, which removes any earlier connected item.
    /// The slave handlers below keep that item visible instead.
    /// </summary>
    private void OnDisconnectProgrammingKeyRequested(object? sender, ProgrammingKeyWork e)
    {
        var actionItem = _actionItemFactory.CreateInfoItem(string.Format(ProgrammingKeysStrings.DisconnectProgrammedProgrammingKey, e.Key.HexIdInt), ActionItemIconType.ProgrammingKey);
        UpdateProgressAndActionItems([], actionItem);
    }

    private void OnSlaveProgrammingKeyRequested(object? sender, ProgrammingKeyWork e)
    {
        // A key version of 0 is treated as empty and gets the place-empty text; any other version
        // asks for the programmed key.
        bool isProgrammedKey = e.Key.Version != 0;
        var actionItem = _actionItemFactory.CreateInfoItem(string.Format(isProgrammedKey ? ProgrammingKeysStrings.PlaceProgrammingKey : ProgrammingKeysStrings.PlaceEmptyProgrammingKey, e.Key.HexIdInt), ActionItemIconType.ConnectProgrammingKey);
        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    private void OnInvalidSlaveProgrammingKeyConnected(object? sender, string? expectedString)
    {
        // A null or empty expected value means an empty key was required; otherwise the expected
        // value is inserted into the incorrect-key message.
        var expected = string.IsNullOrEmpty(expectedString) ? ProgrammingKeysStrings.EmptyProgrammingKeyRequired : string.Format(ProgrammingKeysStrings.IncorrectProgrammingKeyFound, expectedString);
        var actionItem = _actionItemFactory.CreateActionItem(expected, ActionItemIconType.ProgrammingKey);
        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    private void OnOutdatedSlaveProgrammingKeyConnected(object? sender, (int expected, int current) e)
    {
        var actionItem = _actionItemFactory.CreateActionItem(string.Format(ProgrammingKeysStrings.SlaveOutdatedFirmwareVersion, e.expected, e.current), ActionItemIconType.ProgrammingKey);
        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    private void OnRemoveSlaveProgrammingKeyRequested(object? sender, ProgrammingKeyWork e)
    {
        // Clear work asks to remove a cleared key; any other work type asks to remove a programmed
        // one.
        var expected = e.Type == WorkType.Clear ? ProgrammingKeysStrings.RemoveClearedProgrammingKey : ProgrammingKeysStrings.RemoveProgrammedProgrammingKey;
        var actionItem = _actionItemFactory.CreateInfoItem(string.Format(expected, e.Key.HexIdInt), ActionItemIconType.ProgrammingKey);
        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    /// <summary>
    /// Null work is ignored, so the previous feedback stays on screen.
    /// </summary>
    private void OnProgrammingKeyProgrammingStarted(object? sender, ProgrammingKeyWork? e)
    {
        if (e is null)
        {
            return;
        }

        // A first empty key is work that reports empty while its key version is 0; a non-empty
        // work item never takes this path.
        var isFirstEmptyProgrammingKey = e.IsEmpty() && e.Key?.Version == 0;
        var actionItem = _actionItemFactory.CreateInfoItem(GetProgrammingStartedText(e, isFirstEmptyProgrammingKey), ActionItemIconType.ProgrammingKey);

        // Both branches pass a null action item, so any pending prompt disappears while
        // programming runs. A first empty key shows only the started item, and any other key shows
        // the connected item before it.
        if (isFirstEmptyProgrammingKey)
        {
            UpdateProgressAndActionItems([actionItem], null);
        }
        else
        {
            UpdateProgressAndActionItems(new ActionItem[] { GetProgrammingKeyConnectedActionItem(), actionItem }, null);
        }
    }

    /// <summary>
    /// Clears the action and progress items and blanks the batch count and skipped texts on the
    /// newest entry, while the numeric counters keep their values.
    /// </summary>
    private void OnProgrammingFinished(object? sender, EventArgs e)
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            if (_donePage is null)
            {
                return;
            }

            if (_donePage.FeedbackContent is null)
            {
                return;
            }

            _donePage.FeedbackContent.ActionItem = null;
            _donePage.FeedbackContent.ProgressItems = null;

            // An absent or empty Items list still gets the cleared prompt; only the text blanking
            // is skipped.
            if (_donePage.FeedbackContent.Items is not { } items || items.Count <= 0)
            {
                return;
            }

            items[^1].BatchCountText = string.Empty;
            items[^1].BatchSkippedText = string.Empty;
        });
    }

    /// <summary>
    /// The single path through which most handlers change the feedback. Both properties are always
    /// replaced together, so an empty array clears the progress list and a null item clears the
    /// prompt.
    /// </summary>
    private void UpdateProgressAndActionItems(ActionItem[] progressItems, ActionItem? singleActionItem)
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            if (_donePage is null)
            {
                return;
            }

            if (_donePage.FeedbackContent is null)
            {
                return;
            }

            // The spread copies the caller's array into a new collection, so the page never holds
            // the array the handler built.
            _donePage.FeedbackContent.ProgressItems = progressItems is not null ? [.. progressItems] : null;
            _donePage.FeedbackContent.ActionItem = singleActionItem;
        });
    }

    /// <summary>
    /// Runs when the user picks a skippable retry prompt: one more skip is recorded on the newest
    /// entry, the prompt and progress are cleared, then the notifier is told.
    /// </summary>
    private void HandleSkip()
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            if (_donePage is null)
            {
                return;
            }

            if (_donePage.FeedbackContent is null)
            {
                return;
            }

            if (_donePage.FeedbackContent.Items is { } items && items.Count > 0)
            {
                var currentProgrammingObject = items[^1];
                currentProgrammingObject.BatchSkippedCount++;
                // The text is the count followed by the lowercased shared Skipped string, so a
                // count going from 1 to 2 shows "2" and that word.
                currentProgrammingObject.BatchSkippedText = $"{currentProgrammingObject.BatchSkippedCount} {SharedStrings.Skipped.ToLower()}";
            }

            _donePage.FeedbackContent.ActionItem = null;
            _donePage.FeedbackContent.ProgressItems = null;
        });

        // Called after the dispatcher request, outside the lambda; a null callback means
        // RegisterEvents never ran and nothing is forwarded.
        _currentSkipAction?.Invoke();
    }
    /// <summary>
    /// Removes the same thirteen subscriptions RegisterEvents added but leaves the stored page and
    /// skip callback set, so a skip prompt already on screen can still forward its request.
    /// </summary>
    public void Dispose()
    {
        _eventNotifier.SingleProgrammingKeyFilterPropertyChanged -= OnUpdateProgress;
        _eventNotifier.SingleProgrammingKeyRequested -= OnProgrammingKeyRequested;
        _eventNotifier.SingleInvalidProgrammingKeyConnected -= OnInvalidProgrammingKeyConnected;
        _eventNotifier.SingleInvalidFirstProgrammingKeyConnected -= OnInvalidFirstProgrammingKeyConnected;
        _eventNotifier.SingleOutdatedProgrammingKeyConnected -= OnOutdatedProgrammingKeyConnected;
        _eventNotifier.SingleDisconnectProgrammingKeyRequested -= OnDisconnectProgrammingKeyRequested;
        _eventNotifier.SlaveProgrammingKeyRequested -= OnSlaveProgrammingKeyRequested;
        _eventNotifier.InvalidSlaveProgrammingKeyConnected -= OnInvalidSlaveProgrammingKeyConnected;
        _eventNotifier.OutdatedSlaveProgrammingKeyConnected -= OnOutdatedSlaveProgrammingKeyConnected;
        _eventNotifier.RemoveSlaveProgrammingKeyRequested -= OnRemoveSlaveProgrammingKeyRequested;
        _eventNotifier.ProgrammingKeyProgrammingStarted -= OnProgrammingKeyProgrammingStarted;
        _eventNotifier.ProgrammingRetryLoopEnter -= OnProgrammingRetryLoopEnter;
        _eventNotifier.ProgrammingProgressFinished -= OnProgrammingFinished;
    }
}
