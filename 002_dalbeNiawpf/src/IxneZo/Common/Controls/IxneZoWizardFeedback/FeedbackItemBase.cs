/*
 * Holds the observable state of one job row in a wizard feedback list: batch counters and texts,
 * error reports, and a callback that runs the jobs. Create builds a row from a title and that
 * callback. The CommunityToolkit generators turn each annotated field into a public notifying
 * property and CopyToClipboard into CopyToClipboardCommand, which formats FailedTaskResult as text
 * for the clipboard.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Application.Services;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback
{
    public partial class FeedbackItemBase : dalbeNia.wpf.Common.ObservableValidatorBase, IWizardFeedbackItem
    {
        [ObservableProperty] private BatchResult? _batchResult;
        [ObservableProperty] private ErrorReport _failedTaskResult;
        [ObservableProperty] private bool _isTextShown;

        [ObservableProperty] private IReadOnlyList<StyledInlineItem> _styledExceptionText;
        [ObservableProperty] private Exception _detailedException;

        /// <summary>
        /// Takes a bool and returns the error reports of the run; this class stores it but never
        /// calls it.
        /// </summary>
        [ObservableProperty] private Func<bool, Task<List<ErrorReport>>> _executeJobsCallback;

        [ObservableProperty] private int _batchCountTotal;
        [ObservableProperty] private int _batchCountCurrent;
        [ObservableProperty] private int _batchSkippedCount;

        #region Table Content

        [ObservableProperty] private string _batchCountText = string.Empty;

        [ObservableProperty] private string _batchLastFailText = string.Empty;

        [ObservableProperty] private string _text = string.Empty;

        [ObservableProperty] private string _errorMessage;

        [ObservableProperty] private string _batchSkippedText = string.Empty;

        #endregion Table Content

        [ObservableProperty] private List<ErrorReport> _results = new List<ErrorReport>();

        /// <summary>
        /// Explicit interface member that hands the generated command to callers holding only
        /// IWizardFeedbackItem.
        /// </summary>
        ICommand IWizardFeedbackItem.CopyToClipboardCommand => CopyToClipboardCommand;

        public static FeedbackItemBase Create(string localizedJobTitle, Func<bool, Task<List<ErrorReport>>> callback)
        {
            return new FeedbackItemBase()
            {
                Text = localizedJobTitle,
                ExecuteJobsCallback = callback
            };
        }

        private static string Prettify(ErrorReport result)
        {
            var sb = new StringBuilder();
            sb.AppendLine($"DateTimeUtc: {result.Timestamp}");

            var exception = result.InnerException;

            // A null InnerException matches neither type test and falls through to the
            // Message-only branch, so the text is always the timestamp line plus one error
            // section.
            if (exception is IxneZoRestException m)
                sb.Append(m.Prettify());
            else if (exception is ProgrammingException
                || exception is JaldaTra.Domain.Common.Exceptions.SendCommandException)
                sb.AppendLine(result.InnerException.ToString());
            else
                sb.AppendLine($"Error: {result.Message}");

            return sb.ToString();
        }

        [RelayCommand]
        private void CopyToClipboard()
        {
            // With no failed report, the clipboard is left as it was.
            if (FailedTaskResult is null)
                return;

            Clipboard.SetDataObject(Prettify(FailedTaskResult));
        }
    }
}
