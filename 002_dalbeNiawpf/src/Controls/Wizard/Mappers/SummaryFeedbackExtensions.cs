/*
 * Turns a list of TextBlock summary entries into the view model for a wizard summary control.
 * Top-level blocks become summary items or dividers, and their children are turned into bulleted
 * nested items, each level in turn. Each item takes its main styled text from its spans and its
 * trailing text from its notes; at most one note becomes an error or aborted tag. Separators, font
 * weights and upper-cased action prefixes are chosen by span position and TaskType.
 */
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common.Tags;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Services;

namespace dalbeNia.wpf.Controls.Wizard.Mappers;

public static class SummaryFeedbackExtensions
{
    /// <summary>
    /// A block is kept only if it has children or is read-only, and the read-only check comes
    /// first, so a read-only block becomes a bare divider even when it has children.
    /// </summary>
    public static IxneZoWizardSummaryControlViewModel ToSummaryContent(this List<TextBlock> items)
    {
        return new IxneZoWizardSummaryControlViewModel()
        {
            Items = items.Where(x => x.Children.Any() || x.IsReadOnly)
                .Select(summaryItem =>
                {
                    if (summaryItem.IsReadOnly)
                    {
                        return new SummaryItemBase()
                        {
                            IsDivider = true
                        };
                    }

                    // A title is set only for exactly one span of Default task type, and styled
                    // content only for more than one span, so a single span of any other type
                    // shows neither. Top-level items take a GeneralIcon after the text, while
                    // nested items use PremiseIcon. Depth starts at -1 so the first child level
                    // becomes 0.
                    var outRes = new SummaryItemBase()
                    {
                        Title = summaryItem.Spans.Count == 1 &&
                                summaryItem.Spans[0].TaskType == TaskType.Default
                            ? summaryItem.Spans[0].Text
                            : string.Empty,
                        StyledContent = summaryItem.Spans.Count > 1 ? GetStyledContent(summaryItem) : [],
                        PostExpanderStyledContent = GetPostExpanderStyledContent(summaryItem),
                        PostExpanderErrorTag = CreatePostExpanderErrorTag(summaryItem),
                        IsExpanded = !summaryItem.IsEmphasized,
                        ShowBulletDecoration = false,
                        ShowHideButton = summaryItem.IsEmphasized,
                        IconAfterText = summaryItem.Spans.Any(x => x.GeneralIcon != null)
                            ? IconMappers.GeneralIconToFullSvgPath(summaryItem.Spans
                                .Find(x => x.GeneralIcon != null)
                                .GeneralIcon.Value)
                            : string.Empty,
                        Items = RecursivelyToSummaryItemBase(summaryItem.Children, -1).ToObservableCollection<IWizardSummaryItem>()
                    };
                    return outRes;
                }).ToObservableCollection<IWizardSummaryItem>()
        };
    }

    private static IReadOnlyList<StyledInlineItem> GetStyledContent(TextBlock summaryItem)
    {
        var writer = TextBuilder.Create();
        // An item with no spans gets empty content and no prefix.
        if (summaryItem.Spans.Count == 0) return [];
        if (summaryItem.IsExpanded)
        {
            // The prefix comes from the first span's task type, so an expanded block whose first
            // span is Edit starts with the upper-cased Edit label and a colon.
            var prefix = GetTypeTextPrefix(summaryItem.Spans[0]);
            if (!string.IsNullOrEmpty(prefix))
            {
                writer.AddPlainText(prefix);
            }
        }

        // Position counts only plain spans, because a StyledText span is added as is and skips the
        // increment. Example: plain spans "Name", "Bob", "x" give "Name: " at 1, "Bob" at 2 and "
        // x" at 3.
        var position = 1;
        foreach (var dataText in summaryItem.Spans)
        {
            if (dataText.StyledText != null)
            {
                writer.Add(dataText.StyledText.ToInlineItem());
                continue;
            }

            string textDecorated;
            switch (position)
            {
                // Spans.Count includes styled spans, and when there is just one span or the text
                // is empty, position 1 falls through to the default and is left unchanged.
                case 1 when summaryItem.Spans.Count > 1 &&
                            !string.IsNullOrEmpty(dataText.Text) && !dataText.SuppressColon:
                    textDecorated = $"{dataText.Text}: ";
                    break;
                // This case is reached only when the colon is suppressed, so the label keeps just
                // a trailing space.
                case 1 when summaryItem.Spans.Count > 1 &&
                            !string.IsNullOrEmpty(dataText.Text):
                    textDecorated = $"{dataText.Text} ";
                    break;
                // Only position 3 gets a leading space; positions 2 and 4 onward are written
                // unchanged.
                case 3:
                    textDecorated = $" {dataText.Text}";
                    break;
                default:
                    textDecorated = dataText.Text;
                    break;
            }

            writer.AddStyledText(textDecorated, GetFontWeight(dataText, position));
            position++;
        }

        return writer.ToReadOnlyList();
    }

    private static IReadOnlyList<StyledInlineItem> GetPostExpanderStyledContent(TextBlock summaryItem)
    {
        var styledInline = TextBuilder.Create();
        if (summaryItem.Notes.Count == 0) return [];
        // A plain note that carries error or aborted tag text is left out of the text, because
        // CreatePostExpanderErrorTag shows it as a tag instead.
        foreach (var dataText in summaryItem.Notes)
        {
            if (dataText.StyledText != null)
            {
                styledInline.Add(dataText.StyledText.ToInlineItem());
            }
            else if (string.IsNullOrEmpty(dataText.ErrorTagText) && string.IsNullOrEmpty(dataText.AbortedTagText))
            {
                styledInline.AddStyledText(dataText.Text, InlineFontWeight.Normal);
            }
        }

        return styledInline.ToReadOnlyList();
    }

    private static Tag? CreatePostExpanderErrorTag(TextBlock summaryItem)
    {
        // SingleOrDefault throws if more than one note has aborted tag text, and the same applies
        // to error tag text below. An aborted tag takes precedence over an error tag, and each
        // tooltip falls back to its tag text.
        var abortedDataText = summaryItem.Notes.SingleOrDefault(t => !string.IsNullOrEmpty(t.AbortedTagText));
        if (abortedDataText != null)
        {
            return new Tag(abortedDataText.AbortedTagText,
                abortedDataText.AbortedTagTooltip ?? abortedDataText.AbortedTagText, TagType.Aborted);
        }

        var summaryMessage = summaryItem.Notes.SingleOrDefault(t => !string.IsNullOrEmpty(t.ErrorTagText));
        return summaryMessage != null
            ? new Tag(summaryMessage.ErrorTagText, summaryMessage.ErrorTagTooltip ?? summaryMessage.ErrorTagText, TagType.Error)
            : null;
    }

    private static InlineFontWeight GetFontWeight(DataText dataText, int position)
    {
        var isMatchedData = false;
        var taskType = dataText.TaskType;
        switch (taskType)
        {
            // These task types are always Medium at any position. AddWithType and DeleteGroupHeader
            // are not in this list, so they follow the positional rule.
            case TaskType.Add or TaskType.Edit or TaskType.Delete or TaskType.Clear
                or TaskType.Reprogram:
                isMatchedData = true;
                break;
            default:
            {
                // For other types the weight alternates by plain-span position: 2 and 4 are
                // Medium, while 1, 3 and 5 onward are Normal.
                isMatchedData = position is 2 or 4;
                break;
            }
        }

        return isMatchedData ? InlineFontWeight.Medium : InlineFontWeight.Normal;
    }

    /// <summary>
    /// Depth goes up by one per level and is passed down, but no output field reads it.
    /// </summary>
    private static IEnumerable<SummaryItemBase> RecursivelyToSummaryItemBase(
        IEnumerable<TextBlock> items, int depth)
    {
        depth++;
        return items.Select(summaryItem => ToSummaryItemBase(summaryItem, depth));
    }
    
    private static SummaryItemBase ToSummaryItemBase(TextBlock summaryItem, int depth)
    {
        // The first span with a PremiseIcon decides placement: before the text when
        // ShowPremiseIconBeforeText is set, otherwise after. With no such span the default branch
        // runs and the icon path stays empty.
        var dataText = summaryItem.Spans.FirstOrDefault(o => o.PremiseIcon != null);
        switch (dataText == null)
        {
            case false when dataText.ShowPremiseIconBeforeText:
                return new SummaryItemBase()
                {
                    StyledContent = GetStyledContent(summaryItem),
                    PostExpanderStyledContent = GetPostExpanderStyledContent(summaryItem),
                    PostExpanderErrorTag = CreatePostExpanderErrorTag(summaryItem),
                    IsExpanded = !summaryItem.IsEmphasized,
                    ShowBulletDecoration = true,
                    ShowHideButton = summaryItem.IsEmphasized,
                    IconBeforeText = summaryItem.Spans.Any(x => x.PremiseIcon != null)
                        ? summaryItem.Spans
                            .First(x => x.PremiseIcon != null)
                            .PremiseIcon.Value.PremiseIconToFullSvgPath()
                        : string.Empty,
                    IconBeforeTextFillBrush = GetIconBrush(summaryItem),
                    Items = RecursivelyToSummaryItemBase(summaryItem.Children, depth).ToObservableCollection<IWizardSummaryItem>()
                };
            default:
                return new SummaryItemBase()
                {
                    StyledContent = GetStyledContent(summaryItem),
                    PostExpanderStyledContent = GetPostExpanderStyledContent(summaryItem),
                    PostExpanderErrorTag = CreatePostExpanderErrorTag(summaryItem),
                    IsExpanded = !summaryItem.IsEmphasized,
                    ShowBulletDecoration = true,
                    ShowHideButton = summaryItem.IsEmphasized,
                    IconAfterText = summaryItem.Spans.Any(x => x.PremiseIcon != null)
                        ? summaryItem.Spans
                            .First(x => x.PremiseIcon != null)
                            .PremiseIcon.Value.PremiseIconToFullSvgPath()
                        : string.Empty,
                    IconAfterTextFillBrush = GetIconBrush(summaryItem),
                    Items = RecursivelyToSummaryItemBase(summaryItem.Children, depth).ToObservableCollection<IWizardSummaryItem>()
                };
        }
    }

    /// <summary>
    /// Returns an empty string when no span has a PremiseIcon. Otherwise the icon span's own
    /// IconBrush wins, and the fallback is based on the first span's task type, which can differ
    /// from the icon span.
    /// </summary>
    private static string GetIconBrush(TextBlock summaryItem)
    {
        var isMatchedData = false;
        var dataText = summaryItem.Spans.FirstOrDefault(x => x.PremiseIcon != null);
        switch (dataText)
        {
            case null:
                return string.Empty;
            case not null:
            {
                if (dataText.PremiseIcon != null)
                {
                    isMatchedData = true;
                }

                break;
            }
        }

        if (!isMatchedData) return string.Empty;
        return !string.IsNullOrEmpty(dataText.IconBrush)
            ? dataText.IconBrush
            : TypeToIconAfterTextFillBrush(summaryItem.Spans[0].TaskType);
    }

    private static string TypeToIconAfterTextFillBrush(TaskType? taskType)
    {
        string outputOverrideIconBrush;
        // Only Delete maps to a brush resource name. Null and every other task type give an empty
        // string, which leaves the brush unset.
        switch (taskType)
        {
            case TaskType.Delete:
                outputOverrideIconBrush = "OnSurfaceVariantBrush";
                break;
            default:
                outputOverrideIconBrush = string.Empty;
                break;
        }

        return outputOverrideIconBrush;
    }

    private static string GetTypeTextPrefix(DataText data)
    {
        // Add and AddWithType share the Add label, DeleteGroupHeader uses the Remove label, and
        // Clear draws its label from the shared string resources. Default, null and unlisted types
        // get no prefix.
        return data.TaskType switch
        {
            TaskType.Add or TaskType.AddWithType => $"{CommonStrings.Add.ToUpper()}: ",
            TaskType.Edit => $"{CommonStrings.Edit.ToUpper()}: ",
            TaskType.Delete => $"{CommonStrings.Delete.ToUpper()}: ",
            TaskType.Clear => $"{JaldaTra.Shared.SharedStrings.Clear.ToUpper()}: ",
            TaskType.DeleteGroupHeader => $"{CommonStrings.Remove.ToUpper()}: ",
            TaskType.Reprogram => $"{CommonStrings.Reprogram.ToUpper()}: ",
            _ => string.Empty
        };
    }
}
