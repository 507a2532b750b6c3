/*
 * Reacts to messenger notifications on the edit-user-keys wizard page. Role and private-premise
 * selection messages update the selected roles and phone key source items, and private-premise
 * messages also record the premise's linked roles. Key source item messages add or remove one role
 * on the phone key or on matching key fob and K5 key containers.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Domain.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
    {
        #region Message handlers
        private async void RoleSelectionChangedMessageHandler(object recipient, RoleSelectionChangedMessage parameters)
        {
            // While the page is refreshing, selection messages are ignored so that repopulating
            // the lists does not feed back into the selection state.
            if (_isRefreshing)
                return;

            // Administrator role selections change nothing here; only other roles reach the
            // update.
            if (parameters.IsAdministratorRole)
                return;
            else
                await this.UpdateSelectedRolesAndPhoneKeySourceItems(parameters.RoleId, parameters.IsSelected);
        }

        private async void PrivatePremisesSelectionChangedMessageHandler(object recipient, PrivatePremisesSelectionChangedMessage parameters)
        {
            if (_isRefreshing)
                return;

            await this.UpdateSelectedRolesAndPhoneKeySourceItems(parameters.PrivatePremiseRoleId, parameters.IsSelected);
            // A copy of the linked roles is stored under the premise role id; selecting the same
            // premise again overwrites the entry, and deselecting drops it.
            if (parameters.IsSelected)
                _privatePremiseLinkedRoles[parameters.PrivatePremiseRoleId] = parameters.LinkedUserRoles.ToList();
            else
                _privatePremiseLinkedRoles.Remove(parameters.PrivatePremiseRoleId);
        }

        private async void SelectedPhoneKeySourceItemsChangedMessageHandler(object recipient, SelectedPhoneKeySourceItemsChangedMessage parameters)
        {
            if (parameters.Remove)
            {
                // The phone key is matched by KeyId first; only when it does not match are the fob
                // and K5 containers searched.
                if (this.PhoneKeySourceItemContainerViewModel.KeyId == parameters.KeyId)
                {
                    var role = this.SelectedPhoneKeyRoles.FirstOrDefault(x => x.Id == parameters.RoleId);

                    if (role != null)
                        this.SelectedPhoneKeyRoles.Remove(role);                   
                }
                else
                {
                    // Every container whose KeyId matches is updated, not just the first.
                    foreach (var container in this.KeyFobItemContainerViewModels.Concat(this.K5KeyItemContainerViewModels))
                    {
                        if (container.KeySourceItemContainerViewModel.KeyId != parameters.KeyId)
                            continue;

                        var role = container.SelectedRoles.FirstOrDefault(x => x.Id == parameters.RoleId);

                        if (role != null)
                            container.SelectedRoles.Remove(role);
                    }
                }
            }
            else
            {
                // The role is fetched once before choosing a target. The Id checks below keep a
                // repeated add message from inserting the same role twice.
                var role = await this.GetRole(parameters.RoleId);

                if (this.PhoneKeySourceItemContainerViewModel.KeyId == parameters.KeyId)
                {
                    if (this.SelectedPhoneKeyRoles.All(x => x.Id != role.Id))
                        this.SelectedPhoneKeyRoles.Add(role);
                }
                else
                {
                    foreach (var container in this.KeyFobItemContainerViewModels.Concat(this.K5KeyItemContainerViewModels))
                    {
                        if (container.KeySourceItemContainerViewModel.KeyId != parameters.KeyId)
                            continue;

                        if(container.SelectedRoles.All(x => x.Id != role.Id))
                            container.SelectedRoles.Add(role);
                    }
                }
            } 
        }
        #endregion
    }
}
