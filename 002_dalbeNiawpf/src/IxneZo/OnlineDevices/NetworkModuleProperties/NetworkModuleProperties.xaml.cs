/*
 * Code-behind for a WPF window that builds the content declared in its XAML and, once loaded,
 * passes itself and a color name to a shared helper that sets its title bar color.
 */
#pragma warning disable CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.
using System.Windows;

namespace dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;

public partial class NetworkModuleProperties : Window
{
    public NetworkModuleProperties()
    {
        InitializeComponent();
    }

    private void NetworkModuleProperties_OnLoaded(object sender, RoutedEventArgs e)
    {
        dalbeNia.wpf.Common.WinApiHelper.SetWindowTitleBarColor(this, "SurfaceContainerHighestColor");
    }
}
