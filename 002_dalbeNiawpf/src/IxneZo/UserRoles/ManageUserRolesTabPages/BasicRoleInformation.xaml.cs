/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

internal partial class BasicRoleInformation : UserControl
{
    public BasicRoleInformation()
    {
        InitializeComponent();
    }
}
