/*
 * Font weights for styled text; their numeric values do not follow thickness.
 */
namespace JaldaTra.Application.Common.StyledInline;

public enum InlineFontWeight
{
    Normal,
    Bold,
    Thin,
    ExtraLight,
    Light,
    Medium,
    SemiBold,
    ExtraBold,
    Black,
}
