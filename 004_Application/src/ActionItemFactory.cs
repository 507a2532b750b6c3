/*
 * Builds ActionItem objects for wizards, each method pairing the given text and icon type with a
 * fixed mix of error, warning, skippable and callback settings.
 */
using JaldaTra.Application.Common.Wizards;

public class ActionItemFactory : IActionItemFactory
{
    public ActionItem CreateActionItemWithCallback(string text, ActionItemIconType type, Action onSkipCallback)
    {
        // Only the skippable variant takes a callback, so a null one fails here instead of
        // yielding a skippable item with nothing to call.
        ArgumentNullException.ThrowIfNull(onSkipCallback, nameof(onSkipCallback));
        return new ActionItem { Text = text, Type = type, IsError = true, IsSkippable = true, OnSkipCallback = onSkipCallback };
    }

    public ActionItem CreateActionItem(string text, ActionItemIconType type)
    {
        // Same error item as above, but marked not skippable and with no callback attached.
        return new ActionItem { Text = text, Type = type, IsError = true, IsSkippable = false };
    }

    public ActionItem CreateWarningItem(string text, ActionItemIconType type)
    {
        return new ActionItem { Text = text, Type = type, IsWarning = true, IsError = false };
    }

    public ActionItem CreateErrorItem(string text, ActionItemIconType type)
    {
        // Unlike CreateActionItem, IsSkippable is not set here and keeps whatever default
        // ActionItem has.
        return new ActionItem { Text = text, Type = type, IsError = true };
    }

    public ActionItem CreateHeaderItem(string text)
    {
        // Headers always use icon type None and set no flags.
        return new ActionItem { Text = text, Type = ActionItemIconType.None };
    }

    public ActionItem CreateInfoItem(string text, ActionItemIconType type)
    {
        return new ActionItem { Text = text, Type = type };
    }
}
