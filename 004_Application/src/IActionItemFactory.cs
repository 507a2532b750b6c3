/*
 * Builds wizard ActionItem entries from text and an icon type in plain, warning, error and info
 * forms; headers take no icon, and only one variant carries a callback.
 */
using JaldaTra.Application.Common.Wizards;

public interface IActionItemFactory
{
    ActionItem CreateActionItemWithCallback(string text, ActionItemIconType iconType, Action callback);
    ActionItem CreateActionItem(string text, ActionItemIconType iconType);
    ActionItem CreateWarningItem(string text, ActionItemIconType iconType);
    ActionItem CreateErrorItem(string text, ActionItemIconType iconType);
    ActionItem CreateHeaderItem(string text);
    ActionItem CreateInfoItem(string text, ActionItemIconType iconType);
}
