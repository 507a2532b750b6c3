/*
 * Code-behind for an access-times tab page; its constructor only loads the components defined in
 * its XAML.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages {
    public partial class AccessTimes: UserControl {

        public AccessTimes() {
            InitializeComponent();
        }
    }
}
