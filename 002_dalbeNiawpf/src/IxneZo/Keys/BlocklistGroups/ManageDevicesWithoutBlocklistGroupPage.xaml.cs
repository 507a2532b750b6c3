using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

/// <summary>
/// Interaction logic for ManageDevicesWithoutBlocklistGroupPage.xaml
/// </summary>
public partial class ManageDevicesWithoutBlocklistGroupPage : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ManageDevicesWithoutBlocklistGroupPage"/> class.
    /// </summary>
    public ManageDevicesWithoutBlocklistGroupPage()
    {
        // Only loads the XAML; this class attaches no handlers to the button, popup or selector.
        InitializeComponent();
    }
}
