/*
 * Code-behind for a WPF element whose only logic is a constructor that builds its markup-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using JaldaTra.Application;
using wpf = System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;

/// <summary>
/// Interaction logic for OnlineModuleProperties.xaml
/// </summary>
public partial class OnlineModuleProperties
{
    public OnlineModuleProperties()
    {
        // Loads the markup and wires named elements, so they exist only after this call.
        InitializeComponent();
    }
}
