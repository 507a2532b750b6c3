/*
 * Turns the hardware programming events raised by an event notifier into feedback on a wizard done
 * page. That feedback is a list of progress items, a single action item, and batch counters on the
 * last feedback item. RegisterEvents must be called first: it stores the done page, sets the skip
 * action and subscribes the handlers, and Dispose removes the same set. Most handlers build a
 * message from ProgramLocksStrings, wrap it through the action item factory and hand it to
 * UpdateProgressAndActionItems, which swaps the displayed items on the UI dispatcher. Finish
 * events clear the feedback, and skipping from a retry item clears feedback, counts the skip and
 * then asks the notifier to skip.
 */
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Programming;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;
using dalbeNia.wpf.IxneZo.ProgrammingKeys;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

/// <summary>
/// Holds no lock state of its own. Each handler rebuilds the whole progress list and action item
/// from the event arguments, so the last event handled decides what the page shows.
/// </summary>
public sealed class LockProgrammingEventHandler : ILockProgrammingEventHandler, IDisposable
{
    private readonly IHardwareProgrammingEventNotifier _eventNotifier;
    private readonly IDispatcherHelper _dispatcherHelper;
    private readonly IMessageService _messageService;
    private readonly IActionItemFactory _actionItemFactory;
    /// <summary>
    /// Null until RegisterEvents runs. Every UI update returns early while this or its
    /// FeedbackContent is null, so events raised before registration change nothing on screen.
    /// </summary>
    private IxneZoDonePageViewModel? _donePage;
    /// <summary>
    /// Set in RegisterEvents to raise the notifier's skip request. HandleSkip invokes it as its
    /// last step.
    /// </summary>
    private Action? _currentSkipAction;
    public LockProgrammingEventHandler(
        IHardwareProgrammingEventNotifier eventNotifier,
        IDispatcherHelper dispatcherHelper,
        IMessageService messageService,
        IActionItemFactory actionItemFactory)
    {
        _eventNotifier = eventNotifier;
        _dispatcherHelper = dispatcherHelper;
        _messageService = messageService;
        _actionItemFactory = actionItemFactory;
    }

    /// <summary>
    /// Mirrors the subscription list in RegisterEvents one for one, so a handler added there must
    /// also be removed here. The stored done page is left in place.
    /// </summary>
    public void Dispose()
    {
        _eventNotifier.ConnectionProblem -= OnConnectionProblem;
        _eventNotifier.UpdateProgress -= OnUpdateProgress;
        _eventNotifier.ProgrammingKeyRequested -= OnProgrammingKeyRequested;
        _eventNotifier.ProgrammingKeyConnected -= OnProgrammingKeyConnected;
        _eventNotifier.InvalidProgrammingKeyConnected -= OnInvalidProgrammingKeyConnected;
        _eventNotifier.PrepareStarted -= OnPrepareStarted;
        _eventNotifier.PrepareCompleted -= OnPrepareCompleted;
        _eventNotifier.LockRequested -= OnLockRequested;
        _eventNotifier.WrongLockConnected -= OnWrongLockConnected;
        _eventNotifier.InvalidLockConnected -= OnInvalidLockConnected;
        _eventNotifier.IncompatibleLockConnected -= OnIncompatibleLockConnected;
        _eventNotifier.UnsupportedLockConnected -= UnsupportedLockConnected;
        _eventNotifier.DeviceConnected -= OnDeviceConnected;
        _eventNotifier.RemoveLockRequested -= OnRemoveLockRequested;
        _eventNotifier.ProgrammingFinished -= OnProgrammingFinished;
        _eventNotifier.TransferringStarted -= OnTransferringStarted;
        _eventNotifier.TransferringFinished -= OnTransferringFinished;
        _eventNotifier.ProgrammingRetryLoopEnter -= OnProgrammingRetryLoopEnter;
        _eventNotifier.WrongDeviceTypeConnectedDuringLockProgramming -= OnWrongDeviceTypeConnectedDuringLockProgramming;
    }

    /// <summary>
    /// The page and skip action are stored before any handler is subscribed, so an event raised
    /// right after subscription already finds the page to update.
    /// </summary>
    public void RegisterEvents(IxneZoDonePageViewModel donePage)
    {
        _donePage = donePage;

        _currentSkipAction = () => _eventNotifier.RaiseSkipRequested();

        _eventNotifier.ConnectionProblem += OnConnectionProblem;
        _eventNotifier.UpdateProgress += OnUpdateProgress;
        _eventNotifier.ProgrammingKeyRequested += OnProgrammingKeyRequested;
        _eventNotifier.ProgrammingKeyConnected += OnProgrammingKeyConnected;
        _eventNotifier.InvalidProgrammingKeyConnected += OnInvalidProgrammingKeyConnected;
        _eventNotifier.PrepareStarted += OnPrepareStarted;
        _eventNotifier.PrepareCompleted += OnPrepareCompleted;
        _eventNotifier.LockRequested += OnLockRequested;
        _eventNotifier.WrongLockConnected += OnWrongLockConnected;
        _eventNotifier.InvalidLockConnected += OnInvalidLockConnected;
        _eventNotifier.IncompatibleLockConnected += OnIncompatibleLockConnected;
        _eventNotifier.UnsupportedLockConnected += UnsupportedLockConnected;
        _eventNotifier.DeviceConnected += OnDeviceConnected;
        _eventNotifier.RemoveLockRequested += OnRemoveLockRequested;
        _eventNotifier.ProgrammingFinished += OnProgrammingFinished;
        _eventNotifier.TransferringStarted += OnTransferringStarted;
        _eventNotifier.TransferringFinished += OnTransferringFinished;
        _eventNotifier.ProgrammingRetryLoopEnter += OnProgrammingRetryLoopEnter;
        _eventNotifier.WrongDeviceTypeConnectedDuringLockProgramming += OnWrongDeviceTypeConnectedDuringLockProgramming;
    }

    /// <summary>
    /// Most lock-stage handlers put this item first in the progress list, so the connected key
    /// stays visible while the lock messages change.
    /// </summary>
    private ActionItem GetProgrammingKeyConnectedActionItem()
    {
        return _actionItemFactory.CreateInfoItem(ProgrammingKeysStrings.ProgrammingKeyConnected, ActionItemIconType.ProgrammingKey);
    }

    /// <summary>
    /// Shows a prompt to put the lock back in place. Its callback is HandleSkip, so the user can
    /// skip the current lock instead of waiting.
    /// </summary>
    private void OnProgrammingRetryLoopEnter(object? sender, ProgrammingRetryLoopEventArgs e)
    {
        string? message = null;
        ProgrammingRetryReason reason = e.Reason;
        string? placementCode = e.Label;
        switch (reason)
        {
            case ProgrammingRetryReason.EmptyLockDisconnected:
                message = string.Format(ProgramLocksStrings.EnsureEmptyLockInPlace, placementCode);
                break;
            case ProgrammingRetryReason.LockDisconnected:
                // An empty lock is formatted even with a null placement code, while a lock that is
                // not empty needs a code to produce any message.
                message = placementCode is null ? null : string.Format(ProgramLocksStrings.EnsureLockInPlace, placementCode);
                break;
        }
        // Reasons other than the two above, or a null placement code for a lock, leave the current
        // display as it is.
        if (message is null) return;

        // The callback item, unlike a plain action item, lets the user press it to run HandleSkip.
        var actionItem = _actionItemFactory.CreateActionItemWithCallback(message, ActionItemIconType.None, HandleSkip);

        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    /// <summary>
    /// ExpectedLabel decides between the generic text and the text naming a specific lock. A
    /// connected lock, or any other device type, yields no message and leaves the display
    /// unchanged.
    /// </summary>
    private void OnWrongDeviceTypeConnectedDuringLockProgramming(object? sender, DeviceExpectation e)
    {
        string? message = null;
        var deviceTypeConnected = e.ConnectedDevice;
        var lockId = e.ExpectedLabel;
        switch (deviceTypeConnected)
        {
            case ConnectedDeviceType.ProgrammingKey:
                message = lockId is null ? ProgramLocksStrings.LockProgramming_WrongDeviceProgrammingKeyConnected : string.Format(ProgramLocksStrings.LockProgramming_SpecificLockWrongDeviceProgrammingKeyConnected, lockId);
                break;
            case ConnectedDeviceType.KeyFob:
                message = lockId is null ? ProgramLocksStrings.LockProgramming_WrongDeviceKeyFobConnected : string.Format(ProgramLocksStrings.LockProgramming_SpecificLockWrongDeviceKeyFobConnected, lockId);
                break;
            case ConnectedDeviceType.K5Key:
                message = lockId is null ? ProgramLocksStrings.LockProgramming_WrongDeviceK5KeyConnected : string.Format(ProgramLocksStrings.LockProgramming_SpecificLockWrongDeviceK5KeyConnected, lockId);
                break;
            case ConnectedDeviceType.Lock:
            default:
                break;
        }
        if (message is null) return;

        var feedbackActionItem = _actionItemFactory.CreateActionItem(message, ActionItemIconType.None);
        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], feedbackActionItem);
    }

    /// <summary>
    /// Shows a message box directly, outside the dispatcher, and leaves the feedback content
    /// untouched.
    /// </summary>
    private void OnConnectionProblem(object? sender, System.EventArgs e)
    {
        _messageService.ShowMessage(
                ProgramLocksStrings.ConnectionProblem,
                ProgramLocksStrings.ChangeDevice,
                CommonStrings.Ok);
    }

    /// <summary>
    /// Advances the batch counter of the last feedback item. For example, with a total of 3 and a
    /// current count of 1, the count becomes 2, the text reads "2/3" and the result is Success.
    /// Totals of 0 or 1 are ignored.
    /// </summary>
    private void OnUpdateProgress(object? sender, System.EventArgs e)
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            ObservableCollection<IWizardFeedbackItem>? feedbackItems = _donePage?.FeedbackContent?.Items;
            if (feedbackItems is null || feedbackItems.Count <= 0) return;

            IWizardFeedbackItem? feedbackItem = feedbackItems[feedbackItems.Count - 1];
            if (feedbackItem is null || feedbackItem.BatchCountTotal <= 1) return;

            // The increment happens before the range check, so once the count passes the total it
            // keeps rising while the text stays at its last value.
            int currentCount = ++feedbackItem.BatchCountCurrent;
            if (currentCount > feedbackItem.BatchCountTotal) return;

            feedbackItem.BatchCountText = $"{feedbackItem.BatchCountCurrent}/{feedbackItem.BatchCountTotal}";
            feedbackItem.BatchResult = BatchResult.Success;
        });
    }

    private void OnProgrammingKeyRequested(object? sender, ProgrammingKeyRequestedEventArgs e)
    {
        var actionItem = _actionItemFactory.CreateInfoItem(ProgramLocksStrings.ConnectYourProgrammingKey, ActionItemIconType.ConnectProgrammingKey);
        UpdateProgressAndActionItems([], actionItem);
    }

    private void OnProgrammingKeyConnected(object? sender, System.EventArgs e)
    {
        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()]);
    }

    private void OnInvalidProgrammingKeyConnected(object? sender, System.EventArgs e)
    {
        var actionItem = _actionItemFactory.CreateActionItem(ProgramLocksStrings.InvalidProgrammingKeyConnected, ActionItemIconType.ProgrammingKey);
        UpdateProgressAndActionItems([], actionItem);
    }

    /// <summary>
    /// The item is built outside the dispatcher call. Inside that call, if there is no progress
    /// list yet, the item is shown alone.
    /// </summary>
    private void OnPrepareStarted(object? sender, System.EventArgs e)
    {
        var activeProgrammingPackagesItem = _actionItemFactory.CreateInfoItem(ProgramLocksStrings.PreparingProgrammingPackages, ActionItemIconType.LoadingAnimation);

        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            ObservableCollection<ActionItem>? progressItems = _donePage?.FeedbackContent?.ProgressItems;
            if (progressItems is null)
            {
                UpdateProgressAndActionItems([activeProgrammingPackagesItem]);
                return;
            }
            // Matching on text and type keeps repeated prepare events from stacking duplicate
            // loading items.
            if (!progressItems.Any(x => x.Text == activeProgrammingPackagesItem.Text && x.Type == activeProgrammingPackagesItem.Type))
            {
                // The live collection is changed first, then a copy is passed on.
                // UpdateProgressAndActionItems copies it again into a new collection and clears
                // the action item.
                progressItems.Add(activeProgrammingPackagesItem);
                UpdateProgressAndActionItems([.. progressItems]);
            }
        });
    }

    private void OnPrepareCompleted(object? sender, System.EventArgs e)
    {
        ClearFeedback();
    }

    private void OnLockRequested(object? sender, LockRequest e)
    {
        // An empty LockDescription marks an empty lock and selects the shorter text without a
        // description. Both texts take the mapped placement code and name plus the status.
        string message = string.IsNullOrEmpty(e.LockDescription) ? string.Format(ProgramLocksStrings.EmptyLockRequested, LockNameMapper.MapPlacementCodeAndNameToString(e.Label, e.LockName), e.Status) : string.Format(ProgramLocksStrings.LockRequested, LockNameMapper.MapPlacementCodeAndNameToString(e.Label, e.LockName), e.Status, e.LockDescription);

        var actionItem = _actionItemFactory.CreateInfoItem(message, ActionItemIconType.ConnectLock);

        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    private void OnIncompatibleLockConnected(object? sender, LockRequest lockProgrammingItem)
    {
        // The core text about the incompatible lock is nested inside the remove-lock wrapper text.
        string message = string.Format(ProgramLocksStrings.RemoveLockRequested, string.Format(ProgramLocksStrings.ProgramLockIncompableCore, lockProgrammingItem.Status));

        var actionItem = _actionItemFactory.CreateActionItem(message, ActionItemIconType.None);

        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    private void OnWrongLockConnected(object? sender, LockRequest lockProgrammingItem)
    {
        // Without a description, any empty lock is asked for. With one, the text names the
        // expected lock by its placement code, name, status and description.
        string message = string.IsNullOrEmpty(lockProgrammingItem.LockDescription) ? string.Format(ProgramLocksStrings.RemoveLockRequested, ProgramLocksStrings.EmptyLockRequired) : string.Format(ProgramLocksStrings.RemoveLockRequested, string.Format(ProgramLocksStrings.LockRequired, LockNameMapper.MapPlacementCodeAndNameToString(lockProgrammingItem.Label, lockProgrammingItem.LockName), lockProgrammingItem.Status, lockProgrammingItem.LockDescription));

        var actionItem = _actionItemFactory.CreateActionItem(message, ActionItemIconType.None);

        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    private void OnInvalidLockConnected(object? sender, System.EventArgs e)
    {
        var message = string.Format(ProgramLocksStrings.RemoveLockRequested, ProgramLocksStrings.LockNotValidForCustomerSystem);
    
        var actionItem = _actionItemFactory.CreateActionItem(message, ActionItemIconType.None);

        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }
    
    /// <summary>
    /// The two checks run in order, so when both hold, the unsupported-type message replaces the
    /// outdated-version message.
    /// </summary>
    private void UnsupportedLockConnected(object? sender, UnsupportedLockConnectedEventArgs e)
    {
        string message = string.Empty;
        if (e.IsLockVersionOutdated())
        {
            message = string.Format(ProgramLocksStrings.RemoveLockRequested, string.Format(ProgramLocksStrings.LockVersionOutdated, e.GetMinimumSuggestedLockStateString(), e.GetLockVersion()));
        }
        if (e.IsLockTypeNotSupported())
        {
            message = string.Format(ProgramLocksStrings.RemoveLockRequested, ProgramLocksStrings.LockTypeNotSupported);
        }
        var actionItem = _actionItemFactory.CreateActionItem(message, ActionItemIconType.None);

        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    /// <summary>
    /// Both items go into the progress list, and the action item is cleared because none is passed.
    /// </summary>
    private void OnDeviceConnected(object? sender, LockRequest e)
    {
        string message = string.IsNullOrEmpty(e.LockDescription) ? ProgramLocksStrings.EmptyLockFoundProgramming : ProgramLocksStrings.LockFoundProgramming;

        var actionItem = _actionItemFactory.CreateInfoItem(message, ActionItemIconType.Lock);

        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem(), actionItem]);
    }

    private void OnRemoveLockRequested(object? sender, LockRequest e)
    {
        // Confirms that the lock was programmed and asks for its removal, naming it by placement
        // code, name, status and description.
        string message = string.Format(ProgramLocksStrings.RemoveLockRequested, string.Format(ProgramLocksStrings.LockProgrammed, LockNameMapper.MapPlacementCodeAndNameToString(e.Label, e.LockName), e.Status, e.LockDescription));

        var actionItem = _actionItemFactory.CreateInfoItem(message, ActionItemIconType.Lock);

        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem()], actionItem);
    }

    private void OnProgrammingFinished(object? sender, System.EventArgs e)
    {
        ClearFeedback();
    }

    /// <summary>
    /// Like OnDeviceConnected, this puts both items in the progress list and clears the action
    /// item, here with a loading animation.
    /// </summary>
    private void OnTransferringStarted(object? sender, System.EventArgs e)
    {
        var actionItem = _actionItemFactory.CreateInfoItem(ProgramLocksStrings.TransferInProgress, ActionItemIconType.LoadingAnimation);
        UpdateProgressAndActionItems([GetProgrammingKeyConnectedActionItem(), actionItem]);
    }

    private void OnTransferringFinished(object? sender, System.EventArgs e)
    {
        ClearFeedback();
    }

    /// <summary>
    /// Nulls both the action item and the progress list, then blanks the batch texts on the last
    /// feedback item. The batch counts themselves are kept, so later updates continue from them.
    /// </summary>
    private void ClearFeedback()
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            if (_donePage?.FeedbackContent is null) return;

            _donePage.FeedbackContent.ActionItem = null;
            _donePage.FeedbackContent.ProgressItems = null;

            // Items are reread after the writes above. An empty or missing list ends the work
            // here.
            ObservableCollection<IWizardFeedbackItem>? feedbackItems = _donePage.FeedbackContent?.Items;
            if (feedbackItems is null || feedbackItems.Count <= 0) return;

            feedbackItems[feedbackItems.Count - 1].BatchCountText = string.Empty;
            feedbackItems[feedbackItems.Count - 1].BatchSkippedText = string.Empty;
        });
    }

    /// <summary>
    /// Copies the array into a new collection, so callers may pass a live list. Leaving out
    /// singleActionItem removes any action item already shown.
    /// </summary>
    private void UpdateProgressAndActionItems(ActionItem[] progressItems, ActionItem? singleActionItem = null)
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            if (_donePage?.FeedbackContent is null) return;

            _donePage.FeedbackContent.ProgressItems = [.. progressItems];
            _donePage.FeedbackContent.ActionItem = singleActionItem;
        });
    }

    /// <summary>
    /// Order matters here. Feedback is cleared first, then the skip is counted on the last feedback
    /// item, and only then is the notifier asked to skip. For example, a skipped count of 1 becomes
    /// 2 and the text becomes "2" followed by the lowercased Skipped string.
    /// </summary>
    private void HandleSkip()
    {
        ClearFeedback();
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
        {
            if (_donePage is null) return;

            IFeedbackViewModel? feedbackContent = (_donePage)?.FeedbackContent;
            ObservableCollection<IWizardFeedbackItem>? feedbackItems = feedbackContent?.Items;
            if (feedbackContent is not null && feedbackItems is not null && feedbackItems.Count > 0)
            {
                IWizardFeedbackItem feedbackItem = feedbackItems[feedbackItems.Count - 1];
                feedbackItem.BatchSkippedCount++;
                feedbackItem.BatchSkippedText = $"{feedbackItem.BatchSkippedCount} {JaldaTra.Shared.SharedStrings.Skipped.ToLower()}";
            }
        });
        // Invoked on the calling thread after the dispatcher work has been requested, not inside
        // that work.
        _currentSkipAction?.Invoke();
    }
}
