/*
 * Code-behind for a user-roles management view whose only work is loading its XAML layout in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    /// <summary>
    /// Interaction logic for ManageUserRolesPage.xaml
    /// </summary>
    internal partial class ManageUserRolesPage : UserControl
    {
        public ManageUserRolesPage()
        {
            InitializeComponent();
        }
    }
}
