/*
 * Applies a role toggle to the user's keys. Selecting fetches the role, records it once in
 * AllSelectedRoles and adds it to the phone and fob keys; deselecting drops it from the list and
 * from both key kinds by id. Nothing happens without a UserId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
    public async Task SetPhoneKeyRoleSelectedAsync(Guid roleId, bool isSelected)
    {
        var userId = UserId;

        if (!userId.HasValue)
        {
            return;
        }

        if (isSelected)
        {
            // The selection is ignored when no phone key is selected and both fob and K5 lists are
            // empty, so nothing is recorded.
            if (!IsPhoneKeySelected && KeyFobItemContainerViewModels.Count == 0 && K5KeyItemContainerViewModels.Count == 0)
            {
                return;
            }

            var role = await GetRoleByRoleId(roleId);

            if (AllSelectedRoles.All(x => x.YRoleId != roleId))
            {
                AllSelectedRoles.Add(role);
            }

            await AddPhoneKeyRoles(role);
            await AddFobKeyRoles(role);
        }
        else
        {
            var selectedRole = AllSelectedRoles.FirstOrDefault(x => x.YRoleId == roleId);

            if (selectedRole is not null)
            {
                AllSelectedRoles.Remove(selectedRole);
            }

            RemovePhoneKeyRoles(roleId);
            RemoveFobRoles(roleId);
        }
    }
}
