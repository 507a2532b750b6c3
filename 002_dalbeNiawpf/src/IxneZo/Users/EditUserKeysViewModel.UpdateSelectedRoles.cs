/*
 * Rebuilds the wizard's role selection and per-key role assignments after the chosen role ids
 * change, then refreshes the key collection views and the access-point summary. Without a UserId,
 * every id is queried and the roles added since the last selection are appended to the phone key
 * and to each key fob and K5 key. With a UserId, combined-share roles are taken from
 * RoleInformationForCombinedShares, queried roles give way to matching original assignments, and
 * each key's roles are recomputed from the key source items still selected on it. In both
 * branches, selected items that IsReplacedKeySourceItem reports as replaced are removed before any
 * roles are added or recomputed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Castle.Core.Logging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using PhoneNumbers;
using JaldaTra.Shared;
using System.Collections;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
    {
        private async Task UpdateSelectedRolesAsync(IEnumerable<Guid> roleIds)
        {
            Guid? userId = this.UserId;
            if (!userId.HasValue)
            {
                IEnumerable<KeyRole> previousSelectedRoles = this.AllSelectedRoles;
                // An empty roleIds clears the phone key flag, and any id sets it.
                this.IsPhoneKeySelected = roleIds.Any();
                List<KeyRole> selectedRoles = (await this._roleQueries.GetRolesAsync(roleIds)).ToList();
                // Overridden validity periods are applied before key source items are built, and
                // the same _overriddenValidityPeriods goes to the helper so the roles and the
                // items agree.
                selectedRoles = this.ApplyOverriddenValidityPeriods(selectedRoles);
                this.AllSelectedRoles = ObservableCollectionMappers.ToObservableCollection(selectedRoles);
                // This Except query is deferred, so each loop below that reads addedRoles runs it
                // again with KeyRole's equality.
                IEnumerable<KeyRole> addedRoles = this.AllSelectedRoles.Except(previousSelectedRoles);
                var keySourceItems = this._keySourceItemHelper.CreateKeySourceItems(this.AllSelectedRoles, this._overriddenValidityPeriods);
                // Clearing first keeps items built from the earlier selection from staying next to
                // the new ones.
                this.KeySourcesControlViewModel.KeySourceItems.Clear();
                this.KeySourcesControlViewModel.AddKeySourceItems(keySourceItems);

                // ToList takes a snapshot before the loop removes items, because removing from a
                // collection while its Where query is still enumerating it would break the
                // enumeration.
                foreach (KeySourceItem keySourceItem in this.PhoneKeySourceItemContainerViewModel.SelectedKeyItems.Where(item => this.IsReplacedKeySourceItem(item, keySourceItems)).ToList())
                    this.PhoneKeySourceItemContainerViewModel.SelectedKeyItems.Remove(keySourceItem);
                foreach (KeyRole role in this.SelectedPhoneKeyRoles.Where(this.IsReplacedPhoneKeyRole).ToList())
                    this.SelectedPhoneKeyRoles.Remove(role);
                foreach (KeyRole role in addedRoles ?? Array.Empty<KeyRole>())
                    this.SelectedPhoneKeyRoles.Add(role);
                // Only the items that IsPhoneKeySourceItem accepts are handed to the phone
                // container.
                await this.PhoneKeySourceItemContainerViewModel.PopulateSelectedKeySourceItems(keySourceItems.Where(this.IsPhoneKeySourceItem));

                // The fob count is synced to the number of fob containers before they are walked.
                this.KeyFobCount = this.KeyFobItemContainerViewModels.Count;
                foreach (KeyFobItemContainerViewModel keyFob in this.KeyFobItemContainerViewModels)
                {
                    foreach (KeySourceItem keySourceItem in keyFob.KeySourceItemContainerViewModel.SelectedKeyItems.Where(item => this.IsReplacedKeySourceItem(item, keySourceItems)).ToList())
                        keyFob.KeySourceItemContainerViewModel.SelectedKeyItems.Remove(keySourceItem);
                    foreach (KeyRole role in keyFob.SelectedRoles.Where(this.IsReplacedKeyFobRole).ToList())
                        keyFob.SelectedRoles.Remove(role);
                    foreach (KeyRole role in addedRoles ?? Array.Empty<KeyRole>())
                        keyFob.SelectedRoles.Add(role);
                    // Each fob receives only the key source items that IsKeySourceItemOfKey ties
                    // to that fob.
                    IEnumerable<KeySourceItem> keyFobItems = keySourceItems.Where(item => this.IsKeySourceItemOfKey(item, keyFob));
                    await (keyFob?.KeySourceItemContainerViewModel?.PopulateSelectedKeySourceItems(keyFobItems) ?? Task.CompletedTask);
                }

                // The K5 keys follow the same prune, add and populate steps as the key fobs.
                this.K5KeyCount = this.K5KeyItemContainerViewModels.Count;
                foreach (KeyFobItemContainerViewModel k5Key in this.K5KeyItemContainerViewModels)
                {
                    foreach (KeySourceItem keySourceItem in k5Key.KeySourceItemContainerViewModel.SelectedKeyItems.Where(item => this.IsReplacedKeySourceItem(item, keySourceItems)).ToList())
                        k5Key.KeySourceItemContainerViewModel.SelectedKeyItems.Remove(keySourceItem);
                    foreach (KeyRole role in k5Key.SelectedRoles.Where(this.IsReplacedK5KeyRole).ToList())
                        k5Key.SelectedRoles.Remove(role);
                    foreach (KeyRole role in addedRoles ?? Array.Empty<KeyRole>())
                        k5Key.SelectedRoles.Add(role);
                    IEnumerable<KeySourceItem> k5KeyItems = keySourceItems.Where(item => this.IsKeySourceItemOfKey(item, k5Key));
                    await (k5Key?.KeySourceItemContainerViewModel?.PopulateSelectedKeySourceItems(k5KeyItems) ?? Task.CompletedTask);
                }
            }
            else
            {
                IEnumerable<Guid> sharedRoleIds = this.RoleInformationForCombinedShares.Select(o => o.Id).Where(roleIds.Contains);
                IEnumerable<Guid> notSharedRoleIds = roleIds.Where(id => !sharedRoleIds.Contains(id));
                IEnumerable<KeyRole> queriedRoles = await this._roleQueries.GetRolesAsync(notSharedRoleIds);
                List<KeyRole> roles = queriedRoles.ToList();
                // A queried role is replaced by the originally assigned instance that
                // IsOriginalAssignment matches, so the existing assignment data is kept.
                for (int i = 0; i < roles.Count; i++)
                {
                    KeyRole originalRole = this.OriginallyAssignedRoles.FirstOrDefault(o => this.IsOriginalAssignment(o, roles[i]));
                    if (originalRole != null)
                        roles[i] = originalRole;
                }

                roles.AddRange(this.RoleInformationForCombinedShares.Where(r => sharedRoleIds.Contains(r.Id)));
                roles = this.ApplyOverriddenValidityPeriods(roles);
                // Here the existing AllSelectedRoles instance is cleared and refilled, while the
                // other branch assigns a new collection.
                this.AllSelectedRoles.Clear();
                foreach (KeyRole role in roles)
                    this.AllSelectedRoles.Add(role);

                var keySourceItems = this._keySourceItemHelper.CreateKeySourceItems(roles, this._overriddenValidityPeriods);
                this.KeySourcesControlViewModel.KeySourceItems.Clear();
                this.KeySourcesControlViewModel.AddKeySourceItems(keySourceItems);

                // When the phone container is null, the fallback empty list makes the removal loop
                // do nothing.
                List<KeySourceItem> replacedPhoneItems = this.PhoneKeySourceItemContainerViewModel?.SelectedKeyItems.Where(item => this.IsReplacedKeySourceItem(item, keySourceItems)).ToList() ?? new List<KeySourceItem>();
                foreach (KeySourceItem keySourceItem in replacedPhoneItems)
                    this.PhoneKeySourceItemContainerViewModel.SelectedKeyItems.Remove(keySourceItem);

                IEnumerable<KeyRole> phoneKeyRoles = this.PhoneKeySourceItemContainerViewModel?.SelectedKeyItems.SelectMany(item => this.GetRolesOfKeySourceItem(item, roles));
                this.SelectedPhoneKeyRoles.Clear();
                foreach (KeyRole role in phoneKeyRoles ?? Array.Empty<KeyRole>())
                    this.SelectedPhoneKeyRoles.Add(role);

                foreach (KeyFobItemContainerViewModel keyFob in this.KeyFobItemContainerViewModels)
                {
                    // Keys that ShouldIgnoreAddRemoveRoles flags keep both their selected items
                    // and their roles unchanged.
                    if (ShouldIgnoreAddRemoveRoles(keyFob))
                        continue;
                    foreach (KeySourceItem keySourceItem in keyFob.KeySourceItemContainerViewModel.SelectedKeyItems.Where(item => this.IsReplacedKeySourceItem(item, keySourceItems)).ToList())
                        keyFob.KeySourceItemContainerViewModel.SelectedKeyItems.Remove(keySourceItem);
                    // Roles are rebuilt from the fob's remaining items, so a role with no selected
                    // item left drops out when UpdateRoles applies the result.
                    IEnumerable<KeyRole> updatedRoles = keyFob.KeySourceItemContainerViewModel.SelectedKeyItems.SelectMany(item => this.GetRolesOfKeySourceItem(item, roles));
                    keyFob.UpdateRoles(updatedRoles);
                }

                // The K5 keys follow the same skip, prune and recompute steps as the key fobs.
                foreach (KeyFobItemContainerViewModel k5Key in this.K5KeyItemContainerViewModels)
                {
                    if (ShouldIgnoreAddRemoveRoles(k5Key))
                        continue;
                    foreach (KeySourceItem keySourceItem in k5Key.KeySourceItemContainerViewModel.SelectedKeyItems.Where(item => this.IsReplacedKeySourceItem(item, keySourceItems)).ToList())
                        k5Key.KeySourceItemContainerViewModel.SelectedKeyItems.Remove(keySourceItem);
                    IEnumerable<KeyRole> updatedRoles = k5Key.KeySourceItemContainerViewModel.SelectedKeyItems.SelectMany(item => this.GetRolesOfKeySourceItem(item, roles));
                    k5Key.UpdateRoles(updatedRoles);
                }
            }

            // The default views are fetched again after both branches, so bindings see the current
            // fob and K5 collections.
            this.KeyFobControlsCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(this.KeyFobItemContainerViewModels);
            this.K5KeyControlsCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(this.K5KeyItemContainerViewModels);
            // The summary is built from the phone key roles alone, after both branches have
            // settled them.
            string accessPointsSummary = await this.GetLocksSummary(this.SelectedPhoneKeyRoles.ToList());
            this.AccessPointsSummary = accessPointsSummary;
        }
    }
}
