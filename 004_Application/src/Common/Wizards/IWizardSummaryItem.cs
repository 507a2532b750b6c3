/*
 * Describes one entry of a wizard summary tree. Each entry has a title or styled inline content,
 * icons before and after the text with string fill brushes, and flags for divider, info note,
 * expansion and buttons. It also holds the ErrorReport of its task and its child entries in Items,
 * an ObservableCollection that notifies bound views of changes.
 */
using System.Collections.ObjectModel;
using JaldaTra.Application.Services;

namespace JaldaTra.Application.Common.Wizards;

public interface IWizardSummaryItem
{
    string IconAfterText { get; set; }
    string IconAfterTextFillBrush { get; set; }
    string IconBeforeText { get; set; }
    string IconBeforeTextFillBrush { get; set; }
    Guid Id { get; set; }
    bool IsExpanded { get; set; }
    bool IsDivider { get; set; }
    bool IsInfoNote { get; set; }
    ObservableCollection<IWizardSummaryItem> Items { get; set; }
    bool ShowBulletDecoration { get; set; }
    bool ShowHideButton { get; set; }
    bool ShowTechnicalDetailsButton { get; set; }
    ErrorReport TaskResult { get; set; }
    string Title { get; set; }
    IReadOnlyList<StyledInlineItem> StyledContent { get; set; }
}
