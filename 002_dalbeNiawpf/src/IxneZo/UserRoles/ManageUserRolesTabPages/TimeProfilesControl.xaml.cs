/*
 * Code-behind for the time profiles view, which only loads its XAML layout.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class TimeProfilesControl : UserControl {
    public TimeProfilesControl() {
        InitializeComponent();
    }
}
