/*
 * Converts single styled items into WPF inlines. A text item becomes a Run with converted weight,
 * style and decorations, plus an optional resolved foreground and base style. An icon item becomes
 * an SvgViewbox wrapped in an InlineUIContainer. Callers supply the brush resolver and icon
 * factory, so they decide how keys map to brushes and icons.
 */
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Application.Services;
using SharpVectors.Converters;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common.Controls.InlineText
{
    public static class InlineTextRenderHelper
    {
        public static Inline RenderTextInline(StyledTextItem textItem, Style? baseStyle, Func<string, Brush?>? brushResolver)
        {
            var run = new Run(textItem.Text)
            {
                FontWeight = InlineTextUtilities.ConvertFontWeight(textItem.FontWeight),
                FontStyle = InlineTextUtilities.ConvertFontStyle(textItem.FontStyle),
                TextDecorations = InlineTextUtilities.ConvertTextDecorations(textItem.TextDecoration),
            };

            // The foreground is set only when the key is non-empty, a resolver exists and it
            // returns a brush. Otherwise the Run inherits its foreground.
            if (!string.IsNullOrEmpty(textItem.ForegroundBrushKey) && brushResolver is not null)
            {
                var brush = brushResolver(textItem.ForegroundBrushKey);
                if (brush is not null)
                {
                    run.Foreground = brush;
                }
            }

            // In WPF, local values outrank style setters, so the item's weight, style, decorations
            // and brush set above still win over the base style.
            if (baseStyle is not null)
            {
                run.Style = baseStyle;
            }

            return run;
        }

        public static Inline RenderIconInline(StyledIconItem iconItem, Func<string, Brush?>? brushResolver, Func<Brush?, Uri, SvgViewbox>? iconFactory)
        {
            var brush = string.IsNullOrEmpty(iconItem.ForegroundBrushKey) || brushResolver is null ? null : brushResolver(iconItem.ForegroundBrushKey);

            var iconPath = iconItem.IconResourcePath.StartsWith("pack://", StringComparison.OrdinalIgnoreCase)
                ? $"{iconItem.IconResourcePath}"
                : $"pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/{iconItem.IconResourcePath}";

            var iconUri = new Uri(iconPath);
            // If there is no factory or it returns null, the fallback viewbox gets no brush and
            // carries a 6-unit right margin.
            var icon = iconFactory is null ? null : iconFactory(brush, iconUri);

            if (icon is null)
            {
                icon = new SvgViewbox
                {
                    Source = iconUri,
                    Height = iconItem.Size,
                    Width = iconItem.Size,
                    Margin = new Thickness(0, 0, 6, 0)
                };
            }

            // These are needed to be called again, because otherwise the height and width values from the iconItem is not taken into account.
            icon.Height = iconItem.Size;
            icon.Width = iconItem.Size;

            // Center baseline alignment vertically centres the icon against the surrounding line
            // of text.
            return new InlineUIContainer(icon)
            {
                BaselineAlignment = BaselineAlignment.Center
            };
        }
    }
}
