/*
 * Turns a feedback control's completion into a read-only summary for the wizard's final page.
 * Assigning FeedbackContent subscribes to that control's Finished event. When the event fires, the
 * page is marked finished, and the first time it also builds SummaryContent from the feedback
 * items and their results, with every entry shown expanded and without a hide button.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Domain.Common.Exceptions;
using System;
using System.Linq;

namespace dalbeNia.wpf.Controls.Wizard;

public class IxneZoDonePageViewModel : IxneZoWizardPageBase
{
    /// <summary>
    /// Backing field; each successful assignment through FeedbackContent adds another Finished
    /// subscription to the assigned object.
    /// </summary>
    private IFeedbackViewModel _feedbackContent;
    private bool _isFinished;
    private IxneZoWizardSummaryControlViewModel _summaryContent;

    public IFeedbackViewModel FeedbackContent
    {
        get => _feedbackContent;
        set
        {
            _feedbackContent = value;
            OnPropertyChanged();

            // The value is stored and the change is announced before this check, so assigning null
            // leaves the field null and then throws.
            if (_feedbackContent is null)
                throw new Exception("Feedback content not set, report this incident");

            _feedbackContent.Finished += FeedbackControlFinished;
        }
    }

    public bool IsFinished
    {
        get => _isFinished;
        set
        {
            // Notifies only on an actual change, so repeated Finished events raise no further
            // notifications.
            if (value == _isFinished)
                return;

            _isFinished = value;
            OnPropertyChanged();
        }
    }

    public IxneZoWizardSummaryControlViewModel SummaryContent
    {
        get => _summaryContent;
        set
        {
            if (Equals(value, _summaryContent))
                return;

            _summaryContent = value;
            OnPropertyChanged();
        }
    }

    public IxneZoDonePageViewModel()
    {
        IsEnabled = false;
        PageTitle = CommonStrings.Feedback;
        IsDividerVisible = true;
    }

    /// <summary>
    /// SummaryContent is built only on the first finish, and later finishes just keep IsFinished
    /// true. For example, item A with two results and item B with none give one top entry, A,
    /// holding two child entries.
    /// </summary>
    private void FeedbackControlFinished(object sender, bool hasFailed)
    {
        IsFinished = true;

        if (SummaryContent is not null)
            return;

        // Items without results are left out. A failed result gets its message after a line break
        // and the alert icon, and only failures caused by IxneZoRestException offer technical
        // details.
        SummaryContent = new IxneZoWizardSummaryControlViewModel
        {
            Items = FeedbackContent.Items
                .Where(x => x.Results.Any())
                .Select(x => new SummaryItemBase
                {
                    ShowHideButton = false,
                    IsExpanded = true,
                    StyledContent = new StyledString(x.Text).Build(),
                    Items = x.Results.Select(result => new SummaryItemBase
                    {
                        StyledContent = new StyledString(result.Origin)
                            .BreakLine(!result.IsReportable ? " " + result.Message : string.Empty)
                            .Build(),
                        TaskResult = result,
                        IconBeforeText = !result.IsReportable
                            ? CommonIconMappers.GetAlertIcon()
                            : string.Empty,
                        ShowTechnicalDetailsButton = result is not null && !result.IsReportable &&
                                                     result.InnerException is IxneZoRestException,
                        IsExpanded = true,
                        ShowHideButton = false
                    }).ToObservableCollection<IWizardSummaryItem>()
                }).ToObservableCollection<IWizardSummaryItem>()
        };
    }
}
