/*
 * Contract for a feedback view model that is started asynchronously through Start. It exposes
 * feedback items and progress action items as observable collections, a current action item, and
 * optional styled note text. It raises Finished with a boolean, alongside a settable IsFinished
 * flag.
 */
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Services;
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;

public interface IFeedbackViewModel
{
    #region Properties

    ActionItem ActionItem { get; set; }
    IReadOnlyList<StyledInlineItem>? FeedbackNoteStyled { get; set; }
    bool IsFinished { get; set; }
    ObservableCollection<IWizardFeedbackItem> Items { get; set; }
    ObservableCollection<ActionItem> ProgressItems { get; set; }

    #endregion

    #region Events

    event EventHandler<bool>? Finished;

    #endregion

    #region Methods

    Task Start();

    #endregion
}
