/*
 * Code-behind for a user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    /// <summary>
    /// Interaction logic for ManageUserRolePage.xaml
    /// </summary>
    public partial class ManageUserRolePage : UserControl
    {
        public ManageUserRolePage()
        {
            InitializeComponent();
        }
    }
}
