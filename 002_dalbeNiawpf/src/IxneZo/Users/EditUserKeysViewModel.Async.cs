/*
 * Adds a role to the selected roles of the key fob and K5 key containers, or of the phone key, and
 * rebuilds their key source items from the whole selection together with the overridden validity
 * periods. It also writes a bulleted text summary of each role's access points and sets
 * AccessPointsCount.
 */
using System;
using System.Linq;
using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using JaldaTra.Application.Roles;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Shared;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Users;
using dalbeNia.wpf.IxneZo.Devices;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
    private async Task MigrateRolesToKeySourceItemContainers(RoleModel role)
    {
        foreach (var container in KeyFobItemContainerViewModels.Concat(
            K5KeyItemContainerViewModels))
        {
            // Containers for which ShouldIgnoreAddRemoveRoles is true keep their roles and items
            // unchanged.
            if (ShouldIgnoreAddRemoveRoles(container)) continue;

            // Matching by Id means a role already selected is not added twice.
            if (container.SelectedRoles.All(a => a.Id != role.Id))
            {
                container.SelectedRoles.Add(role);
            }

            var keySourceItems = _keySourceItemHelper.CreateKeySourceItems(container.SelectedRoles, _overriddenValidityPeriods);

            container.KeySourceItemContainerViewModel?.AddKeySourceItems(keySourceItems, false);
        }
    }

    private async Task RemoveFormRolesFromKeySourceItemsMV(RoleModel role)
    {
        // Without a selected phone key, this method does nothing.
        if (!IsPhoneKeySelected)
        {
            return;
        }

        if (SelectedPhoneKeyRoles.All(a => a.Id != role.Id))
        {
            SelectedPhoneKeyRoles.Add(role);
        }

        var keySourceItems = _keySourceItemHelper.CreateKeySourceItems(SelectedPhoneKeyRoles, _overriddenValidityPeriods);
        PhoneKeySourceItemContainerViewModel?.AddKeySourceItems(keySourceItems, true);
    }

    private async Task<string> GetSelectedRolesAsString(List<RoleModel> roles)
    {
        var accessPoints = new StringBuilder();

        foreach (var role in roles)
        {
            // A role with no access points gets neither a heading nor any lines.
            if (!role.GetAccessPoints().Any())
            {
                continue;
            }

            var roleName = await GetRoleName(role);

            // The count in the heading includes access points that share an Id, but the list below
            // names only one per Id. For example, three access points where two share an Id give
            // "(3)" over two lines.
            accessPoints.AppendLine($"●    {CommonStrings.Source}: {roleName} ({role.GetAccessPoints().Count})");

            // This set is created again for each role, so duplicates are only dropped within one
            // role.
            var roleIds = new List<Guid>();

            foreach (var key in role.GetAccessPoints().Where(a => !roleIds.Contains(a.Id)))
            {
                accessPoints.AppendLine($"     ●    {key.Name}");
                roleIds.Add(key.Id);
            }
        }

        // This counts the access points listed above, once under each role that lists them.
        AccessPointsCount = roles.Sum(r => r.GetAccessPoints().Select(a => a.Id).Distinct().Count());

        return accessPoints.ToString();
    }
}
