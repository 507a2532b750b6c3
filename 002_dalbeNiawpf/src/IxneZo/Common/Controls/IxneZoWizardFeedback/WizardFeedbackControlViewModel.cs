using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Users;
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Services;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback
{
    public partial class WizardFeedbackControlViewModel : ObservableValidatorBase, IFeedbackViewModel
    {
        #region Fields
        private readonly IItemProvider _worker;
        private IItemCollection? _currentBatch;
        /// <summary>
        /// Set when something succeeds after a failure, or a failure follows a success. It moves
        /// the final state from failed to partially succeeded.
        /// </summary>
        private bool _hasSucceededAfterFailure;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsPartiallySucceededFinished))]
        [NotifyPropertyChangedFor(nameof(IsActionItemVisible))]
        [NotifyPropertyChangedFor(nameof(IsProgressItemsVisible))]
        [NotifyPropertyChangedFor(nameof(IsSuccessfullyFinished))]
        [NotifyPropertyChangedFor(nameof(IsFailedFinished))]
        private bool _isFinished;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsSuccessfullyFinished))]
        [NotifyPropertyChangedFor(nameof(IsPartiallySucceededFinished))]
        [NotifyPropertyChangedFor(nameof(IsActionItemVisible))]
        [NotifyPropertyChangedFor(nameof(IsFailedFinished))]
        [NotifyPropertyChangedFor(nameof(IsProgressItemsVisible))]
        private bool _hasFailed;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsFailedFinished))]
        [NotifyPropertyChangedFor(nameof(IsPartiallySucceededFinished))]
        [NotifyPropertyChangedFor(nameof(IsActionItemVisible))]
        [NotifyPropertyChangedFor(nameof(IsProgressItemsVisible))]
        [NotifyPropertyChangedFor(nameof(IsSuccessfullyFinished))]
        private bool _hasPartiallySucceeded;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsProgressItemsVisible))]
        private ObservableCollection<ActionItem>? _progressItems;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsActionItemVisible))]
        private ActionItem? _actionItem;

        private ObservableCollection<IWizardFeedbackItem> _items = [];
        private IReadOnlyList<StyledInlineItem> _feedbackNoteStyled = [];

        public event EventHandler<bool>? Finished;
        #endregion Fields

        #region Properties

        public bool IsActionItemVisible
        {
            get
            {
                if (IsFinished)
                {
                    return false;
                }
                // After a failure or partial success, the action item stays visible only while a
                // selective batch is executing.
                if (HasFailed || HasPartiallySucceeded)
                {
                    if (_currentBatch is null)
                    {
                        return false;
                    }
                    if (_currentBatch.IsSelectable == false)
                    {
                        return false;
                    }
                }

                return ActionItem is not null;
            }
        }

        public bool IsProgressItemsVisible
        {
            get
            {
                if (IsFinished)
                {
                    return false;
                }
                // Uses the same gating as the action item, and an empty list also hides the
                // progress items.
                if (HasFailed || HasPartiallySucceeded)
                {
                    if (_currentBatch is null)
                    {
                        return false;
                    }
                    if (_currentBatch.IsSelectable == false)
                    {
                        return false;
                    }
                }
                if (ProgressItems == null)
                {
                    return false;
                }
                if (!ProgressItems.Any())
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsSuccessfullyFinished
        {
            get
            {
                if (IsFinished == false)
                {
                    return false;
                }
                if (HasPartiallySucceeded)
                {
                    return false;
                }
                if (HasFailed)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Failed only when no success came after the failure. Otherwise the run counts as
        /// partially succeeded.
        /// </summary>
        public bool IsFailedFinished
        {
            get
            {
                if (IsFinished == false)
                {
                    return false;
                }
                if (HasFailed == false)
                {
                    return false;
                }
                if (_hasSucceededAfterFailure)
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsPartiallySucceededFinished
        {
            get
            {
                if (IsFinished == false)
                {
                    return false;
                }
                // A failure followed by a success is partial, and a partial batch without any
                // failure is partial too.
                if (HasFailed)
                {
                    return _hasSucceededAfterFailure;
                }
                if (HasPartiallySucceeded)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Notifies only when a different collection instance is assigned.
        /// </summary>
        public ObservableCollection<IWizardFeedbackItem> Items { get => _items; set { if (Equals(value, _items)) return; _items = value; OnPropertyChanged(nameof(Items)); } }

        public IReadOnlyList<StyledInlineItem> FeedbackNoteStyled { get => _feedbackNoteStyled; set => _feedbackNoteStyled = value; }
        #endregion Properties

        public WizardFeedbackControlViewModel(IItemProvider worker)
        {
            _worker = worker;
        }

        public async Task Start()
        {
            HasFailed = false;
            _hasSucceededAfterFailure = false;
            var hasSucceededBefore = false;

            while (_worker.IsLoaded)
            {
                var batch = _worker.GetItemCollection();

                // Empty batches get no feedback item at all.
                if (batch.Items.Any() == false)
                {
                    continue;
                }

                var feedbackItem = CreateFeedbackItem(batch);
                Items.Add(feedbackItem);

                // After any failure or partial success, later non-selective batches are not
                // executed and are only listed as Aborted. Selective batches still run.
                if ((HasFailed || HasPartiallySucceeded) && batch.IsSelectable == false)
                {
                    HandleAbortedBatch(feedbackItem, batch);
                    continue;
                }

                // The batch is stored before execution so the visibility getters and the failure
                // styling can tell whether it is selective. It is a plain field, so the
                // notifications are raised by hand.
                _currentBatch = batch;
                OnPropertyChanged(nameof(IsActionItemVisible));
                OnPropertyChanged(nameof(IsProgressItemsVisible));

                var taskResults = await _worker.ResolveItems(batch);
                var results = taskResults.ToList();

                var counts = CalculateResultCounts(results, batch);

                HandleBatchResult(feedbackItem, results, counts, batch.IsSelectable);

                var result = feedbackItem.BatchResult;
                if (result == BatchResult.Success || result == BatchResult.PartiallySucceeded)
                {
                    hasSucceededBefore = true;
                }
                // A failure that follows an earlier successful batch still leaves the overall
                // outcome partial rather than failed.
                if (feedbackItem.BatchResult == BatchResult.Failed && hasSucceededBefore)
                {
                    _hasSucceededAfterFailure = true;
                }

                // Clearing the batch hides the action and progress items again between batches
                // once a failure has occurred.
                _currentBatch = null;
                OnPropertyChanged(nameof(IsActionItemVisible));
                OnPropertyChanged(nameof(IsProgressItemsVisible));
            }

            IsFinished = true;
            var handler = Finished;
            if (handler != null)
            {
                // The argument is true only for an overall failure, meaning something failed and
                // nothing succeeded afterwards. A run that only partially succeeded reports false.
                handler(this, HasFailed && !_hasSucceededAfterFailure);
            }
        }

        #region Batch result calculation
        private static ResultCounts CalculateResultCounts(List<ErrorReport> taskResults, IItemCollection batch)
        {
            var totalCount = batch.Items.Count();

            var successCount = taskResults.Count(x => x.IsReportable);
            var failedCount = taskResults.Count(x => x is not null && x.IsReportable == false && x.IsRetryable == false);
            var skippedCount = taskResults.Count(x => x.IsRetryable);

            return new ResultCounts(totalCount, successCount, failedCount, skippedCount);
        }

        private static BatchResult DetermineBatchResult(ResultCounts counts)
        {
            var failedCount = counts.Failed;
            var skippedCount = counts.Skipped;
            var successCount = counts.Succeeded;

            // Success needs no failures and no skips, so a batch with zero results also counts as
            // Success. Failed means nothing succeeded, so an all-skipped batch (0 succeeded, 3
            // skipped) is Failed, not skipped.
            if (failedCount == 0 && skippedCount == 0)
            {
                return BatchResult.Success;
            }
            if (successCount == 0)
            {
                return BatchResult.Failed;
            }

            return BatchResult.PartiallySucceeded;
        }

        private static FeedbackItemBase CreateFeedbackItem(IItemCollection batch)
        {
            var feedbackItem = new FeedbackItemBase
            {
                Text = batch.Title,
                IsTextShown = true
            };

            if (batch.IsSelectable || batch.Items.Count() > 1)
            {
                feedbackItem.BatchCountTotal = batch.Items.Count();
            }

            return feedbackItem;
        }
        #endregion Result calculation

        #region Feedback text actions
        private static IReadOnlyList<StyledInlineItem> GetStyledUserAlreadyExistingExceptionText(IxneZoUserAlreadyExistingException? exception)
        {
            // Without existing user info there is nothing to style, so an empty list is returned.
            if (exception?.ExistingUserInfo is null)
            {
                return [];
            }

            return
            [
                StyledTextItem.CreatePlain(UsersStrings.UnableToAddBecauseEmail + " "),
                StyledTextItem.CreateBold(exception.ExistingUserInfo.Email),
                StyledTextItem.CreatePlain(" " + UsersStrings.AlreadyExistsEditUser + " "),
                StyledTextItem.CreateBold(exception.ExistingUserInfo.LastName + ", " + exception.ExistingUserInfo.FirstName),
                StyledTextItem.CreatePlain(" " + UsersStrings.OrAddNewWithUniqueEmail)
            ];
        }

        private static void HandleAbortedBatch(FeedbackItemBase feedbackItem, IItemCollection batch)
        {
            feedbackItem.BatchResult = BatchResult.Aborted;

            // Aborted batches only reach here when non-selective, so the count covers all their
            // actions.
            if (batch.Items.Count() > 1)
            {
                feedbackItem.BatchCountText = $"({SharedStrings.All.ToLower()} {batch.Items.Count()})";
            }
        }

        private static string FormatBatchCountText(ResultCounts counts)
        {
            if (counts.Total > 1)
            {
                if (counts.Skipped == 0 && counts.Failed == 0 && counts.Succeeded > 0)
                {
                    return $"({counts.Total})";
                }
                if (counts.Skipped > 0 && counts.Failed == 0)
                {
                    return $"({counts.Skipped}/{counts.Total} {SharedStrings.Skipped.ToLower()})";
                }
                if (counts.Skipped > 0 && counts.Failed > 0)
                {
                    // The failing position is taken as one past all succeeded and skipped actions.
                    // With 2 succeeded, 1 skipped and a total of 5, this gives position 4 of 5
                    // with 1 skipped.
                    return "(" + string.Format(WizardCommonStrings.FailedAtXOfYZSkipped, counts.Succeeded + counts.Skipped + 1, counts.Total, counts.Skipped) + ")";
                }
                if (counts.Skipped == 0 && counts.Failed > 0)
                {
                    // With 3 succeeded and a total of 5, this reports failing at 4 of 5.
                    return "(" + string.Format(WizardCommonStrings.FailedAtXOfY, counts.Succeeded + 1, counts.Total) + ")";
                }

                // This is reached when a multi-action batch has no results at all.
                return string.Empty;
            }

            // A single action gets count text only when it was skipped.
            if (counts.Total == 1 && counts.Skipped > 0)
            {
                return "(" + SharedStrings.Skipped.ToLower() + ")";
            }

            return string.Empty;
        }

        private void StyleFailedTaskResult(FeedbackItemBase feedbackItem, ErrorReport failed)
        {
            var userExistingException = failed.InnerException as IxneZoUserAlreadyExistingException;

            // The existing-user text takes precedence. Other failures get styled text only in
            // selective batches.
            if (userExistingException != null)
            {
                feedbackItem.StyledExceptionText = GetStyledUserAlreadyExistingExceptionText(userExistingException);
                return;
            }

            if (_currentBatch?.IsSelectable == true)
            {
                feedbackItem.StyledExceptionText = [StyledTextItem.CreatePlain(failed.Message ?? "")];
            }
        }

        private void ConfigureFailureFeedback(FeedbackItemBase feedbackItem, ErrorReport failedResult, ResultCounts counts)
        {
            // The marker is matched case-insensitively. It decides whether a non-selective batch
            // shows the real exception message instead of the generic server error.
            var hasNoLicensesError = failedResult.InnerException?.Message.Contains("NO_LICENSES", StringComparison.CurrentCultureIgnoreCase) ?? false;

            // Selective batches always show the exception message, which may be null.
            if (_currentBatch?.IsSelectable == true)
            {
                feedbackItem.ErrorMessage = failedResult.InnerException?.Message;
            }
            else
            {
                feedbackItem.ErrorMessage = hasNoLicensesError
                    ? failedResult.InnerException?.Message
                    : CommonStrings.BadRequestServerError;
            }

            // The header is only needed when several actions failed, because the details below
            // come from the last failure only.
            if (counts.Failed > 1)
            {
                feedbackItem.BatchLastFailText = SharedStrings.ReasonForLatestFailureHeader;
            }

            feedbackItem.FailedTaskResult = failedResult;
            feedbackItem.DetailedException = failedResult.InnerException;

            StyleFailedTaskResult(feedbackItem, failedResult);
        }

        private void HandleBatchResult(FeedbackItemBase feedbackItem, List<ErrorReport> taskResults, ResultCounts counts, bool executeRegardlessOfPreviousFailures)
        {
            feedbackItem.BatchResult = DetermineBatchResult(counts);

            switch (feedbackItem.BatchResult)
            {
                case BatchResult.Failed:
                    HasFailed = true;
                    break;

                case BatchResult.PartiallySucceeded:
                    HasPartiallySucceeded = true;
                    // A partial success inside a selective batch after an earlier failure counts
                    // as succeeding after failure.
                    if (HasFailed && executeRegardlessOfPreviousFailures && counts.Succeeded > 0)
                    {
                        _hasSucceededAfterFailure = true;
                    }
                    break;

                // A fully successful selective batch after a failure also counts as succeeding
                // after failure. A Success without an earlier failure changes no flag.
                case BatchResult.Success when HasFailed && executeRegardlessOfPreviousFailures:
                    _hasSucceededAfterFailure = true;
                    break;
            }

            if (counts.Failed > 0)
            {
                var failedItems = taskResults.Where(x => x.IsReportable == false && x.IsRetryable == false).ToList();
                // The details shown are those of the last failed result in result order.
                var lastFailedItem = failedItems.Last();
                ConfigureFailureFeedback(feedbackItem, lastFailedItem, counts);
            }

            feedbackItem.BatchCountText = FormatBatchCountText(counts);
        }
        #endregion Batch result calculation
    }
}
