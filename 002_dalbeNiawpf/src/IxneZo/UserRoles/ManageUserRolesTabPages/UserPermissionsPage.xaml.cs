/*
 * WPF user control code-behind whose only work is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages
{
    /// <summary>
    /// Interaction logic for UserPermissionsPage.xaml
    /// </summary>
    internal partial class UserPermissionsPage : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the XAML-defined elements, which stay unset until it runs.
        /// </summary>
        public UserPermissionsPage() { InitializeComponent(); }
    }
}
