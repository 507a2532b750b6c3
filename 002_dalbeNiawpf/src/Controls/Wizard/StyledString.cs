using System.Collections.Generic;
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Application.Services;

namespace dalbeNia.wpf.Controls.Wizard;

/// <summary>
/// Builds styled content from a text and optional further lines; empty texts add nothing.
/// </summary>
public class StyledString
{
    private readonly List<StyledInlineItem> _items = [];

    public StyledString(string text)
    {
        Add(text);
    }

    /// <summary>
    /// Starts a new line with the given text.
    /// </summary>
    public StyledString BreakLine(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            Add("\n" + text);
        }
        return this;
    }

    public IReadOnlyList<StyledInlineItem> Build() => _items.ToArray();

    private void Add(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            _items.Add(StyledTextItem.CreatePlain(text));
        }
    }
}
