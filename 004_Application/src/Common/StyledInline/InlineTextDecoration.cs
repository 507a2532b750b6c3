/*
 * Bit flags that combine, so Underline | Strikethrough gives 3.
 */
namespace JaldaTra.Application.Common.StyledInline;

[Flags]
public enum InlineTextDecoration
{
    None = 0,
    Underline = 1,
    Strikethrough = 2,
    Overline = 4,
    Baseline = 8,
}
