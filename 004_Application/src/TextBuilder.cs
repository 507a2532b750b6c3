/*
 * Collects styled inline items through chained calls, starting from Create and ending with
 * ToReadOnlyList. Each call appends to one private list and returns the same builder. Items come
 * from StyledTextItem factories, direct construction, caller-supplied items or RichTextParser
 * output.
 */
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Application.Services;

/// <summary>
/// Fluent builder that collects styled inline items.
/// Empty or null text is ignored by the text methods.
/// </summary>
public sealed class TextBuilder
{
    /// <summary>
    /// Insertion order is kept and is the order callers get back.
    /// </summary>
    private readonly List<StyledInlineItem> _items = [];

    /// <summary>
    /// Private, so instances come only from Create.
    /// </summary>
    private TextBuilder()
    {
    }

    public static TextBuilder Create() => new TextBuilder();

    /// <summary>
    /// Builds its item with CreatePlain, the same way AddPlainText does.
    /// </summary>
    public TextBuilder AddEmphasis(string text)
    {
        if (!string.IsNullOrEmpty(text))
            _items.Add(StyledTextItem.CreatePlain(text));
        return this;
    }

    public TextBuilder AddStrong(string text)
    {
        if (!string.IsNullOrEmpty(text))
            _items.Add(StyledTextItem.CreateBold(text));
        return this;
    }

    public TextBuilder AddHighlight(string text)
    {
        if (!string.IsNullOrEmpty(text))
            _items.Add(StyledTextItem.CreateMedium(text));
        return this;
    }

    public TextBuilder AddSmall(string text)
    {
        if (!string.IsNullOrEmpty(text))
            _items.Add(StyledTextItem.CreateItalic(text));
        return this;
    }

    public TextBuilder AddPlainText(string text)
    {
        if (!string.IsNullOrEmpty(text))
            _items.Add(StyledTextItem.CreatePlain(text));
        return this;
    }

    public TextBuilder AddStyledText(
        string text,
        InlineFontWeight fontWeight = InlineFontWeight.Normal,
        InlineFontStyle fontStyle = InlineFontStyle.Normal,
        InlineTextDecoration textDecoration = InlineTextDecoration.None,
        string? foregroundBrushKey = null)
    {
        if (!string.IsNullOrEmpty(text))
            _items.Add(new StyledTextItem(text, fontWeight, fontStyle, textDecoration, foregroundBrushKey));
        return this;
    }

    /// <summary>
    /// Appends a StyledIconItem rather than a text item; size is 18 when omitted.
    /// </summary>
    public TextBuilder AddSizedText(string icon, string? foregroundBrushKey = null, double size = 18d)
    {
        if (!string.IsNullOrEmpty(icon))
            _items.Add(new StyledIconItem(icon, foregroundBrushKey, size));
        return this;
    }

    public TextBuilder Add(StyledInlineItem item)
    {
        // Unlike the text methods, this appends without checking, so a null item is stored as
        // given.
        _items.Add(item);
        return this;
    }

    public TextBuilder AddRange(IEnumerable<StyledInlineItem> items)
    {
        _items.AddRange(items);
        return this;
    }

    public TextBuilder AddParsed(string markup)
    {
        // Parsed items are appended in Parse's order without the empty-text check.
        _items.AddRange(RichTextParser.Parse(markup));
        return this;
    }

    /// <summary>
    /// AsReadOnly wraps the live list, so later additions through this builder appear in it.
    /// </summary>
    public IReadOnlyList<StyledInlineItem> ToReadOnlyList() => _items.AsReadOnly();
}
