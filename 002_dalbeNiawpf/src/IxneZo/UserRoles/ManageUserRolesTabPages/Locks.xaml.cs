/*
 * Code-behind for the locks tab view, which only loads its XAML layout.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class Locks : UserControl {
    public Locks() {
        InitializeComponent();
    }
}
