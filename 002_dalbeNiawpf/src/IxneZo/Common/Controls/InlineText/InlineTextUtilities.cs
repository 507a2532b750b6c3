/*
 * Helpers that turn inline text style settings into WPF values. CreateRunStyle copies five font
 * and foreground values out of a text Style, using GetStyleValue to search that style and then its
 * BasedOn ancestors. The enum converters map InlineFontWeight, InlineFontStyle and
 * InlineTextDecoration values to WPF font and decoration values, falling back to normal or null.
 * TryGetColoredIcon loads an SVG resource, sets the fill of its path elements to the brush's RGB
 * hex from ToRgbHex, and wraps the result in a fixed-size SvgViewbox.
 */
using JaldaTra.Application.Common.StyledInline;
using SharpVectors.Converters;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Resources;
using System.Xml.Linq;

namespace dalbeNia.wpf.IxneZo.Common.Controls.InlineText;

public static class InlineTextUtilities
{
    /// <summary>
    /// Builds a new Run style rather than reusing textStyle; a property is copied only when a
    /// Setter for it exists somewhere in the style's BasedOn chain, so properties with no setter
    /// are left off the new style.
    /// </summary>
    public static Style CreateRunStyle(Style? textStyle)
    {
        var runStyle = new Style(typeof(Run));

        var properties = new[]
        {
            TextElement.FontSizeProperty,
            TextElement.FontWeightProperty,
            TextElement.FontFamilyProperty,
            TextElement.FontStyleProperty,
            TextElement.ForegroundProperty
        };

        // A null source yields an empty Run style, not null.
        if (textStyle == null)
            return runStyle;

        foreach (var property in properties)
        {
            object? value = GetStyleValue(textStyle, property);

            if (value != null)
                runStyle.Setters.Add(new Setter(property, value));
        }

        return runStyle;
    }

    /// <summary>
    /// Only plain Setter entries are examined, so values that exist only in triggers are not found.
    /// The nearest style wins: if a style and its BasedOn parent both set FontSize, the child's
    /// value is returned.
    /// </summary>
    internal static object? GetStyleValue(Style? styleToCheck, DependencyProperty property)
    {
        while (styleToCheck != null)
        {
            Setter? setter = styleToCheck.Setters.OfType<Setter>()
                .FirstOrDefault(s => s.Property == property);

            if (setter != null)
            {
                // The setter was found directly on this style. Return its value.
                return setter.Value;
            }

            if (styleToCheck.BasedOn != null)
            {
                // Not found on this style, check its parent style.
                styleToCheck = styleToCheck.BasedOn;
            }
            else
            {
                // Not found and no parent style exists.
                return null;
            }
        }

        // Reached only when the style first passed in is null.
        return null;
    }

    public static SvgViewbox? TryGetColoredIcon(Brush brush, Uri uri)
    {
        // Only a solid brush has a single colour to paint with; gradients and other brushes give
        // null.
        if (brush is not SolidColorBrush color)
            return null;
        string hex = ToRgbHex(color.Color);

        StreamResourceInfo resourceInfo = Application.GetResourceStream(uri);
        if (resourceInfo == null)
            return null;

        using Stream stream = resourceInfo.Stream;
        XDocument document = XDocument.Load(stream);

        // Matches on local name alone, so path elements in any XML namespace are recoloured, while
        // other shapes such as rect or circle keep their fill.
        foreach (XElement element in document.Descendants()
            .Where(e => e.Name.LocalName == "path"))
        {
            element.SetAttributeValue("fill", hex);
        }

        MemoryStream memoryStream = new();
        document.Save(memoryStream);
        // Rewinds after saving so the viewbox reads the SVG from its start.
        memoryStream.Position = 0;

        return new SvgViewbox()
        {
            Height = 18,
            Width = 18,
            Margin = new Thickness(0, 0, 6, 0),
            StreamSource = memoryStream,
        };
    }


    public static FontWeight ConvertFontWeight(InlineFontWeight fontWeight) => fontWeight switch
    {
        InlineFontWeight.Normal => FontWeights.Normal,
        InlineFontWeight.Bold => FontWeights.Bold,
        InlineFontWeight.Light => FontWeights.Light,
        InlineFontWeight.Thin => FontWeights.Thin,
        InlineFontWeight.Medium => FontWeights.Medium,
        InlineFontWeight.ExtraLight => FontWeights.ExtraLight,
        InlineFontWeight.SemiBold => FontWeights.SemiBold,
        InlineFontWeight.ExtraBold => FontWeights.ExtraBold,
        InlineFontWeight.Black => FontWeights.Black,
        _ => FontWeights.Normal
    };

    public static FontStyle ConvertFontStyle(InlineFontStyle fontStyle) => fontStyle switch
    {
        InlineFontStyle.Normal => FontStyles.Normal,
        InlineFontStyle.Italic => FontStyles.Italic,
        InlineFontStyle.Oblique => FontStyles.Oblique,
        _ => FontStyles.Normal
    };

    /// <summary>
    /// Flags combine: Underline together with Overline gives a collection holding both. A value
    /// with none of the four recognised flags leaves the list empty, which also returns null.
    /// </summary>
    public static TextDecorationCollection? ConvertTextDecorations(InlineTextDecoration decoration)
    {
        if (decoration == InlineTextDecoration.None)
            return null;

        var list = new TextDecorationCollection();

        if (decoration.HasFlag(InlineTextDecoration.Underline))
            list.Add(TextDecorations.Underline);

        if (decoration.HasFlag(InlineTextDecoration.Strikethrough))
            list.Add(TextDecorations.Strikethrough);

        if (decoration.HasFlag(InlineTextDecoration.Overline))
            list.Add(TextDecorations.OverLine);

        if (decoration.HasFlag(InlineTextDecoration.Baseline))
            list.Add(TextDecorations.Baseline);

        return list.Count > 0 ? list : null;
    }

    /// <summary>
    /// The alpha channel is dropped; for example a colour with A=255, R=16, G=32, B=48 becomes
    /// #102030.
    /// </summary>
    private static string ToRgbHex(Color color)
    {
        // Format: #RRGGBB (Hexadecimal, 2 digits per channel)
        return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
    }
}
