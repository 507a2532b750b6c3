// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository (002): the XAML namespace they use, and the default styles in Themes/Generic.xaml.
using System.Windows;
using System.Windows.Markup;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
