using System.Collections.Generic;
using System.Linq;
using dalbeNia.wpf.Controls.Wizard.Summaries;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common.Tags;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Application.Common.Wizards;

namespace dalbeNia.wpf.Controls.Wizard.Mappers;

public static class SummaryFeedbackExtensions
{
    public static IxneZoWizardSummaryControlViewModel ToSummaryContent(this List<SummaryItem> items)
    {
        return new IxneZoWizardSummaryControlViewModel()
        {
            Items = items.Where(x => x.Children.Any() || x.IsDivider)
                .Select(summaryItem =>
                {
                    if (summaryItem.IsDivider)
                    {
                        return new SummaryItemBase()
                        {
                            IsDivider = true
                        };
                    }

                    var outRes = new SummaryItemBase()
                    {
                        Title = summaryItem.DataTextItems.Count == 1 &&
                                summaryItem.DataTextItems[0].TaskType == TaskType.None
                            ? summaryItem.DataTextItems[0].OriginalDataText
                            : string.Empty,
                        StyledContent = summaryItem.DataTextItems.Count > 1 ? GetStyledContent(summaryItem) : [],
                        PostExpanderStyledContent = GetPostExpanderStyledContent(summaryItem),
                        PostExpanderErrorTag = CreatePostExpanderErrorTag(summaryItem),
                        IsExpanded = !summaryItem.IsCollapsed,
                        ShowBulletDecoration = false,
                        ShowHideButton = summaryItem.IsCollapsed,
                        IconAfterText = summaryItem.DataTextItems.Any(x => x.Icon != null)
                            ? summaryItem.DataTextItems
                                .Find(x => x.Icon != null)
                                .Icon.Value.GeneralIconToFullSvgPath()
                            : string.Empty,
                        Items = RecursivelyToSummaryItemBase(summaryItem.Children, -1).ToObservableCollection<IWizardSummaryItem>()
                    };
                    return outRes;
                }).ToObservableCollection<IWizardSummaryItem>()
        };
    }

    private static IReadOnlyList<InlineContent> GetStyledContent(SummaryItem summaryItem)
    {
        var writer = new StyledInlineWriter();
        if (summaryItem.DataTextItems.Count == 0) return [];
        // The uppercase action prefix, such as "EDIT: ", is added only for expanded items and
        // comes from the first text's task type.
        if (summaryItem.IsExpanded)
        {
            var prefix = GetTypeTextPrefix(summaryItem.DataTextItems[0]);
            if (!string.IsNullOrEmpty(prefix))
            {
                writer.Text(prefix);
            }
        }

        // Position counts plain texts only, because styled texts continue before the increment.
        // The Count checks below still include styled texts.
        var position = 1;
        foreach (var dataText in summaryItem.DataTextItems)
        {
            if (dataText.StyledText != null)
            {
                writer.Append(dataText.StyledText.ToInline());
                continue;
            }

            string textDecorated;
            // Example with texts "Zone", "3", "added to", "Area": the output is "Zone: " regular,
            // "3" medium, " added to" regular and "Area" medium.
            switch (position)
            {
                case 1 when summaryItem.DataTextItems.Count > 1 &&
                            !string.IsNullOrEmpty(dataText.OriginalDataText) && !dataText.OmitSeparator:
                    textDecorated = $"{dataText.OriginalDataText}: ";
                    break;
                // Reached when the first text has OmitSeparator set, so it gets a trailing space
                // but no colon.
                case 1 when summaryItem.DataTextItems.Count > 1 &&
                            !string.IsNullOrEmpty(dataText.OriginalDataText):
                    textDecorated = $"{dataText.OriginalDataText} ";
                    break;
                case 3:
                    textDecorated = $" {dataText.OriginalDataText}";
                    break;
                default:
                    textDecorated = dataText.OriginalDataText;
                    break;
            }

            writer.FormattedText(textDecorated, GetFontWeight(dataText, position));
            position++;
        }

        return writer.ToArray();
    }

    private static IReadOnlyList<InlineContent> GetPostExpanderStyledContent(SummaryItem summaryItem)
    {
        var styledInline = new StyledInlineWriter();
        if (summaryItem.Errors.Count == 0) return [];
        foreach (var dataText in summaryItem.Errors)
        {
            if (dataText.StyledText != null)
            {
                styledInline.Append(dataText.StyledText.ToInline());
            }
            else if (string.IsNullOrEmpty(dataText.Text) && string.IsNullOrEmpty(dataText.AbortedText))
            {
                styledInline.FormattedText(dataText.OriginalDataText, InlineFontWeight.Regular);
            }
        }

        return styledInline.ToArray();
    }

    private static Tag? CreatePostExpanderErrorTag(SummaryItem summaryItem)
    {
        // An aborted tag wins over an error tag. SingleOrDefault throws if more than one error has
        // AbortedText, or later more than one has Text.
        var abortedDataText = summaryItem.Errors.SingleOrDefault(t => !string.IsNullOrEmpty(t.AbortedText));
        if (abortedDataText != null)
        {
            // When no original text is set, the displayed text is used in its place.
            return new Tag(abortedDataText.AbortedText,
                abortedDataText.AbortedOriginalText ?? abortedDataText.AbortedText, TagType.Aborted);
        }

        var summaryMessage = summaryItem.Errors.SingleOrDefault(t => !string.IsNullOrEmpty(t.Text));
        return summaryMessage != null
            ? new Tag(summaryMessage.Text, summaryMessage.OriginalText ?? summaryMessage.Text, TagType.Error)
            : null;
    }

    private static InlineFontWeight GetFontWeight(DataText dataText, int position)
    {
        var isMatchedData = false;
        var taskType = dataText.TaskType;
        switch (taskType)
        {
            // These task types are always Medium at any position. AddFromTask and RemoveFromTask
            // are not in this list, so they follow the positional rule.
            case TaskType.AddTask or TaskType.EditTask or TaskType.RemoveTask or TaskType.ClearTask
                or TaskType.ReprogramTask:
                isMatchedData = true;
                break;
            default:
            {
                // Otherwise Medium falls on even positions 2 and 4, so values stand out between
                // labels at positions 1 and 3.
                isMatchedData = position is 2 or 4;
                break;
            }
        }

        return isMatchedData ? InlineFontWeight.Medium : InlineFontWeight.Regular;
    }

    private static IEnumerable<SummaryItemBase> RecursivelyToSummaryItemBase(
        IEnumerable<SummaryItem> items, int depth)
    {
        depth++;
        return items.Select(summaryItem => ToSummaryItemBase(summaryItem, depth));
    }
    
    private static SummaryItemBase ToSummaryItemBase(SummaryItem summaryItem, int depth)
    {
        // The first text with a PremiseIcon decides the placement: before the text when it sets
        // ShowIconBeforeText, otherwise after it.
        var dataText = summaryItem.DataTextItems.FirstOrDefault(o => o.PremiseIcon != null);
        switch (dataText == null)
        {
            case false when dataText.ShowIconBeforeText:
                return new SummaryItemBase()
                {
                    StyledContent = GetStyledContent(summaryItem),
                    PostExpanderStyledContent = GetPostExpanderStyledContent(summaryItem),
                    PostExpanderErrorTag = CreatePostExpanderErrorTag(summaryItem),
                    IsExpanded = !summaryItem.IsCollapsed,
                    ShowBulletDecoration = true,
                    ShowHideButton = summaryItem.IsCollapsed,
                    IconBeforeText = summaryItem.DataTextItems.Any(x => x.PremiseIcon != null)
                        ? summaryItem.DataTextItems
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
                    IsExpanded = !summaryItem.IsCollapsed,
                    ShowBulletDecoration = true,
                    ShowHideButton = summaryItem.IsCollapsed,
                    IconAfterText = summaryItem.DataTextItems.Any(x => x.PremiseIcon != null)
                        ? summaryItem.DataTextItems
                            .First(x => x.PremiseIcon != null)
                            .PremiseIcon.Value.PremiseIconToFullSvgPath()
                        : string.Empty,
                    IconAfterTextFillBrush = GetIconBrush(summaryItem),
                    Items = RecursivelyToSummaryItemBase(summaryItem.Children, depth).ToObservableCollection<IWizardSummaryItem>()
                };
        }
    }

    private static string GetIconBrush(SummaryItem summaryItem)
    {
        var isMatchedData = false;
        var dataText = summaryItem.DataTextItems.FirstOrDefault(x => x.PremiseIcon != null);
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
        // The icon text's own TextStyle overrides the brush. Without it, the fallback uses the
        // first text's task type, which may be a different text from the one holding the icon.
        return !string.IsNullOrEmpty(dataText.TextStyle)
            ? dataText.TextStyle
            : TypeToIconAfterTextFillBrush(summaryItem.DataTextItems[0].TaskType);
    }

    private static string TypeToIconAfterTextFillBrush(TaskType? taskType)
    {
        string outputOverrideIconBrush;
        switch (taskType)
        {
            case TaskType.RemoveTask:
                outputOverrideIconBrush = "OnSurfaceVariantBrush";
                break;
            // Every task type except RemoveTask yields an empty brush name.
            default:
                outputOverrideIconBrush = string.Empty;
                break;
        }

        return outputOverrideIconBrush;
    }

    private static string GetTypeTextPrefix(DataText data)
    {
        return data.TaskType switch
        {
            TaskType.AddTask or TaskType.AddFromTask => $"{CommonStrings.Add.ToUpper()}: ",
            TaskType.EditTask => $"{CommonStrings.Edit.ToUpper()}: ",
            TaskType.RemoveTask => $"{CommonStrings.Delete.ToUpper()}: ",
            TaskType.ClearTask => $"{JaldaTra.Shared.SharedStrings.Clear.ToUpper()}: ",
            TaskType.RemoveFromTask => $"{CommonStrings.Remove.ToUpper()}: ",
            TaskType.ReprogramTask => $"{CommonStrings.Reprogram.ToUpper()}: ",
            _ => string.Empty
        };
    }
}
