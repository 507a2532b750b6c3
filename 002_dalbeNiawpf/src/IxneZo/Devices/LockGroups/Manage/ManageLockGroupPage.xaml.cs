/*
 * WPF user control code-behind that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage;

internal partial class ManageLockGroupPage : UserControl
{
    public ManageLockGroupPage()
    {
        // Must run first, so XAML-named elements exist before any later use.
        InitializeComponent();
    }
}
