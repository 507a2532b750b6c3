/*
 * Converts the older string-styled text into a StyledTextItem. It maps free-text decoration and
 * weight names onto the inline enums that replace them.
 */
using JaldaTra.Application.Common.StyledInline;

namespace JaldaTra.Application.Common;

/// <summary>Deprecated. Converts to a StyledTextItem.</summary>
[Obsolete("Use StyledInlineItem and its derived types (StyledTextItem, StyledIconItem) instead.")]
public class StyledText(string Text, string? FontWeight = null, string? TextDecorations = null, string? ForegroundBrush = null) {
    public string Text { get; } = Text;
    public string? FontWeight { get; set; } = FontWeight;
    public string? TextDecorations { get; set; } = TextDecorations;
    public string? ForegroundBrush { get; set; } = ForegroundBrush;

    public StyledTextItem ToInlineItem() {
        var decoration = InlineTextDecoration.None;
        // Matching is a case-insensitive substring test. So "underline, strikethrough" sets both
        // flags, and any other text leaves the decoration at None.
        if (!string.IsNullOrEmpty(TextDecorations) && TextDecorations.Contains("Underline", StringComparison.OrdinalIgnoreCase))
            decoration |= InlineTextDecoration.Underline;
        if (!string.IsNullOrEmpty(TextDecorations) && TextDecorations.Contains("StrikeThrough", StringComparison.OrdinalIgnoreCase))
            decoration |= InlineTextDecoration.Strikethrough;

        // Weight names are lower-cased and must then match exactly. Null or unknown values, such
        // as "Light" or "Bold " with a trailing space, fall back to Normal. Font style is always
        // Normal here.
        var weight = FontWeight?.ToLowerInvariant() switch {
            "bold" => InlineFontWeight.Bold,
            "medium" => InlineFontWeight.Medium,
            "semibold" => InlineFontWeight.SemiBold,
            _ => InlineFontWeight.Normal
        };

        return new StyledTextItem(Text, weight, InlineFontStyle.Normal, decoration, ForegroundBrush);
    }
}
