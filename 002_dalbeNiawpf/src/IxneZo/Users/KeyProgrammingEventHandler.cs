/*
 * Turns key programming events raised by the application event notifier into feedback on a done
 * page view model. RegisterEvents stores the page, sets up the skip action and subscribes every
 * handler, and Dispose removes the same subscriptions. Each handler picks a message and an icon
 * for its event and builds items through the action item factory. It passes them to
 * UpdateProgressAndActionItems, which replaces the page's progress list and single action item
 * through the dispatcher helper. Skippable items carry HandleSkip as their callback, which clears
 * the feedback, counts the skip on the newest feedback row and then asks the notifier to skip its
 * retry loop.
 */
using System.Collections.ObjectModel;
using System.Windows.Threading;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;
using dalbeNia.wpf.IxneZo.Devices.Program;
using dalbeNia.wpf.IxneZo.ProgrammingKeys;
using ProgrammingException=JaldaTra.Domain.Common.Exceptions.ProgrammingException;

namespace dalbeNia.wpf.IxneZo.Users
{
    /// <summary>
    /// Receives its three collaborators through the primary constructor. Nothing is shown on a page
    /// until RegisterEvents has supplied one, because every update returns early while _donePage is
    /// null.
    /// </summary>
    public sealed class KeyProgrammingEventHandler(
        IDispatcherHelper dispatcherHelper,
        IApplicationEventNotifier eventNotifier,
        IActionItemFactory actionItemFactory) : IKeyProgrammingEventHandler, IDisposable
    {
        #region RegisterEvents

        /// <summary>
        /// Detaches each handler that RegisterEvents attaches, using the same method groups so the
        /// removals match. EventNotifierOnWrongKeyConnected is removed from both events it serves.
        /// The page reference and the skip action stay set.
        /// </summary>
        public void Dispose()
        {
            eventNotifier.ConnectionProblem-=OnConnectionProblem;
            eventNotifier.UpdateProgress-=OnUpdateProgress;
            eventNotifier.ProgrammingStarted-=OnProgrammingStarted;
            eventNotifier.ProgrammingFinished-=OnProgrammingFinished;
            eventNotifier.ProgrammingFailed-=OnProgrammingFailed;
            eventNotifier.ProgrammingKeyConnected-=OnProgrammingKeyConnected;
            eventNotifier.ProgrammingKeyRequested-=OnProgrammingKeyRequested;
            eventNotifier.InvalidProgrammingKeyConnected-=OnInvalidProgrammingKeyConnected;
            eventNotifier.EmptyKeyRequested-=OnEmptyKeyRequested;
            eventNotifier.NotEmptyKeyConnected-=EventNotifierOnNotEmptyKeyConnected;
            eventNotifier.KeyWithLabelRequested-=EventNotifierOnKeyWithLabelRequested;
            eventNotifier.InvalidKeyConnectedInReprogramming-=EventNotifierOnInvalidKeyConnectedInReprogramming;
            eventNotifier.WrongKeyConnected-=EventNotifierOnWrongKeyConnected;
            eventNotifier.WrongKeyFobConnectedInProgramming-=EventNotifierOnWrongKeyConnected;
            eventNotifier.RemoveKeyRequested-=EventNotifierOnRemoveKeyRequested;
            eventNotifier.ProgrammingRetryLoopEnter-=OnProgrammingRetryLoopEnter;
            eventNotifier.OldKeyFobConnected-=EventNotifierOnOldKeyFobConnected;
            eventNotifier.OldK5KeyConnected-=EventNotifierOnOldK5KeyConnected;
            eventNotifier.WrongDeviceTypeConnected-=EventNotifierOnWrongDeviceTypeConnected;
        }

        /// <summary>
        /// Call this before programming begins. The page must be stored before any event arrives,
        /// or the handlers find _donePage null and change nothing. The skip action is fixed here to
        /// ask the notifier to leave its retry loop, and HandleSkip invokes it after updating the
        /// page.
        /// </summary>
        public void RegisterEvents(IxneZoDonePageViewModel donePage)
        {
            _donePage = donePage;
            _currentSkipAction = () =>
            {
                eventNotifier.SkipRetryLoop();
            };
            eventNotifier.ConnectionProblem+=OnConnectionProblem;
            eventNotifier.UpdateProgress+=OnUpdateProgress;
            eventNotifier.ProgrammingStarted+=OnProgrammingStarted;
            eventNotifier.ProgrammingFinished+=OnProgrammingFinished;
            eventNotifier.ProgrammingFailed+=OnProgrammingFailed;
            eventNotifier.ProgrammingKeyConnected+=OnProgrammingKeyConnected;
            eventNotifier.ProgrammingKeyRequested+=OnProgrammingKeyRequested;
            eventNotifier.InvalidProgrammingKeyConnected+=OnInvalidProgrammingKeyConnected;
            eventNotifier.EmptyKeyRequested+=OnEmptyKeyRequested;
            eventNotifier.NotEmptyKeyConnected+=EventNotifierOnNotEmptyKeyConnected;
            eventNotifier.KeyWithLabelRequested+=EventNotifierOnKeyWithLabelRequested;
            eventNotifier.InvalidKeyConnectedInReprogramming+=EventNotifierOnInvalidKeyConnectedInReprogramming;
            eventNotifier.WrongKeyConnected+=EventNotifierOnWrongKeyConnected;
            // The wrong-fob event shares the wrong-key handler, because both deliver a label and
            // key type tuple.
            eventNotifier.WrongKeyFobConnectedInProgramming+=EventNotifierOnWrongKeyConnected;
            eventNotifier.RemoveKeyRequested+=EventNotifierOnRemoveKeyRequested;
            eventNotifier.ProgrammingRetryLoopEnter+=OnProgrammingRetryLoopEnter;
            eventNotifier.OldKeyFobConnected+=EventNotifierOnOldKeyFobConnected;
            eventNotifier.OldK5KeyConnected+=EventNotifierOnOldK5KeyConnected;
            eventNotifier.WrongDeviceTypeConnected+=EventNotifierOnWrongDeviceTypeConnected;
        }

        #endregion
        /// <summary>
        /// Shows what to reconnect while the notifier retries after a disconnect. The switch maps
        /// each reason to four things: a message, whether the item gets the skip callback, its
        /// icon, and whether the progress list shows the programming key as connected.
        /// </summary>
        private void OnProgrammingRetryLoopEnter(object? sender, ProgrammingRetryLoopEventArgs e)
        {
            e.Deconstruct(out var retryReasonEnum, out var keyLabel);

            (string? feedbackMessage, bool spinner, ActionItemIconType actionItemType, bool showSkip) tuple = retryReasonEnum switch
            {
                ProgrammingRetryReason.ProgrammingKeyDisconnected =>
                    (ProgrammingKeysStrings.EnsureProgrammingKeyProperlyConnected, false, ActionItemIconType.ConnectProgrammingKey,
                        false),
                ProgrammingRetryReason.LockDisconnected => (null, false, ActionItemIconType.ConnectProgrammingKey, true),
                ProgrammingRetryReason.EmptyLockDisconnected => (null, false, ActionItemIconType.ConnectProgrammingKey, true),
                ProgrammingRetryReason.EmptyK5KeyDisconnected => (SharedStrings.EnsureEmptyK5KeyInPlace, true,
                    ActionItemIconType.K5Key, true),
                ProgrammingRetryReason.K5KeyDisconnected => (string.Format(SharedStrings.EnsureK5KeyInPlace, keyLabel),
                    true, ActionItemIconType.K5Key, true),
                ProgrammingRetryReason.EmptyKeyFobDisconnected => (SharedStrings.EnsureEmptyKeyFobInPlace, true,
                        ActionItemIconType.Fob, true),
                ProgrammingRetryReason.KeyFobDisconnected => (
                        string.Format(SharedStrings.EnsureKeyFobInPlace, keyLabel), true, ActionItemIconType.Fob,
                        true),
                _ => (null, false, ActionItemIconType.ConnectProgrammingKey, true)
            };
            var feedbackMessage = tuple.feedbackMessage;
            var spinner = tuple.spinner;
            var actionItemType = tuple.actionItemType;
            var showSkip = tuple.showSkip;
            // Lock disconnects and unknown reasons have no message, so the method returns and the
            // page keeps what it showed before. For example, LockDisconnected yields (null, false,
            // ConnectProgrammingKey, true), and nothing is updated.
            if (feedbackMessage == null)
            {
                return;
            }

            ActionItem? singleActionItem;
            // Key and fob disconnects set the spinner flag, which gives the item HandleSkip as its
            // callback so the user can skip that key. The programming key case gets a plain item
            // with no callback.
            if (spinner)
            {
                singleActionItem =
                    actionItemFactory.CreateActionItemWithCallback(feedbackMessage, actionItemType, HandleSkip);
            }
            else
            {
                singleActionItem = actionItemFactory.CreateActionItem(feedbackMessage, actionItemType);
            }

            // Only ProgrammingKeyDisconnected empties the progress list, since the programming key
            // itself is then missing. Every other reason that has a message lists the key as
            // connected. For example, KeyFobDisconnected with label A gives a Fob item with A
            // formatted in and the skip callback, plus a one-entry progress list.
            var actionItemArray = showSkip
                ? new[] { GetProgrammingKeyConnectedActionItem() }
                : Array.Empty<ActionItem>();
            UpdateProgressAndActionItems(actionItemArray, singleActionItem);
        }

        /// <summary>
        /// Reports that a device of the wrong kind was connected when a key fob or K5 key was
        /// expected. The nested switch picks a text by expected key type and connected device. It
        /// uses the label-specific format when ExpectedLabel is not null.
        /// </summary>
        private void EventNotifierOnWrongDeviceTypeConnected(object? sender, DeviceExpectation e)
        {
            string? rowMessage;
            ActionItemIconType type;
            ActionItem? item;
            var expectedKeyType = e.ExpectedKeyType;
            var connectedDevice = e.ConnectedDevice;
            var hasLabel = e.ExpectedLabel!=null;
            switch (expectedKeyType)
            {
                case KeyType.KeyFob:
                    switch (connectedDevice)
                    {
                        case ConnectedDeviceType.K5Key:
                            rowMessage = hasLabel
                                ? string.Format(CommonStrings.KeyFobProgramming_SpecificKeyWrongDeviceK5KeyConnected, e.ExpectedLabel)
                                : CommonStrings.KeyFobProgramming_WrongDeviceK5KeyConnected;
                            break;
                        case ConnectedDeviceType.Lock:
                            rowMessage = hasLabel
                                ? string.Format(CommonStrings.KeyFobProgramming_SpecificKeyWrongDeviceLockConnected, e.ExpectedLabel)
                                : CommonStrings.KeyFobProgramming_WrongDeviceLockConnected;
                            break;
                        case ConnectedDeviceType.ProgrammingKey:
                            rowMessage = hasLabel
                                ? string.Format(CommonStrings.KeyFobProgramming_SpecificKeyWrongDeviceProgrammingKeyConnected, e.ExpectedLabel)
                                : CommonStrings.KeyFobProgramming_WrongDeviceProgrammingKeyConnected;
                            break;
                        // If the connected device matches the expected type, or is any other
                        // device, there is no message, and the method returns without updating.
                        default:
                            rowMessage = null;
                            break;
                    }
                    break;
                case KeyType.K5Key:
                    switch (connectedDevice)
                    {
                        case ConnectedDeviceType.KeyFob:
                            rowMessage = hasLabel
                                ? string.Format(CommonStrings.K5KeyProgramming_SpecificKeyWrongDeviceKeyFobConnected, e.ExpectedLabel)
                                : CommonStrings.K5KeyProgramming_WrongDeviceKeyFobConnected;
                            break;
                        case ConnectedDeviceType.Lock:
                            rowMessage = hasLabel
                                ? string.Format(CommonStrings.K5KeyProgramming_SpecificKeyWrongDeviceLockConnected, e.ExpectedLabel)
                                : CommonStrings.K5KeyProgramming_WrongDeviceLockConnected;
                            break;
                        case ConnectedDeviceType.ProgrammingKey:
                            rowMessage = hasLabel
                                ? string.Format(CommonStrings.K5KeyProgramming_SpecificKeyWrongDeviceProgrammingKeyConnected, e.ExpectedLabel)
                                : CommonStrings.K5KeyProgramming_WrongDeviceProgrammingKeyConnected;
                            break;
                        default:
                            rowMessage = null;
                            break;
                    }
                    break;
                // Expected types other than KeyFob and K5Key also end with no message.
                default:
                    rowMessage = null;
                    break;
            }
            if (rowMessage == null)
            {
                return;
            }

            // Only KeyFob or K5Key reach this line, so the two-way choice covers every case that
            // has a message.
            type = e.ExpectedKeyType == KeyType.KeyFob ? ActionItemIconType.Fob : ActionItemIconType.K5Key;
            item = actionItemFactory.CreateActionItem(rowMessage, type);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            UpdateProgressAndActionItems(actionItemArray, item);
        }

        /// <summary>
        /// Reports a K5 key whose software is too old, formatting the batch number, version and
        /// device type into the text. The item carries HandleSkip so the user can skip this key.
        /// </summary>
        private void EventNotifierOnOldK5KeyConnected(object sender, (int batchNo, int version, int deviceType) e)
        {
            var actionItemText =
                string.Format(CommonStrings.K5KeyProgramming_OldKeySwDetected, e.batchNo, e.version, e.deviceType);
            var item = actionItemFactory.CreateActionItemWithCallback(actionItemText, ActionItemIconType.K5Key,
                HandleSkip);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            UpdateProgressAndActionItems(actionItemArray, item);
        }

        /// <summary>
        /// Builds a new info item on each call stating that the programming key is connected. Most
        /// handlers put it alone in the progress list.
        /// </summary>
        private ActionItem GetProgrammingKeyConnectedActionItem()
        {
            var actionItem = actionItemFactory.CreateInfoItem(ProgrammingKeysStrings.ProgrammingKeyConnected,
                ActionItemIconType.ProgrammingKey);
            return actionItem;
        }

        /// <summary>
        /// Advances the batch counter on the newest feedback row. Rows with a total of one or less
        /// are not counted. For example, a total of 3 and a current value of 1 gives current 2,
        /// text 2/3 and result Success.
        /// </summary>
        private void OnUpdateProgress(object? sender, EventArgs? e)
        {
            dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
            {
                if (_donePage == null)
                {
                    return;
                }

                if (_donePage.FeedbackContent?.Items == null)
                {
                    return;
                }

                var currentFeedback = _donePage.FeedbackContent!.Items;
                if (currentFeedback.Count <= 0) return;
                var index = currentFeedback.Count - 1;
                var chbvm = currentFeedback[index];
                if (chbvm == null) return;
                if (chbvm.BatchCountTotal <= 1) return;
                var totalItemIndex = chbvm.BatchCountCurrent + 1;
                chbvm.BatchCountCurrent = totalItemIndex;
                // The counter is stored before this check. Once it passes the total it keeps
                // growing, but the text and result keep their last values. With total 3 and
                // current 3, current becomes 4 and nothing else changes.
                if (totalItemIndex > chbvm.BatchCountTotal) return;
                chbvm.BatchCountText = $"{chbvm.BatchCountCurrent}/{chbvm.BatchCountTotal}";
                chbvm.BatchResult = BatchResult.Success;
            });
        }

        /// <summary>
        /// The key fob variant formats only the batch number and version, and builds a plain item
        /// with no skip callback.
        /// </summary>
        private void EventNotifierOnOldKeyFobConnected(object sender, (int batchNo, int version) e)
        {
            var actionItemText = string.Format(CommonStrings.KeyFobProgramming_OldKeySwDetected, e.batchNo, e.version);
            var item = actionItemFactory.CreateActionItem(actionItemText, ActionItemIconType.Fob);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            
            UpdateProgressAndActionItems(actionItemArray, item);
        }

        /// <summary>
        /// Asks the user to remove a key that has been programmed. Any key type other than KeyFob
        /// uses the K5 key text and icon. The request is shown as an info item rather than an
        /// action item.
        /// </summary>
        private void EventNotifierOnRemoveKeyRequested(object sender, KeyProgrammingItem keyProgrammingItem)
        {
            string rowMessageRule;
            if (keyProgrammingItem.KeyType == KeyType.KeyFob)
            {
                rowMessageRule = string.Format(CommonStrings.KeyFobProgramming_RemoveProgrammedKeyFob,
                    keyProgrammingItem.DisplayName);
            }
            else
            {
                rowMessageRule = string.Format(CommonStrings.K5KeyProgramming_RemoveProgrammedK5Key,
                    keyProgrammingItem.DisplayName);
            }

            var rowMessage = rowMessageRule;
            var type = keyProgrammingItem.KeyType == KeyType.KeyFob
                ? ActionItemIconType.Fob
                : ActionItemIconType.K5Key;

            var actionItem = actionItemFactory.CreateInfoItem(rowMessage, type);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            UpdateProgressAndActionItems(actionItemArray, actionItem);
        }

        /// <summary>
        /// Serves both WrongKeyConnected and WrongKeyFobConnectedInProgramming. The event's label
        /// is formatted into the text for the given key type, and non-fob types use the K5 key text
        /// and icon.
        /// </summary>
        private void EventNotifierOnWrongKeyConnected(object sender, (string label, KeyType keyType) e)
        {
            string rowMessage;
            var isKeyFob = e.keyType == KeyType.KeyFob;
            rowMessage = isKeyFob
                ? string.Format(CommonStrings.KeyFobProgramming_WrongKeyFobConnected, e.label)
                : string.Format(CommonStrings.K5KeyProgramming_WrongK5KeyConnected, e.label);
            var type = isKeyFob ? ActionItemIconType.Fob : ActionItemIconType.K5Key;
            var actionItem = actionItemFactory.CreateActionItem(rowMessage, type);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            UpdateProgressAndActionItems(actionItemArray, actionItem);
        }

        /// <summary>
        /// Shown when the connected key is not valid for reprogramming. The text and icon are
        /// chosen by key type as in the wrong-key handler, with the label formatted in.
        /// </summary>
        private void EventNotifierOnInvalidKeyConnectedInReprogramming(object sender,
            (string label, KeyType keyType) e)
        {
            string rowMessage;
            var type = e.keyType == KeyType.KeyFob ? ActionItemIconType.Fob : ActionItemIconType.K5Key;
            var item = e.keyType == KeyType.KeyFob
                ? string.Format(CommonStrings.KeyFobProgramming_InvalidKeyFobConnectedInReprogramming, e.label)
                : string.Format(CommonStrings.K5KeyProgramming_InvalidK5KeyConnectedInReprogramming, e.label);
            rowMessage = item;
            var actionItem = actionItemFactory.CreateActionItem(rowMessage, type);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            UpdateProgressAndActionItems(actionItemArray, actionItem);
        }

        /// <summary>
        /// Requests a specific key by label. It uses connect icons instead of the plain key icons,
        /// and an info item rather than an action item.
        /// </summary>
        private void EventNotifierOnKeyWithLabelRequested(object sender, (string label, KeyType keyType) e)
        {
            string rowMessage;
            var type = e.keyType == KeyType.KeyFob ? ActionItemIconType.ConnectFobKey : ActionItemIconType.ConnectK5Key;
            rowMessage = e.keyType == KeyType.KeyFob
                ? string.Format(CommonStrings.KeyFobProgramming_ConnectKeyFobWithLabel, e.label)
                : string.Format(CommonStrings.K5KeyProgramming_ConnectK5KeyWithLabel, e.label);
            var actionItem = actionItemFactory.CreateInfoItem(rowMessage, type);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            UpdateProgressAndActionItems(actionItemArray, actionItem);
        }

        /// <summary>
        /// Reports that a key which already holds data was connected. It shows an action item with
        /// the plain fob or K5 key icon and the label formatted into the text.
        /// </summary>
        private void EventNotifierOnNotEmptyKeyConnected(object sender, (string label, KeyType keyType) e)
        {
            string rowMessage;
            var type = e.keyType == KeyType.KeyFob ? ActionItemIconType.Fob : ActionItemIconType.K5Key;
            rowMessage = e.keyType == KeyType.KeyFob
                ? string.Format(CommonStrings.KeyFobProgramming_NonEmptyKeyFobConnected, e.label)
                : string.Format(CommonStrings.K5KeyProgramming_NonEmptyK5KeyConnected, e.label);
            var actionItem = actionItemFactory.CreateActionItem(rowMessage, type);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            UpdateProgressAndActionItems(actionItemArray, actionItem);
        }

        /// <summary>
        /// Prompts for an empty key. No label is involved, so the texts are used unformatted, with
        /// a connect icon chosen by key type.
        /// </summary>
        private void OnEmptyKeyRequested(object sender, KeyType type)
        {
            string rowMessage;
            var item = type == KeyType.KeyFob ? ActionItemIconType.ConnectFobKey : ActionItemIconType.ConnectK5Key;
            rowMessage = type == KeyType.KeyFob
                ? CommonStrings.KeyFobProgramming_EmptyKeyFobRequested
                : CommonStrings.KeyFobProgramming_EmptyK5KeyRequested;
            var actionItem = actionItemFactory.CreateInfoItem(rowMessage, item);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem() };
            UpdateProgressAndActionItems(actionItemArray, actionItem);
        }

        /// <summary>
        /// Passing null as the action item removes any prompt or problem still shown, leaving only
        /// the connected programming key in the progress list.
        /// </summary>
        private void OnProgrammingKeyConnected(object? sender, EventArgs? e)
        {
            UpdateProgressAndActionItems(new[] { GetProgrammingKeyConnectedActionItem() }, null);
        }

        #region OnProgrammingFailed

        private void OnProgrammingFailed(object? sender, ProgrammingException? e)
        {
        }

        #endregion

        #region OnProgrammingFinished

        /// <summary>
        /// Once programming completes, removes the action and progress items and blanks the newest
        /// row's batch texts.
        /// </summary>
        private void OnProgrammingFinished(object? sender, EventArgs? e)
        {
            ClearFeedback();
        }

        #endregion

        /// <summary>
        /// Lists the programming key and the key now being programmed as progress items, and clears
        /// the action item.
        /// </summary>
        private void OnProgrammingStarted(object? sender, KeyProgrammingItem? keyProgrammingItem)
        {
            string description;
            var hasLabel = !string.IsNullOrEmpty(keyProgrammingItem!.Label);
            // The text depends only on whether Label is null or empty. A label gives the started
            // text for the key type formatted with DisplayName. No label gives the empty-key text
            // for the type.
            description = (keyProgrammingItem.KeyType == KeyType.KeyFob ? hasLabel : hasLabel)
                ? string.Format(
                    keyProgrammingItem.KeyType == KeyType.KeyFob
                        ? UsersStrings.KeyFobProgrammingStarted
                        : UsersStrings.K5KeyProgrammingStarted,  keyProgrammingItem.DisplayName)
                : (keyProgrammingItem.KeyType == KeyType.KeyFob
                    ? UsersStrings.EmptyKeyFobProgrammingStarted
                    : UsersStrings.EmptyK5KeyProgrammingStarted);
            // Any type other than KeyFob shows the K5 key icon.
            var type = keyProgrammingItem.KeyType switch
            {
                KeyType.KeyFob => ActionItemIconType.Fob,
                _ => ActionItemIconType.K5Key
            };
            var actionItem = actionItemFactory.CreateInfoItem(description, type);
            var actionItemArray = new[] { GetProgrammingKeyConnectedActionItem(), actionItem };
            UpdateProgressAndActionItems(actionItemArray, null);
        }

        /// <summary>
        /// The progress list is emptied for a connection problem, and the message item carries no
        /// icon.
        /// </summary>
        private void OnConnectionProblem(object? sender, EventArgs? e)
        {
            var actionItem = actionItemFactory.CreateActionItem(UsersStrings.ConnectionProblem, ActionItemIconType.None);
            UpdateProgressAndActionItems(Array.Empty<ActionItem>(), actionItem);
        }

        /// <summary>
        /// Asks for the programming key with the progress list emptied, so nothing is listed as
        /// connected yet.
        /// </summary>
        private void OnProgrammingKeyRequested(object? sender, ProgrammingKeyRequestedEventArgs e)
        {
            var actionItem = actionItemFactory.CreateInfoItem(ProgramLocksStrings.ConnectYourProgrammingKey,
                ActionItemIconType.ConnectProgrammingKey);
            UpdateProgressAndActionItems(Array.Empty<ActionItem>(), actionItem);
        }

        /// <summary>
        /// An invalid programming key is not listed as connected, so the progress list stays empty
        /// and the message is an action item.
        /// </summary>
        private void OnInvalidProgrammingKeyConnected(object? sender, EventArgs? e)
        {
            var actionItem = actionItemFactory.CreateActionItem(ProgramLocksStrings.InvalidProgrammingKeyConnected,
                ActionItemIconType.ProgrammingKey);
            UpdateProgressAndActionItems(Array.Empty<ActionItem>(), actionItem);
        }

        /// <summary>
        /// Runs when the user skips a key from a skippable item. The feedback is cleared first.
        /// Then the newest row's skip count rises by one and its text is rebuilt; a count of 2, for
        /// example, gives 2 followed by the lowercased skipped text. Finally the stored action
        /// tells the notifier to skip its retry loop. If RegisterEvents never ran, the action is
        /// null and the call does nothing.
        /// </summary>
        private void HandleSkip()
        {
            ClearFeedback();
            dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
            {
                var currentFeedback = _donePage?.FeedbackContent?.Items;
                if (currentFeedback == null || currentFeedback.Count <= 0)
                {
                    return;
                }

                var lastItem = currentFeedback[^1];
                lastItem.BatchSkippedCount++;
                lastItem.BatchSkippedText =
                    $"{lastItem.BatchSkippedCount} {JaldaTra.Shared.SharedStrings.Skipped.ToLower()}";
            });
            _currentSkipAction?.Invoke();
        }

        /// <summary>
        /// Removes the single action item and the progress list, and blanks the newest row's batch
        /// count and skip texts. Earlier rows and all the counters are left as they are. Does
        /// nothing without a page or feedback content.
        /// </summary>
        private void ClearFeedback()
        {
            dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
            {
                if (_donePage?.FeedbackContent == null)
                {
                    return;
                }

                _donePage.FeedbackContent.ActionItem = null;
                _donePage.FeedbackContent.ProgressItems = null;
                var currentFeedback = _donePage.FeedbackContent.Items;
                if (currentFeedback == null || currentFeedback.Count <= 0)
                {
                    return;
                }

                currentFeedback[^1].BatchCountText = string.Empty;
                currentFeedback[^1].BatchSkippedText = string.Empty;
            });
        }

        /// <summary>
        /// Every feedback change passes through here, with the work handed to dispatcherHelper
        /// along with the application's dispatcher. The progress list is replaced with a new
        /// collection built from the array rather than added to, so each call shows exactly the
        /// items given. The action item is overwritten, and null clears it.
        /// </summary>
        private void UpdateProgressAndActionItems(ActionItem[] progressItems, ActionItem? singleActionItem)
        {
            dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () =>
            {
                if (_donePage?.FeedbackContent == null)
                {
                    return;
                }

                _donePage.FeedbackContent.ProgressItems = new ObservableCollection<ActionItem>(progressItems);
                _donePage.FeedbackContent.ActionItem = singleActionItem;
            });
        }

        /// <summary>
        /// The primary constructor parameters are kept in readonly fields of the same names, which
        /// the handlers and the lambdas use.
        /// </summary>
        private readonly IDispatcherHelper dispatcherHelper = dispatcherHelper;
        private readonly IApplicationEventNotifier eventNotifier = eventNotifier;
        private readonly IActionItemFactory actionItemFactory = actionItemFactory;
        /// <summary>
        /// Set by RegisterEvents and read inside every dispatched update. While it is null, updates
        /// change nothing.
        /// </summary>
        private IxneZoDonePageViewModel? _donePage;
        /// <summary>
        /// Set by RegisterEvents and invoked at the end of HandleSkip.
        /// </summary>
        private Action? _currentSkipAction;
    }
}
