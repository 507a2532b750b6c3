/*
 * Static shortcuts that return a new TextBuilder or pass text to RichTextParser for styled inline
 * items.
 */
using System.Collections.Generic;
using JaldaTra.Application.Services;
using JaldaTra.Application.Common.StyledInline;

public static class Catalog
{
  public static TextBuilder CreateSource()
  {
    return TextBuilder.Create();
  }

  public static IReadOnlyList<StyledInlineItem> GetItems(string text)
  {
    return RichTextParser.Parse(text);
  }
}
