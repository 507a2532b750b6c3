/*
 * Models inline items sharing an optional foreground brush key; the icon variant adds a resource
 * path and a size.
 */
namespace JaldaTra.Application.Services;

public sealed record StyledIconItem(string IconResourcePath, string? ForegroundBrushKey = null, double Size = 18.0) : StyledInlineItem(ForegroundBrushKey)
{
    /// <summary>
    /// Always true, marking every icon item.
    /// </summary>
    public override bool IsIcon
    {
        get
        {
            return true;
        }
    }
}

public abstract record StyledInlineItem(string? ForegroundBrushKey = null)
{
    public abstract bool IsIcon { get; }
}
