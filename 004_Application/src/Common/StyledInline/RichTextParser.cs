/*
 * Turns a markup string into a flat list of styled text and icon items. Two generated regexes find
 * styled spans and icon chips, and their matches are merged by position. Text between matches
 * becomes plain items. Tags do not nest: a span's inner text is kept as it stands.
 */
using System.Text.RegularExpressions;
using JaldaTra.Application.Services;

namespace JaldaTra.Application.Common.StyledInline;

/// <summary>Parses a simple inline markup string into <see cref="StyledInlineItem" /> nodes.</summary>
/// <remarks>
/// Supported markup: <c>&lt;b&gt;</c>/<c>&lt;bold&gt;</c>, <c>&lt;i&gt;</c>/<c>&lt;italic&gt;</c>,
/// <c>&lt;u&gt;</c>/<c>&lt;underline&gt;</c>, <c>&lt;s&gt;</c>/<c>&lt;strikethrough&gt;</c>,
/// and self-closing <c>&lt;icon:path /&gt;</c> chips.
/// </remarks>
public static partial class RichTextParser
{
    public static IReadOnlyList<StyledInlineItem> Parse(string input)
    {
        // Null or empty input gives an empty list, not a single empty plain item.
        if (string.IsNullOrEmpty(input))
        {
            return Array.Empty<StyledInlineItem>();
        }

        List<StyledInlineItem> result = [];
        int lastEnd = 0;

        List<(int Index, int Length, Func<StyledInlineItem> Build)> matches = [];

        foreach (Match match in RegexSpanPattern().Matches(input))
        {
            string tag = match.Groups["tag"].Value.ToLowerInvariant();
            string content = match.Groups["content"].Value;
            // The item is built later through a closure, so a match skipped for overlapping never
            // builds anything. The tag is lowercased because IgnoreCase lets <B> match.
            matches.Add((match.Index, match.Length, () => CreateSpan(tag, content)));
        }

        foreach (Match match in RegexIconPattern().Matches(input))
        {
            string path = match.Groups["path"].Value;
            string? brush = match.Groups["brush"].Success ? match.Groups["brush"].Value : null;
            // Every icon chip gets the same fixed size of 18.
            matches.Add((match.Index, match.Length, () => new StyledIconItem(path, brush, 18d)));
        }

        // Sorting merges the two match lists into one left-to-right sequence.
        matches.Sort((left, right) => left.Index.CompareTo(right.Index));

        foreach ((int index, int length, Func<StyledInlineItem> build) in matches)
        {
            // A match that starts inside an earlier one, such as an icon inside a bold span, is
            // dropped and stays as literal text in that span's content.
            if (index < lastEnd)
            {
                continue;
            }

            if (index > lastEnd)
            {
                string plain = input[lastEnd..index];
                if (!string.IsNullOrEmpty(plain))
                {
                    result.Add(StyledTextItem.CreatePlain(plain));
                }
            }

            result.Add(build());
            // For "a<b>x</b>c", the match at 1 with length 8 adds plain "a" and bold "x", and sets
            // lastEnd to 9, leaving tail "c".
            lastEnd = index + length;
        }

        if (lastEnd < input.Length)
        {
            string tail = input[lastEnd..];
            if (!string.IsNullOrEmpty(tail))
            {
                result.Add(StyledTextItem.CreatePlain(tail));
            }
        }

        return result.AsReadOnly();
    }

    private static StyledTextItem CreateSpan(string tag, string content) =>
        tag switch
        {
            "b" or "bold"           => StyledTextItem.CreateBold(content),
            "i" or "italic"         => StyledTextItem.CreateItalic(content),
            "u" or "underline"      => StyledTextItem.CreateUnderlined(content),
            "s" or "strikethrough"  => new StyledTextItem(content, InlineFontWeight.Normal, InlineFontStyle.Normal, InlineTextDecoration.Strikethrough, null),
            _                       => StyledTextItem.CreatePlain(content)
        };

    /// <summary>
    /// The backreference makes the closing tag repeat the opening name, so &lt;b&gt;x&lt;/bold&gt;
    /// stays plain text. The lazy content ends at the first matching close, and Singleline lets it
    /// span lines.
    /// </summary>
    [GeneratedRegex(@"<(?<tag>b|bold|i|italic|u|underline|s|strikethrough)>(?<content>.*?)</\k<tag>>", RegexOptions.IgnoreCase | RegexOptions.Singleline)]
    private static partial Regex RegexSpanPattern();

    /// <summary>
    /// The path ends at whitespace, a slash or a bracket. The brush attribute is optional and gives
    /// null when absent.
    /// </summary>
    [GeneratedRegex(@"<icon:(?<path>[^\s/>]+)(?:\s+brush=""(?<brush>[^""]+)"")?\s*/>", RegexOptions.IgnoreCase)]
    private static partial Regex RegexIconPattern();
}
