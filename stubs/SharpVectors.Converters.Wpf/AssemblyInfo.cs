// Stand-in for the unserved SharpVectors (Converters.Wpf) package, written from its callers in this
// repository: the XAML namespace that the pages of 002 use for SvgBitmap.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://sharpvectors.codeplex.com/svgc/", "SharpVectors.Converters")]
