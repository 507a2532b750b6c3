/*
 * Holds a tag's display text, tooltip and TagType as read-only properties.
 */
using System;

namespace dalbeNia.wpf.IxneZo.Common.Tags;

public record Tag(string text, string tooltip, TagType type)
{
    public string Text { get; } = text;

    public string Tooltip { get; } = tooltip;

    public TagType Type { get; } = type;
}
