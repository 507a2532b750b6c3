/*
 * Handles messenger messages for the role-editing wizard page, keeping the global and
 * private-premises role view models and the wizard's page sequence in step with changes made
 * elsewhere. Time zone messages are pushed into linked roles and marked through WasHandeled so the
 * sender can tell whether any role took them. User and premises change messages look up the user,
 * select the matching role and queue a configuration step after the current page. Banner messages
 * toggle entries in a local collection.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Exceptions;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using dalbeNia.wpf.IxneZo.Messages;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class EditUserRolesViewModel : IxneZoWizardPageBase, IDisposable
    {
        #region ObservableFields

        /// <summary>
        /// Works as a toggle set: a message already present is removed, an absent one added, so the
        /// same message arriving twice cancels out.
        /// </summary>
        private ObservableCollection<BannerVisibilityMessage> _bannerVisibilities = [];
        [ObservableProperty] private SpecialGuidsDto? _specialGuids;
        [ObservableProperty] private SpecialUserRolesViewModel _specialGlobalRoles = new();
        [ObservableProperty] private SpecialUserRolesViewModel _specialPrivatePremisesRoles = new();

        #endregion

        #region IsPropertyChanged

        /// <summary>
        /// True when any of the dirty flags is set or at least one linked role id has been modified
        /// directly.
        /// </summary>
        [EditableCheck]
        public bool IsChanged => _isGlobalDirtyForLog || _isSpecialGlobalDirtyForLog || _isSpecialPremisesDirtyForLog || _isLinkNodeMovementDirty || _directlyModifiedLinkedRoleIds.Count > 0;

        #endregion

        #region Events

        private void OnPrivatePremisesSelectedTimeZoneChangedMessage(object recipient, PrivatePremisesSelectedTimeZoneChangedMessage message)
        {
            // Takes the first branch only when the special global role is not among the message's
            // linked roles.
            if (message.LinkedUserRoles.Contains(SpecialGlobalRoles.Id) == false)
            {
                // While this page is not selected, the message is marked handled with no change.
                if (IsSelected == false)
                {
                    message.WasHandeled = true;
                    return;
                }

                // Leaves out the two special role view models so the time zone is never pushed
                // into them here.
                var allOtherControls = GlobalRoles.Except([SpecialGlobalRoles])
                    .Concat(PrivatePremisesRoles.Except([SpecialPrivatePremisesRoles]))
                    .ToList();

                var linkedRoleViewModel = allOtherControls
                    .FirstOrDefault(x => message.LinkedUserRoles.Contains(x.Id));

                // Only the first matching role gets the zone, and the loop below still runs
                // afterwards.
                if (linkedRoleViewModel is not null)
                {
                    linkedRoleViewModel.SelectedTimeZone = message.SelectedTimeZone;
                    message.WasHandeled = true;
                }

                // The first control with any selected linked or up-linked role takes the zone and
                // the method returns, so later controls are untouched. For example, if control A
                // lists role X in LinkedRoles and X is selected, only A is updated.
                foreach (var control in allOtherControls)
                {
                    var isAnyLinkedRoleSelected = control.LinkedRoles.Any(linkedRoleId => GetControlById(linkedRoleId)?.IsSelected == true);
                    var isUpLinkedRoleSelected = control.UpLinks.Any(x => GetControlById(x)?.IsSelected == true);

                    if (isAnyLinkedRoleSelected == false && isUpLinkedRoleSelected == false)
                    {
                        continue;
                    }

                    control.SelectedTimeZone = message.SelectedTimeZone;
                    message.WasHandeled = true;
                    return;
                }

                // Reached with WasHandeled still false only when no linked role matched and no
                // control qualified in the loop.
                if (message.WasHandeled == false)
                {
                    SetTimeZoneOnSelectedControl(message.SelectedTimeZone);
                }
            }
            else
            {
                // With the special global role unselected, the message is reported handled and
                // nothing changes.
                if (SpecialGlobalRoles.IsSelected == false)
                {
                    message.WasHandeled = true;
                    return;
                }

                //This will simply set and forget to allow all linked roles to update
                foreach (var globalRole in GlobalRoles.Except([SpecialGlobalRoles]).ToList())
                {
                    globalRole.SelectedTimeZone = message.SelectedTimeZone;
                }

                foreach (var privatePremiseRole in PrivatePremisesRoles.Except([SpecialPrivatePremisesRoles]).ToList())
                {
                    privatePremiseRole.SelectedTimeZone = message.SelectedTimeZone;
                }

                message.WasHandeled = true;
            }
        }
        /// <summary>
        /// Any exception from the lookups, from the wizard calls or from First finding no matching
        /// role is caught and discarded without notice.
        /// </summary>
        private async void OnEditingRoleChanged(object recipient, EditingUserRoleChangedMessage message)
        {
            try
            {
                var connectionString = settingsBroker.SelectedUserSchema.ConnectionString;
                var user = await usersService.GetUser(message.UserId, connectionString);
                var globalModulations = (await usersService.AllModulationsForSpecifiedUserRole(user.UserRoleId, Guid.Empty, connectionString));

                // Wizard pages and selection change only when the lookup returns a value.
                if (globalModulations.IsSome == true)
                {
                    if (wizardService is not null)
                    {
                        await wizardService.RemoveWizardPages(t => t is WizardPrivatePremisesSelectionView);
                        await wizardService.AfterCurrentPageMove(new Messages.ConfigureUserWithUserRoleIdEvent(user.UserRoleId));
                    }

                    HandleSelectedChange(GlobalRoles.First(x => x.Id == user.UserRoleId));
                }
            }
            catch
            {
            }
        }

        private async void OnPrivatePremisesSelectionChangedMessage(object recipient, PrivatePremisesSelectionChangedMessage message)
        {
            var connectionString = settingsBroker.SelectedUserSchema.ConnectionString;
            var oUser = await usersService.GetUser(message.UserId, connectionString);

            // An unspecified lookup result ends the handler quietly, while a specified result
            // without a value throws below.
            if (!oUser.IsSpecified)
            {
                return;
            }

            var user = oUser.Value;

            if (!oUser.IsSome)
            {
                throw new EntityNotFoundException(typeof(User), user.UserRoleId);
            }

            // Here the role is selected before the wizard pages change, the reverse of the order
            // in OnEditingRoleChanged.
            HandleSelectedChange(PrivatePremisesRoles.First(x => x.Id == user.UserRoleId));

            await wizardService.RemoveWizardPages(t => t is WizardPrivatePremisesSelectionView);
            await wizardService.AfterCurrentPageMove(new Messages.ConfigureUserWithUserRoleIdEvent(user.UserRoleId));
        }

        private void ReceiveBannerVisibilityMessage(object receiver, BroadcastBannerVisibilityMessage e)
        {
            // Each entry in a batch toggles on its own, so a batch holding the same message twice
            // leaves the collection as it was.
            foreach (var message in e.Messages)
            {
                if (_bannerVisibilities.Contains(message))
                {
                    _bannerVisibilities.Remove(message);
                    continue;
                }

                _bannerVisibilities.Add(message);
            }
        }


        #endregion
    }
}
