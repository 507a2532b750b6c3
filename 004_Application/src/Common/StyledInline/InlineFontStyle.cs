/*
 * Font style choices for styled inline text: normal, italic, oblique.
 */
namespace JaldaTra.Application.Common.StyledInline;

public enum InlineFontStyle
{
    Normal,
    Italic,
    Oblique,
}
