// Stand-in for the unserved SharpVectors (Converters.Wpf) package, written from its callers in this
// repository. SVG drawing is not rebuilt: this reads only the size that an SVG document declares
// (width/height, else its viewBox), so the placeholders take that size.
using System.Globalization;
using System.IO;
using System.Windows;
using System.Xml.Linq;

namespace SharpVectors.Converters;

internal static class SvgSize
{
    public static Size? Read(Uri? uri)
    {
        if (uri is null)
        {
            return null;
        }

        try
        {
            Stream? stream = uri.IsAbsoluteUri && uri.IsFile
                ? File.OpenRead(uri.LocalPath)
                : Application.GetResourceStream(uri)?.Stream;
            if (stream is null)
            {
                return null;
            }

            using (stream)
            {
                return Read(stream);
            }
        }
        catch (Exception ex) when (ex is IOException or UriFormatException or NotSupportedException or InvalidOperationException)
        {
            // No resource to read (no application, or a missing file): the placeholder keeps the
            // size that its owner gives it.
            return null;
        }
    }

    public static Size? Read(Stream? stream)
    {
        if (stream is null)
        {
            return null;
        }

        XElement? root;
        try
        {
            root = XDocument.Load(stream).Root;
        }
        catch (System.Xml.XmlException)
        {
            return null;
        }

        if (root is null)
        {
            return null;
        }

        double? width = Length((string?)root.Attribute("width"));
        double? height = Length((string?)root.Attribute("height"));
        if (width is > 0 && height is > 0)
        {
            return new Size(width.Value, height.Value);
        }

        string[] viewBox = ((string?)root.Attribute("viewBox") ?? string.Empty)
            .Split([' ', ','], StringSplitOptions.RemoveEmptyEntries);
        if (viewBox.Length == 4 && Length(viewBox[2]) is > 0 and var w && Length(viewBox[3]) is > 0 and var h)
        {
            return new Size(w, h);
        }

        return null;
    }

    private static double? Length(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        string number = text.Trim();
        if (number.EndsWith("px", StringComparison.OrdinalIgnoreCase))
        {
            number = number[..^2];
        }

        return double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : null;
    }
}
