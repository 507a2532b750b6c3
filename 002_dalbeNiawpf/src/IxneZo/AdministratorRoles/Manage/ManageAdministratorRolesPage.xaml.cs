/*
 * Code-behind for the role management page; it only loads its XAML.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;

public partial class ManageAdministratorRolesPage : UserControl
{
    public ManageAdministratorRolesPage()
    {
        InitializeComponent();
    }
}
