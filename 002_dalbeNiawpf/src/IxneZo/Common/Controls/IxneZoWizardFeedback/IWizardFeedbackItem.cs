/*
 * Contract for one feedback entry. It holds text and an error message, batch progress counts
 * (current, total and skipped) with their display texts, an optional batch result, a failed task
 * result and a list of error reports. It also holds styled exception text, a flag for showing
 * text, and a read-only command for copying to the clipboard.
 */
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Services;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;

public interface IWizardFeedbackItem
{
    #region Properties

    string? BatchCountText { get; set; }
    string? BatchLastFailText { get; set; }
    int BatchCountTotal { get; set; }
    int BatchCountCurrent { get; set; }
    int BatchSkippedCount { get; set; }
    string? BatchSkippedText { get; set; }
    BatchResult? BatchResult { get; set; }
    ICommand CopyToClipboardCommand { get; }
    ErrorReport? FailedTaskResult { get; set; }
    bool IsTextShown { get; set; }
    List<ErrorReport>? Results { get; set; }
    string? Text { get; set; }
    string? ErrorMessage { get; set; }
    IReadOnlyList<StyledInlineItem>? StyledExceptionText { get; set; }

    #endregion
}
