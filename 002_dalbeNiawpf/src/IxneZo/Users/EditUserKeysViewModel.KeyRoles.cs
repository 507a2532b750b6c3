/*
 * Decides which roles go on which kind of key (phone, key fob or K5 key) and builds a short lock
 * summary text for a set of roles. A role added for a fob goes into the first key fob container
 * with fewer than two roles, or the first K5 container with no role. When no container has room,
 * one is created through the add commands. Removal searches both container lists and the phone
 * container, and clears the matching source item and role. OnSelectedPhoneKeySourceItemsChanged
 * handles the same message type that SelectPhoneKeys sends, marking the matching key source item
 * selected.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using JaldaTra.Shared.Roles;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.Premises;
using JaldaTra.Shared.Keys;
using System.Collections.Generic;
using System.Text;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
    {
        private void SelectPhoneKeys()
        {
            // Preselection happens only while no phone key role is chosen yet; once any exists,
            // the user's choice is left alone.
            if (SelectedPhoneKeyRoles.Any())
            {
                return;
            }

            // Only items with a non-empty role id are considered. When the phone container is
            // null, the loop runs but adds nothing.
            using (var enumerator = KeySourcesControlViewModel.KeySourceItems.Where(x => x.RoleId != Guid.Empty).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    if (PhoneKeySourceItemContainerViewModel is not null)
                    {
                        // An item is added only if no item with the same role id is already in the
                        // container, so repeated calls do not add duplicates.
                        if (PhoneKeySourceItemContainerViewModel.SelectedKeyItems.All(x => x.RoleId !=  item.RoleId))
                        {
                            PhoneKeySourceItemContainerViewModel.SelectedKeyItems.Add(item);
                            // Each added item sends one message carrying its role id, the phone
                            // container's key id and false.
                            _messenger.Send(new SelectedPhoneKeySourceItemsChangedMessage(item.RoleId, PhoneKeySourceItemContainerViewModel.KeyId, false));
                        }
                    }
                }
            }
        }

        private async Task UpdateSelectedRolesAndPhoneKeySourceItems(Guid roleId, bool isSelected)
        {
            if (!isSelected)
            {
                // Unticking runs only on deselection. The null-forgiving operator means a role id
                // with no matching source item throws here rather than being skipped.
                KeySourcesControlViewModel.KeySourceItems.FirstOrDefault(x => x.RoleId == roleId)!.IsSelected = false;
            }

            // The phone container's item for the role is removed whether the role was selected or
            // deselected.
            if(PhoneKeySourceItemContainerViewModel.SelectedKeyItems.FirstOrDefault(x => x.RoleId == roleId) is KeySourceItem keySourceItem)
            {
                PhoneKeySourceItemContainerViewModel.SelectedKeyItems.Remove(keySourceItem);
            }
        }

        private async Task AddPhoneKeyRoles(RoleWithValidityPeriod role)
        {
            // No await is used, so the method completes synchronously.
            SelectedPhoneKeyRoles.Add(role);
        }

        private async Task AddFobKeyRoles(RoleWithValidityPeriod role)
        {
            // The fob flag is set for every role type, including types that match neither case
            // below.
            IsKeyFobSelected = true;

            switch(role.Type)
            {
                case RoleType.KeyFobRole:
                    // A key fob holds at most two roles. For example, with containers holding 2
                    // and 1 roles, the second one is chosen and then holds 2.
                    var targetKeyFobItemContainer = KeyFobItemContainerViewModels.FirstOrDefault(x => x.SelectedRoles.Count < 2);

                    if (targetKeyFobItemContainer is null)
                    {
                        // AddNewKeyFobControl creates a container only when none has room, so the
                        // repeated lookup then finds the new empty one.
                        await AddNewKeyFobControl();
                        targetKeyFobItemContainer = KeyFobItemContainerViewModels.FirstOrDefault(x => x.SelectedRoles.Count < 2);
                    }

                    targetKeyFobItemContainer!.SelectedRoles.Add(role);
                    break;
                case RoleType.K5KeyRole:
                    // A K5 key holds a single role, so only a container with no role can take this
                    // one.
                    var targetK5KeyItemContainer = K5KeyItemContainerViewModels.FirstOrDefault(x => x.SelectedRoles.Count < 1);

                    if(targetK5KeyItemContainer is null)
                    {
                        await AddNewK5KeyControl();
                        targetK5KeyItemContainer = K5KeyItemContainerViewModels.FirstOrDefault(x => x.SelectedRoles.Count < 1);
                    }

                    targetK5KeyItemContainer!.SelectedRoles.Add(role);
                    break;
            }
        }

        private void RemoveFobRoles(Guid roleId)
        {
            // Fob and K5 containers are handled alike. Containers that ShouldIgnoreAddRemoveRoles
            // flags are left untouched.
            foreach (var keyFobItemContainer in KeyFobItemContainerViewModels.Concat(K5KeyItemContainerViewModels))
            {
                if(ShouldIgnoreAddRemoveRoles(keyFobItemContainer))
                {
                    continue;
                }

                // A container whose source container is null yields a null item and is skipped. A
                // role is therefore removed only from containers that also hold its source item.
                var keySourceItem = keyFobItemContainer.KeySourceItemContainerViewModel?.SelectedKeyItems.FirstOrDefault(x => x.RoleId == roleId);

                if(keySourceItem is null)
                {
                    continue;
                }

                if(keyFobItemContainer.KeySourceItemContainerViewModel is not null)
                {
                    keyFobItemContainer.KeySourceItemContainerViewModel.SelectedKeyItems.Remove(keySourceItem);
                }

                // The role is matched by its Id, while the source item above is matched by RoleId;
                // both refer to the same role id.
                var role = keyFobItemContainer.SelectedRoles.FirstOrDefault(x => x.Id == roleId);

                if(role is not null)
                {
                    keyFobItemContainer.SelectedRoles.Remove(role);
                }
            }
        }

        /// <summary>
        /// Removes the role from SelectedPhoneKeyRoles, and its item from the phone container when
        /// the container still holds one.
        /// </summary>
        private void RemovePhoneKeyRoles(Guid roleId)
        {
            if(PhoneKeySourceItemContainerViewModel?.SelectedKeyItems.FirstOrDefault(x => x.RoleId == roleId) is KeySourceItem keySourceItem)
            {
                PhoneKeySourceItemContainerViewModel?.SelectedKeyItems.Remove(keySourceItem);
            }

            // The role leaves SelectedPhoneKeyRoles even when the container held no item for it.
            // An id not in the list changes nothing.
            var role = SelectedPhoneKeyRoles.FirstOrDefault(x => x.Id == roleId);

            if (role is null)
            {
                return;
            }

            SelectedPhoneKeyRoles.Remove(role);
        }

        private void OnSelectedPhoneKeySourceItemsChanged(object? sender, SelectedPhoneKeySourceItemsChangedMessage parameters)
        {
            // Unknown role ids are ignored. This handler only ever sets IsSelected to true;
            // unticking happens in UpdateSelectedRolesAndPhoneKeySourceItems.
            var role = KeySourcesControlViewModel.KeySourceItems.FirstOrDefault(x => x.RoleId == parameters.RoleId);

            if (role is null)
            {
                return;
            }

            role.IsSelected = true;
        }

        [RelayCommand]
        private async Task AddNewK5KeyControl()
        {
            // The K5 flag is set even when an existing empty container is reused and nothing new
            // is added.
            IsK5KeySelected = true;
            var keyItemContainerViewModel = K5KeyItemContainerViewModels.FirstOrDefault(x => x.SelectedRoles.Count < 1);
            // An existing container with no role is reused, so at most one empty K5 container
            // exists at a time through this command.
            if (keyItemContainerViewModel is not null)
                return;

            // The increment is overwritten at the end with the list count, so K5KeyCount finishes
            // equal to the number of containers.
            K5KeyCount++;
            var view = new KeyFobs.KeyFobItemContainer(KeyType.K5Key);
            // The view creates its own view model as its DataContext. The view model is
            // initialized before it is subscribed to and added to the list.
            var viewModel = view.DataContext as KeyFobItemContainerViewModel;

            await viewModel.InitializeAsync();

            viewModel.RemoveRequested += K5KeyItemContainerViewModelOnRemoveRequested;
            K5KeyItemContainerViewModels.Add(viewModel);
            K5KeyCount = K5KeyItemContainerViewModels.Count;
        }

        private void K5KeyItemContainerViewModelOnRemoveRequested(object? sender, EventArgs e)
        {
            if (sender is KeyFobItemContainerViewModel viewModel)
            {
                // Unsubscribing drops the removed view model's reference back to this page.
                viewModel.RemoveRequested -= K5KeyItemContainerViewModelOnRemoveRequested;
                K5KeyItemContainerViewModels.Remove(viewModel);
                K5KeyCount = K5KeyItemContainerViewModels.Count;
                // Removing the last K5 container clears the flag, so the K5 option shows as
                // unselected again.
                if (K5KeyCount == 0)
                    IsK5KeySelected = false;
            }
        }

        [RelayCommand]
        private async Task AddNewKeyFobControl()
        {
            IsKeyFobSelected = true;

            // Only a fob container with fewer than two roles counts as having room; if one exists,
            // no new container is made.
            var keyItemContainerViewModel = KeyFobItemContainerViewModels.FirstOrDefault(x => x.SelectedRoles.Count < 2);

            if(keyItemContainerViewModel is not null) 
                return;

            KeyFobCount++;
            var view = new KeyFobs.KeyFobItemContainer(KeyType.KeyFob);
            var viewModel = view.DataContext as KeyFobItemContainerViewModel;

            await viewModel.InitializeAsync();

            viewModel.RemoveRequested += KeyFobItemContainerViewModelOnRemoveRequested;
            KeyFobItemContainerViewModels.Add(viewModel);
            // As with K5 keys, the count is reset from the list so it matches the number of fob
            // containers.
            KeyFobCount = KeyFobItemContainerViewModels.Count;

        }

        private void KeyFobItemContainerViewModelOnRemoveRequested(object? sender, EventArgs e)
        {
            if(sender is KeyFobItemContainerViewModel viewModel)
            {
                viewModel.RemoveRequested -= KeyFobItemContainerViewModelOnRemoveRequested;
                KeyFobItemContainerViewModels.Remove(viewModel);
                KeyFobCount = KeyFobItemContainerViewModels.Count;

                // Removing the last fob container clears the fob flag.
                if (KeyFobCount == 0)
                    IsKeyFobSelected = false;
            }
        }


        /// <summary>
        /// Returns "All locks" when there are no roles, or when none of the roles' premises ids is
        /// found among the private premises names.
        /// </summary>
        private async Task<string> GetLocksSummary(List<RoleWithValidityPeriod> roles)
        {
            if (roles.Count == 0)
                return "All locks";


            // The names of the roles' private premises by id; the lookup answers private premises
            // only, so ids of other premises find no name.
            var premises = (await _privatePremiseQueries.GetDevicesByIds(roles.SelectMany(x => x.Premises)))
                .DistinctBy(x => x.Id)
                .ToDictionary(x => x.Id, x => x.Name);



            var sb = new StringBuilder();

            // Roles without premises take no part in the grouping and add no names.
            var rolesWithLocks = roles
                .Where(x => x.Premises.Any())
                .ToList();

            // These are the distinct premises ids that have a private premises name, drawn from
            // every role with premises.
            var allPrivatePremisesIds = rolesWithLocks
                .SelectMany(x => x.Premises)
                .Where(x => premises.ContainsKey(x))
                .Distinct()
                .ToList();

            // Roles are grouped by how many of their premises ids are in the known set,
            // and the groups are taken from the highest key down. That decides which premises name
            // leads the summary. GroupBy and OrderByDescending both keep input order, so roles
            // with equal keys stay in the order they were given.
            var groupedPrivatePremisesIds = rolesWithLocks
                .GroupBy(x => allPrivatePremisesIds.Intersect(x.Premises).Count())
                .OrderByDescending(x => x.Key)
                .SelectMany(x => x.ToList())
                .SelectMany(x => x.Premises)
                .Where(x => premises.ContainsKey(x))
                .Distinct()
                .ToList();

            // Worked example: role A has known premises p1 and p2, and role B has known p3. A
            // falls in group 2 and B in group 1, giving p1, p2, p3, so the text is the name of p1
            // followed by " (+ 2 more)".
            var noOfPremises = groupedPrivatePremisesIds.Count;

            // When every premises id lacks a private name, the summary reads the same as for no
            // roles.
            if (noOfPremises == 0)
                return "All locks";

            // The first id comes from the role group with the most known premises, so that
            // premises names the summary.
            sb.Append(premises[groupedPrivatePremisesIds[0]]);

            if (noOfPremises > 1)
                sb.Append($" (+ {noOfPremises - 1} more)");

            return sb.ToString();
        }
    }
}
