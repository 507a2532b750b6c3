/*
 * Resizes the last grid row whenever the administrator roles section is shown or hidden.
 */
using System.Windows;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserRolesViewModel : IxneZoWizardPageBase, IDisposable
{
    partial void OnIsAdministratorRolesVisibleChanged(bool value)
    {
        // When shown, a star height fills the leftover space; when hidden, Auto shrinks the row to
        // fit its content.
        LastRowHeight = value ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;
    }
}
