/*
 * A summary wizard page that sets its user guide to the administrator roles guide when
 * constructed.
 */
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;

public class ManageAdministratorRolesSummaryPageViewModel : IxneZoSummaryPageViewModel
{
 public ManageAdministratorRolesSummaryPageViewModel()
 {
  UserGuide = UserInterfaceConstants.AdministratorRolesWizardUserGuide;
 }
}
