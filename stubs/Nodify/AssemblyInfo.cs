// Stand-in for the unserved Nodify package, written from its callers in this repository (the
// controls of 009): the XAML namespace they use, and the default styles in Themes/Generic.xaml.
using System.Windows;
using System.Windows.Markup;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("https://miroiu.github.io/nodify", "Nodify")]
