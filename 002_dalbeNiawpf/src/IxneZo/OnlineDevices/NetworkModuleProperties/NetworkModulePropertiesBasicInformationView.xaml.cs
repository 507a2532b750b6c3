/*
 * Code-behind for a WPF user control, visible only within its assembly, whose constructor just
 * builds the content declared in its XAML.
 */
#pragma warning disable CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;

internal partial class NetworkModulePropertiesBasicInformationView : UserControl
{
    public NetworkModulePropertiesBasicInformationView()
    {
        InitializeComponent();
    }
}
