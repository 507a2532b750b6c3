/*
 * Code-behind for an internal WPF user control whose only logic is a constructor that loads its
 * markup-defined content.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;

/// <summary>
/// Interaction logic for OnlineModulePropertiesBasicInformationView.xaml
/// </summary>
internal partial class OnlineModulePropertiesBasicInformationView : UserControl
{
    public OnlineModulePropertiesBasicInformationView()
    {
        InitializeComponent();
    }
}
