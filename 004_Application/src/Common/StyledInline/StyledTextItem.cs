using System.Text;
using JaldaTra.Application.Services;

namespace JaldaTra.Application.Common.StyledInline;

/// <summary>
/// A leaf node that carries text paired with inline font attributes.
/// </summary>
public sealed record StyledTextItem : StyledInlineItem
{
    /// <summary>Initializes a new instance of the <see cref="StyledTextItem"/> class.</summary>
    /// <param name="Text">The text content.</param>
    /// <param name="FontWeight">The font weight. Defaults to <see cref="InlineFontWeight.Normal"/>.</param>
    /// <param name="FontStyle">The font style. Defaults to <see cref="InlineFontStyle.Normal"/>.</param>
    /// <param name="TextDecoration">The text decoration. Defaults to <see cref="InlineTextDecoration.None"/>.</param>
    /// <param name="ForegroundBrushKey">
    /// Optional resource key of the brush used for the foreground of this item.
    /// </param>
    public StyledTextItem(
        string Text,
        InlineFontWeight FontWeight = InlineFontWeight.Normal,
        InlineFontStyle FontStyle = InlineFontStyle.Normal,
        InlineTextDecoration TextDecoration = InlineTextDecoration.None,
        string? ForegroundBrushKey = null)
        : base(ForegroundBrushKey)
    {
        // The brush key is stored by the base. These four properties and the base's own members
        // together decide record value equality.
        this.Text = Text;
        this.FontWeight = FontWeight;
        this.FontStyle = FontStyle;
        this.TextDecoration = TextDecoration;
    }

    /// <summary>The text content of this item.</summary>
    public string Text { get; init; }

    /// <summary>The font weight applied to this item.</summary>
    public InlineFontWeight FontWeight { get; init; }

    /// <summary>The font style (upright or italic) applied to this item.</summary>
    public InlineFontStyle FontStyle { get; init; }

    /// <summary>The text decoration applied to this item.</summary>
    public InlineTextDecoration TextDecoration { get; init; }

    /// <inheritdoc/>
    public override bool IsIcon => false;

    #region Convenience factories

    /// <summary>Creates a normal-weight, upright item with no decoration.</summary>
    /// <param name="text">The text content.</param>
    public static StyledTextItem CreatePlain(string text) =>
        new(text);

    /// <summary>Creates a bold, upright item with no decoration.</summary>
    /// <param name="text">The text content.</param>
    public static StyledTextItem CreateBold(string text) =>
        new(text, FontWeight: InlineFontWeight.Bold);

    /// <summary>Creates a medium-weight, upright item with no decoration.</summary>
    /// <param name="text">The text content.</param>
    public static StyledTextItem CreateMedium(string text) =>
        new(text, FontWeight: InlineFontWeight.Medium);

    /// <summary>Creates a normal-weight, italic item with no decoration.</summary>
    /// <param name="text">The text content.</param>
    public static StyledTextItem CreateItalic(string text) =>
        new(text, FontStyle: InlineFontStyle.Italic);

    /// <summary>Creates a normal-weight, upright item with an underline decoration.</summary>
    /// <param name="text">The text content.</param>
    public static StyledTextItem CreateUnderlined(string text) =>
        new(text, TextDecoration: InlineTextDecoration.Underline);

    #endregion

    /// <summary>Deconstructs this item into its components.</summary>
    public void Deconstruct(
        out string Text,
        out InlineFontWeight FontWeight,
        out InlineFontStyle FontStyle,
        out InlineTextDecoration TextDecoration,
        out string? ForegroundBrushKey)
    {
        // The outputs follow the constructor's parameter order, so positional patterns match it
        // and deconstructed parts can be passed straight back to the constructor.
        Text = this.Text;
        FontWeight = this.FontWeight;
        FontStyle = this.FontStyle;
        TextDecoration = this.TextDecoration;
        ForegroundBrushKey = this.ForegroundBrushKey;
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        StringBuilder sb = new();
        sb.Append("StyledTextItem");
        sb.Append(" { ");

        // PrintMembers reports whether it wrote anything, and the space before the closing brace
        // is added only then, so the output reads "StyledTextItem { ... }" with even spacing
        // around the members.
        if (PrintMembers(sb))
        {
            sb.Append(' ');
        }

        sb.Append('}');

        return sb.ToString();
    }

    protected override bool PrintMembers(StringBuilder stringBuilder)
    {
        // The comma goes in only when the base wrote members, so the member list never starts with
        // a stray separator.
        if (base.PrintMembers(stringBuilder))
        {
            stringBuilder.Append(", ");
        }

        // Text is written without quotes or escaping, so commas or braces inside it appear as-is
        // in the output.
        stringBuilder.Append("Text = ");
        stringBuilder.Append(Text);
        stringBuilder.Append(", FontWeight = ");
        stringBuilder.Append(FontWeight.ToString());
        stringBuilder.Append(", FontStyle = ");
        stringBuilder.Append(FontStyle.ToString());
        stringBuilder.Append(", TextDecoration = ");
        stringBuilder.Append(TextDecoration.ToString());

        // This is always true because the four members above are written unconditionally, and
        // ToString relies on it to add the closing space.
        return true;
    }
}
