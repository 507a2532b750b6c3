/*
 * Static helpers that build StyledText runs with fixed style strings: a plain medium run, a medium
 * underlined run, and a strikethrough run with a variant brush.
 */
using JaldaTra.Application.Common;

public static class StyledTextFactory
{
    public static StyledText CreateMedium(string text)
    {
        return new StyledText(text, "Medium", null, null);
    }

    public static StyledText CreateUnderlined(string text)
    {
        return new StyledText(text, "Medium", "Underline", null);
    }

    public static StyledText CreateStrikethrough(string text)
    {
        return new StyledText(text, null, "StrikeThrough", "OnSurfaceVariantBrush");
    }
}
