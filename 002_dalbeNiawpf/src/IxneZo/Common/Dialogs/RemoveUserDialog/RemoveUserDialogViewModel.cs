/*
 * Drives a confirmation dialog that removes one user and shows the state of that removal.
 * InitializeAsync reads the user's email and key fobs, decides whether removal is allowed, and
 * then sets RemoveUserStatus. Each change of RemoveUserStatus runs OnRemoveUserStatusChanged,
 * which hides every icon and panel and then rebuilds the messages for the new status through
 * GetStatusMessage. The RemoveUser command moves the status to RemovalInProgress and then to
 * RemovalSucceeded or RemovalFailed, depending on the AccountState that the delete call returns.
 * UserId must be set before InitializeAsync runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Linq;
using System.Threading.Tasks;
using dalbeNia.wpf.IxneZo.Users;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Keys;
using JaldaTra.Application.Users;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RemoveUserDialog
{
    public partial class RemoveUserDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Only stores the services; nothing is queried until InitializeAsync.
        /// </summary>
        public RemoveUserDialogViewModel(
            IUserRepository userQueries,
            IAccountLookup userHelper,
            IKeyQueryService keyQueries
        )
        {
            _userQueries = userQueries;
            _userHelper = userHelper;
            _keyQueries = keyQueries;
        }

        /// <summary>
        /// The message builders read UserName, CanRemoveUserResult and ActiveBlockedKeyFobsCount,
        /// so all three are filled before RemoveUserStatus is set.
        /// </summary>
        public async Task InitializeAsync()
        {
            // A null or empty result makes every message use its "Without_Name" text instead of
            // the formatted one.
            UserName = await _userQueries.GetUserEmail(UserId);
            await GetUserKeyFobsBlockingStates();

            // Blocked keys will become unassigned
            CanRemoveUserResult = HasUserActiveUnblockedKeyFob
                ? CanRemoveUserResultEnum.No
                : CanRemoveUserResultEnum.Yes;

            // Assigning the status runs the change handler, which builds the confirmation or
            // refusal text from the values above.
            RemoveUserStatus = RemoveUserStatus.NotStarted;
        }

        /// <summary>
        /// The toolkit turns this into a bindable RemoveUserCommand.
        /// </summary>
        [RelayCommand]
        private async Task RemoveUser()
        {
            // Set before the await so the spinner is shown, and the remove button hidden, while
            // the delete call runs.
            RemoveUserStatus = RemoveUserStatus.RemovalInProgress;

            RemoveUserResult = await _userHelper.DeleteUserAndGetAccountState(
                UserId
            );

            // Archived (the user was already removed) does not match here. It goes down the failure path and is
            // reported as an error with its own detail text.
            if (RemoveUserResult == AccountState.Pending)
            {
                // Set before the status so that callers watching the status change already see the
                // flag as true.
                WasUserRemoved = true;
                RemoveUserStatus = RemoveUserStatus.RemovalSucceeded;
                return;
            }

            // Failure text comes from RemoveUserResult. Because that switch throws on unlisted
            // states, an unexpected state returned here surfaces as an ArgumentOutOfRangeException
            // from this assignment.
            RemoveUserStatus = RemoveUserStatus.RemovalFailed;
        }

        private async Task GetUserKeyFobsBlockingStates()
        {
            // Materialised once so that Any and Count below work on the same fetched list.
            var keyFobs = (
                await _keyQueries.GetKeysByType(UserId, KeyType.KeyFob)
            ).ToList();

            // Inactive fobs are ignored. One active fob that is unblocked, or whose unblocking is
            // requested, is enough to refuse removal.
            HasUserActiveUnblockedKeyFob = keyFobs.Any(
                keyFob =>
                    keyFob.IsActive
                    && keyFob.BlockingState
                        is BlockingState.Unblocked
                            or BlockingState.UnblockingRequested
            );

            // Example: active fobs in the states Blocked, Blocked and BlockingRequested give 3. An
            // inactive Blocked fob adds nothing.
            ActiveBlockedKeyFobsCount = keyFobs.Count(
                keyFob =>
                    keyFob.IsActive
                    && keyFob.BlockingState
                        is BlockingState.Blocked
                            or BlockingState.BlockingRequested
            );
        }

        /// <summary>
        /// The change handler has already cleared all flags, so each branch only turns on what its
        /// status needs.
        /// </summary>
        private void GetStatusMessage()
        {
            switch (RemoveUserStatus)
            {
                case RemoveUserStatus.NotStarted:
                    GetStatusMessageForCanRemoveUserResult();
                    GetNoteMessageForCanRemoveUserResult();
                    break;
                case RemoveUserStatus.RemovalInProgress:
                    IsSpinnerVisible = true;
                    // A null or empty UserName picks the generic text. Otherwise the name is
                    // formatted into the resource string.
                    StatusMessage = new ActionItem
                    {
                        Text = string.IsNullOrEmpty(
                            UserName ?? string.Empty
                        )
                            ? UsersStrings.RemovingUser_Without_Name
                            : string.Format(
                                UsersStrings.RemovingUser_With_Name,
                                UserName
                            ),
                        Type = ActionItemIconType.None,
                    };
                    break;
                case RemoveUserStatus.RemovalFailed:
                    GetStatusMessageForRemoveUserResult();
                    break;
                case RemoveUserStatus.RemovalSucceeded:
                    IsSuccessIconVisible = true;
                    StatusMessage = new ActionItem
                    {
                        Text = string.IsNullOrEmpty(
                            UserName ?? string.Empty
                        )
                            ? UsersStrings.UserRemoved_Without_Name
                            : string.Format(
                                UsersStrings.UserRemoved_With_Name,
                                UserName
                            ),
                        Type = ActionItemIconType.None,
                    };
                    GetNoteMessageForRemovalSucceeded();
                    break;
            }
        }

        /// <summary>
        /// Only reached from RemovalFailed, which RemoveUser sets for every result other than
        /// Pending.
        /// </summary>
        private void GetStatusMessageForRemoveUserResult()
        {
            IsErrorIconVisible = true;

            var unableToRemoveErrorMessage = string.IsNullOrEmpty(
                UserName ?? string.Empty
            )
                ? UsersStrings.UnableToRemove_ErrorBelow_Without_Name
                : string.Format(
                    UsersStrings.UnableToRemove_ErrorBelow_With_Name,
                    UserName
                );

            var actionItem = new ActionItem { Text = unableToRemoveErrorMessage, Type = ActionItemIconType.None };
            StatusMessage = actionItem;

            // On failure the continuation line is always shown, under the general "unable to
            // remove" message.
            IsStatusMessageContVisible = true;

            // Each listed AccountState maps to a detail message. Pending never arrives here, and
            // any other state throws.
            switch (RemoveUserResult)
            {
                case AccountState.Archived:
                    StatusMessageCont =
                        UsersStrings.UserHasAlreadyBeenRemoved;
                    break;
                case AccountState.Suspended:
                    StatusMessageCont =
                        UsersStrings.UserHasOneOrMoreProgrammingKeys;
                    break;
                case AccountState.Active:
                    StatusMessageCont =
                        UsersStrings.UserHasOneOrMoreActiveRoles;
                    break;
                case AccountState.Locked:
                    StatusMessageCont =
                        UsersStrings.YouDoNotHaveRightsToPerformThisAction;
                    break;
                case AccountState.Expired:
                    StatusMessageCont =
                        UsersStrings.UserHasPhoneKey;
                    break;
                case AccountState.Deleted:
                    StatusMessageCont =
                        UsersStrings.YouCannotRemoveYourself;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Yes shows a question with a remove button and a Cancel close button. No shows an error
        /// with only a Close button.
        /// </summary>
        private void GetStatusMessageForCanRemoveUserResult()
        {
            switch (CanRemoveUserResult)
            {
                case CanRemoveUserResultEnum.Yes:
                    IsQuestionIconVisible = true;
                    IsRemoveUseButtonVisible = true;
                    CloseButtonText = CommonStrings.Cancel;

                    var question = string.IsNullOrEmpty(UserName ?? string.Empty)
                        ? UsersStrings.RemoveUser_AskConfirmation_Without_Name
                        : string.Format(UsersStrings.RemoveUser_AskConfirmation_With_Name, UserName);

                    var actionItem = new ActionItem { Text = question, Type = ActionItemIconType.None };
                    StatusMessage = actionItem;

                    break;
                case CanRemoveUserResultEnum.No:
                    CloseButtonText = CommonStrings.Close;

                    IsErrorIconVisible = true;

                    var cannotRemoveUser = string.IsNullOrEmpty(
                        UserName ?? string.Empty
                    )
                        ? UsersStrings.UnableToRemove_OneOrMoreKeyFobs_Without_Name
                        : string.Format(
                            UsersStrings.UnableToRemove_OneOrMoreKeyFobs_With_Name,
                            UserName
                        );

                    var remoteUserAreSetActiveActionItem = new ActionItem { Text = cannotRemoveUser, Type = ActionItemIconType.None };
                    StatusMessage = remoteUserAreSetActiveActionItem;

                    break;
            }
        }

        /// <summary>
        /// The note appears only before removal starts, only when removal is allowed, and only when
        /// blocked fobs exist. With No the refusal message stands alone.
        /// </summary>
        private void GetNoteMessageForCanRemoveUserResult()
        {
            if (CanRemoveUserResult != CanRemoveUserResultEnum.Yes)
            {
                return;
            }

            if (ActiveBlockedKeyFobsCount == 0)
            {
                return;
            }

            IsNoteMessageVisible = true;

            // A count of 3 formats the plural text with 3. A count of 1 uses the singular text
            // with no number.
            var userWillBecomeActionItem = ActiveBlockedKeyFobsCount > 1
                ? string.Format(UsersStrings.UserHasSeveralBlockedKeys_KeysWillBecomeUnassigned,
                    ActiveBlockedKeyFobsCount)
                : UsersStrings.UserHasOneBlockedKeys_KeyWillBecomeUnassigned;

            var actionItem = new ActionItem { Text = userWillBecomeActionItem, Type = ActionItemIconType.None };
            NoteMessage = actionItem;
        }

        /// <summary>
        /// Gives the past-tense form of the pre-removal note, based on the same count read during
        /// InitializeAsync.
        /// </summary>
        private void GetNoteMessageForRemovalSucceeded()
        {
            if (ActiveBlockedKeyFobsCount == 0)
            {
                return;
            }

            IsNoteMessageVisible = true;

            var userWasActionItem = ActiveBlockedKeyFobsCount > 1
                ? string.Format(UsersStrings.UserHadSeveralBlockedKeys_KeysAreNowUnassigned,
                    ActiveBlockedKeyFobsCount)
                : UsersStrings.UserHadOneBlockedKey_KeyIsNowUnassigned;

            var actionItem = new ActionItem { Text = userWasActionItem, Type = ActionItemIconType.None };
            NoteMessage = actionItem;
        }

        /// <summary>
        /// The toolkit calls this after RemoveUserStatus gets a new value. Resetting first keeps
        /// flags from the previous status, such as the question icon, from remaining visible.
        /// NoteMessage and StatusMessageCont keep their old text and are only hidden.
        /// </summary>
        partial void OnRemoveUserStatusChanged(RemoveUserStatus value)
        {
            IsErrorIconVisible = false;
            IsSuccessIconVisible = false;
            IsQuestionIconVisible = false;
            IsSpinnerVisible = false;
            IsRemoveUseButtonVisible = false;
            // Close is the default. Only the Yes confirmation state changes it to Cancel.
            CloseButtonText = CommonStrings.Close;
            IsStatusMessageContVisible = false;
            IsNoteMessageVisible = false;
            GetStatusMessage();
        }

        /// <summary>
        /// Each field here becomes a public property that raises change notifications for binding.
        /// </summary>
        [ObservableProperty] private CanRemoveUserResultEnum _canRemoveUserResult;
        /// <summary>
        /// Must be assigned by the caller before InitializeAsync and before the remove command
        /// runs.
        /// </summary>
        [ObservableProperty] private Guid _userId;
        [ObservableProperty] private string _userName;
        [ObservableProperty] private RemoveUserStatus _removeUserStatus;
        /// <summary>
        /// The account state returned by the delete call. Only Pending counts as a successful
        /// removal.
        /// </summary>
        [ObservableProperty] private AccountState _removeUserResult;
        [ObservableProperty] private bool _wasUserRemoved;
        [ObservableProperty] private bool _isErrorVisible;
        [ObservableProperty] private string _statusMessageCont;
        [ObservableProperty] private bool _isStatusMessageContVisible;
        [ObservableProperty] private bool _isSpinnerVisible;
        [ObservableProperty] private bool _isErrorIconVisible;
        [ObservableProperty] private bool _isSuccessIconVisible;
        [ObservableProperty] private bool _isQuestionIconVisible;
        [ObservableProperty] private bool _isRemoveUseButtonVisible;
        [ObservableProperty] private bool _isNoteMessageVisible;
        [ObservableProperty] private ActionItem _noteMessage;
        /// <summary>
        /// Filled by GetUserKeyFobsBlockingStates. When true, removal is refused.
        /// </summary>
        [ObservableProperty] private bool _hasUserActiveUnblockedKeyFob;
        /// <summary>
        /// The number of active fobs that are blocked or have blocking requested. It is used for
        /// both notes.
        /// </summary>
        [ObservableProperty] private int _activeBlockedKeyFobsCount;
        [ObservableProperty] private ActionItem _statusMessage;
        [ObservableProperty] private string _closeButtonText;

        /// <summary>
        /// The user service supplies the email, the account service performs the delete, and the
        /// key service lists the user's key fobs.
        /// </summary>
        private readonly IUserRepository _userQueries;
        private readonly IAccountLookup _userHelper;
        private readonly IKeyQueryService _keyQueries;
    }
}
