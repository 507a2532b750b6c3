/*
 * Edits a tenant user's roles and key access inside a wizard page. The constructor sets up the
 * key-fob admin control and builds the selection rows, and GetProcessor chooses create or edit
 * mode and builds the rows again for the current user. LoadSelectionProviders keeps role,
 * separator and phone items from the existing KeySeriesSelectItemRows and
 * PhoneSeriesSelectItemRows, reloads the rows from the providers, and appends the phone rows to
 * the key rows, so both lists share those row objects. SaveStepChanges reads these rows to save
 * roles, key removals and the phone key through command handlers, and SaveModelData reports the
 * outcome.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using FluentResults;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
    {
        #region Overridden methods

        /// <summary>
        /// Resets the delete and clear flags on every matched key and builds KeySelectionResult
        /// from the rows. It then runs the role handler, the key handler and the phone handlers in
        /// that order against a freshly loaded user.
        /// </summary>
        protected override void SaveStepChanges()
        {
            base.SaveStepChanges();

            // LoadSelectionProviders appends the phone rows to KeySeriesSelectItemRows, so this
            // loop also covers phone-row matches, and the next loop resets them again.
            foreach (var item in KeySeriesSelectItemRows.SelectMany(row => row.Items).SelectMany(i => i.KeysMatch))
            {
                item.IsKeyFobDeleted = false;
                item.IsKeyFobCleared = false;
            }

            foreach (var item in PhoneSeriesSelectItemRows.SelectMany(row => row.Items).SelectMany(i => i.KeysMatch))
            {
                item.IsKeyFobDeleted = false;
                item.IsKeyFobCleared = false;
            }

            // KeysRemoved is a deferred query that is evaluated when the handler enumerates it.
            // Both flags were just cleared, so its filter keeps every matched key whose type is
            // not Phone, including entries from the appended phone rows.
            KeySelectionResult = new()
            {
                KeysAdded = [], // No keys are added in this context
                KeysRemoved = KeySeriesSelectItemRows
                    .SelectMany(row => row.Items)
                    .SelectMany(i => i.KeysMatch)
                    .Where(i => !i.IsKeyFobDeleted && !i.IsKeyFobCleared)
                    .Select(i => i.Key).Where(x => x.Type != JaldaTra.Shared.Keys.KeyType.Phone),
                AssignedRoles = [.. SelectedRoles.Select(r => r.Role)],
            };

            // Value on a failed FluentResults result throws. So a missing user or role, or an
            // exception in any handler, skips the remaining steps and is reported as an error.
            try
            { 
                //Save roles selection
                TenantUser user = Repositories.UserRepository.Get(Guid.Empty, User.TenantId, User.UserId).Value;
                new SaveUserRolesCommandHandler(Repositories.Unit, CoreManager, CoreManager).Process(
                    new SaveUserRolesCommandHandler.Command
                    {
                        User = user,
                        Roles = KeySelectionResult.AssignedRoles.Select(r =>
                        {
                            // Containers and plain roles are loaded through different repository
                            // calls. Both are reloaded by id within the user's tenant, so the
                            // handler receives repository entities rather than the selected view
                            // objects.
                            if (r is RoleContainer container)
                                return Repositories.RoleRepository.GetContainer(container.Id, user.TenantId).Value;
                            else return Repositories.RoleRepository.Get(r.Id, user.TenantId).Value;
                        })
                    });
                Progress<int> progress = new();

                // Holds the first matched phone-row key that is not new, or null when there is
                // none. A null value sends the branch below to the disable path instead of the
                // phone handler.
                var phoneKey = PhoneSeriesSelectItemRows.SelectMany(r => r.Items)
                    .SelectMany(i => i.KeysMatch).Where(k => !k.IsNewKey).FirstOrDefault()?.Key;

                //Save keys changes
                new SaveUserKeyAccessSettingsCommandHandler(Repositories.Unit, CoreManager, CoreManager).Process(
                    new SaveUserKeyAccessSettingsCommandHandler.Command
                    {
                        KeysToAdd = KeySelectionResult.KeysAdded,
                        KeysToRemove = KeySelectionResult.KeysRemoved,
                        PhoneKey = phoneKey,
                        User = user
                    });

                // Phone handling runs only when the provider produced phone rows, and the user is
                // loaded again after the key settings have been saved.
                if (PhoneSeriesSelectItemRows.Count > 0)
                {
                    var phoneUser = Repositories.UserRepository
                       .Get(Guid.Empty, User.TenantId, User.UserId).Value;

                    // When a phone key exists, it goes to the phone handler. Without one, public
                    // key access is disabled only if the reloaded user still has phone numbers;
                    // otherwise nothing more happens.
                    if (phoneKey != null)
                    {
                        //Handle phone keys
                        new SetUserPhoneCommandHandler(Repositories.Unit,
                            CoreManager, CoreManager, PhoneService, Repositories.CylinderRepository,
                            Repositories.KeyRepository, Repositories.OwnerRepository, Repositories.EventRepository,
                            Repositories.KeyFobRepository).Process(new()
                            {
                                Tenant = User.TenantId,
                                User = phoneUser,
                                Key = phoneKey,
                                ProgressReport = new JaldaTra.Application.Helpers.Progress(progress, out CancellationTokenSource cancel, new())
                            });
                    }
                    else if (phoneUser.PhoneNumbers.Count > 0)
                    {
                        // The tenant comes from a lookup with an empty id, and the user is fetched
                        // again by user id with an empty tenant id instead of reusing phoneUser.
                        new DisablePublicKeyAccessCommandHandler(
                            Repositories.Unit, PhoneService, Repositories.KeyChangeRequestRepository,
                            Repositories.UserRepository, Repositories.KeyFobRepository)
                            .Process(new()
                            {
                                Tenant = Repositories.TenantRepository.Get(Guid.Empty).Value,
                                User = Repositories.UserRepository
                                        .Get(Guid.Empty, Guid.Empty, phoneUser.UserId.Value).Value
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and steps that finished before the throw
                // are not rolled back here.
                NotifyError(ex.Message);
            }
        }
        
        #endregion

        #region Inherited methods

        /// <summary>
        /// On failure, shows the result's errors with a callback that refreshes the list. On
        /// success, shows the finish message and marks the wizard Finished.
        /// </summary>
        protected override void SaveModelData(Result saveResult)
        {
            if (saveResult.IsFailed)
            {
                NotifyError(saveResult, async () => await Notifications.RefreshListDelegate());
            }
            else
            {
                NotifySuccess("NEW_USER_FINISH");
                Finished = true;
            }
        }

        #endregion
        /// <summary>
        /// With no user set, switches to create mode and gives the access manager the tenancy's
        /// default user. With a user, a failed role check is reported with its first error message
        /// but loading still continues, and the rows are then rebuilt. The processor returned is
        /// this page itself.
        /// </summary>
        protected override Result<IHandleSydetoEvents> GetProcessor()
        {
            if (User == null)
            {
                EditMode = QuickEditModes.Create;
                UserAccessManager.User = Repositories.UserRepository.GetDefault(Repositories.TenantRepository.GetTenancyId()).Value;
            }
            else
            {
                var result = UserHelpers.CheckUserRoles(Repositories.UserRepository, CoreManager, User);
                if (result.IsFailed)
                    NotifyError(result.Errors.First().Message);

                UserAccessManager.User = User;
            }

            LoadSelectionProviders();
            UserAccessManager.TenantId = User.TenantId;
            return Success(this as IHandleSydetoEvents);
        }

        public EditUserKeysViewModel()
        {
            // The control is limited to the current tenancy, runs inside the wizard window and
            // allows multi-selection without creating change requests.
            KeyFobAdminControl = new()
            {
                TenantId = Repositories.TenantRepository.GetTenancyId(),
                UseWizardWindow = true,
                DisableSelectingUnavailableItems = true,
                CreateChangeRequest = false,
                DisplayPhoneCell = true,
                DisplayUnassignedField = true,
                SelectMultipleItems = true,
            };
            // SearchControl is assigned false both before and after Connect, so it is false when
            // construction ends even if Connect changes it.
            KeyFobAdminControl.SearchControl = false;
            KeyFobAdminControl.Connect(RoleManager, RoleFilterManager, false);
            KeyFobAdminControl.SearchControl = false;
            KeyFobAdminControl.WizardPage = this;

            // The second argument is true when no rows are selected in RoleManager.
            KeyFobAdminControl.OnAppliedListFilterClicked = async () =>
            {
                await ShowWizardWindow(KeyFobAdminControl, RoleManager.SelectedRowValues.Count == 0);
            };


            LoadSelectionProviders();
            // The access manager receives the list that the call above just built, which already
            // contains the phone rows.
            UserAccessManager.ItemRows = KeySeriesSelectItemRows;
            UserAccessManager.TenantId = Repositories.TenantRepository.GetTenancyId();

            // Set up the message title translation key
            if(string.IsNullOrWhiteSpace(MessageTitle))
                MessageTitle = "NEW_USER_MESSAGE_TITLE";

        }
        /// <summary>
        /// Rebuilds KeySeriesSelectItemRows and PhoneSeriesSelectItemRows from the role and phone
        /// providers. Matching items from the existing rows are carried over, so the old lists are
        /// read before they are replaced.
        /// </summary>
        private void LoadSelectionProviders()
        {
            HashSet<Guid> declaredRoleIds = [.. SelectedRoles.Select(r => r.RoleId)];
            // The role ids already on the user are passed to the phone provider together with its
            // fixed set of load options.
            PhonesSelectionProvider selectionProvider = new(Notifications.Application,
                    manager: CoreManager,
                    loadUnassinedKeys: true, false, false, false, true, false, false, false, false, 
                    Repositories.LockingSystemRepository, PhoneCore, Repositories.CylinderRepository,
                    Repositories.ZoneRepository, Repositories.TenantRepository, Repositories.RoleRepository, declaredRoleIds)
            {
                Tenant = Repositories.TenantRepository.Get(Guid.Empty, User.TenantId).Value,
                UseWizard = true
            };

            RolesSelectionProvider roleSelectionProvider = new(Notifications.Application, CoreManager,
                Repositories.RoleRepository, Repositories.ZoneRepository, Repositories.KeyRepository,
                Repositories.CylinderRepository, Repositories.TenantRepository)
            {
                Tenant = Repositories.TenantRepository.Get(Guid.Empty, User.TenantId).Value,
                UseWizard = true,
            };

            // Loaded roles whose id appears in SelectedRoles are marked selected.
            var roles = roleSelectionProvider.Load().ToList();

            //Toggle selected roles to 'true'
            foreach (var role in roles)
                if (SelectedRoles.Any(r => r.RoleId == role.Id))
                    role.IsSelected = true;


            //Select role rows that match roles from users
            List<KeySourceItem> roleItems = [];
            foreach (var roleRow in KeySeriesSelectItemRows)
            {
                // Keeps role items and headers for roles in SelectedRoles, and every separator.
                roleItems.AddRange(roleRow.Items.Where(item =>
                {
                    if (item.Type == KeySourceItemType.RoleItem && SelectedRoles.Any(r => r.RoleId == item.RoleId))
                        return true;

                    if (item.Type == KeySourceItemType.Header && SelectedRoles.Any(r => r.RoleId == item.RoleId))
                        return true;

                    if(item.Type == KeySourceItemType.Separator)
                        return true;

                    return false;
                }));
            }

            //Select phone row that match key on user
            List<KeySourceItem> phoneSeriesItems = [];
            List<KeySourceItem> keySourceItems = [];
            foreach (var phoneRow in PhoneSeriesSelectItemRows)
            {
                phoneSeriesItems.AddRange([.. phoneRow.Items.Where(item =>
                {
                    if (item.Type == KeySourceItemType.Separator)
                        return true;
                    return false;
                })]);

                // Phone keys are carried over only when any of the user's roles has the PhoneOnly
                // flag. Items are matched by KeyId against the user's phone keys.
                if(User.Roles.Any(ur => ur.RoleKind.HasFlag(JaldaTra.Shared.Roles.RoleKind.PhoneOnly)))
                    keySourceItems.AddRange([.. phoneRow.Items.Where(item =>
                    {
                        if(User.PhoneKeys.Any(k => k.Id == item.KeyId))
                            return true;

                        return false;
                    })]);
            }

            //Remove duplicates
            keySourceItems = [.. keySourceItems.Where(k => !roleItems.Contains(k))];
            // Drops phone keys already kept as role items or phone separators, and drops from
            // roleItems any separators also found in the phone rows, so no item is added twice.
            keySourceItems = [.. keySourceItems.Where(k => !phoneSeriesItems.Contains(k))];
            roleItems = [.. roleItems.Where(k => !phoneSeriesItems.Contains(k))];

            // Roles are grouped by Basic, and each group becomes one row holding the kept role
            // items whose RoleCode matches a Role in that group. For example, two roles sharing a
            // Basic value with codes A and B produce one row with the kept items for A and B.
            KeySeriesSelectItemRows =
            [
                .. roles
                .GroupBy(grp => grp.Basic, (id, rows) => new KeySelectionItemRow
                {
                    Items = [.. roleItems.Where(i => rows.OfType<Role>().Select(r => r.Code).Contains(i.RoleCode))]
                })
            ];

            PhoneSeriesSelectItemRows = selectionProvider.Load().ToList();
            // phoneRow refers to the same list, not a copy. First throws if the provider returns
            // no rows.
            var phoneRow = PhoneSeriesSelectItemRows;

            // The carried-over phone keys join the first phone row, and all phone rows are then
            // appended to the key rows.
            phoneRow.First().Items.AddRange(keySourceItems);
            KeySeriesSelectItemRows.AddRange(phoneRow);
            
        }


    }
}
