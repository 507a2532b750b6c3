/*
 * Six tag styles, from None (zero, the default) through Aborted.
 */
namespace dalbeNia.wpf.IxneZo.Common.Tags;

public enum TagType
{
    None,
    Light,
    Dark,
    Warning,
    Error,
    Aborted
}
