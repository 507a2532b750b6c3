using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage.ManageAdministratorRolesTabPages;

/// <summary>
/// Interaction logic for UserRights.xaml.
/// </summary>
internal partial class UserRightsTab : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UserRightsTab"/> class.
    /// </summary>
    public UserRightsTab()
    {
        // Builds the controls declared in the XAML; named elements stay null until this runs.
        InitializeComponent();
    }
}
