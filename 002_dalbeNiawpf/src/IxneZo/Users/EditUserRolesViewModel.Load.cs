/*
 * Loads the wizard's role page by resetting tracked assignments, reading the user's email in edit
 * mode, fetching time zones, both role lists and all users concurrently, and building role view
 * models with naturally sorted, filtered collection views. In edit mode it then restores the
 * user's current assignments, shared roles and validity periods while every role is held in the
 * Initializing state, switches each role to Existing, and finishes with InitializeRoleStateAsync.
 * The tracking sets are refilled only from the database reads below, so calling the method again
 * rebuilds them from scratch.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Presentation;
using JaldaTra.Shared.Roles;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Users
{
    /// <summary>
    ///    Represents the ViewModel responsible for editing user roles within the wizard.
    /// </summary>
    public partial class EditUserRolesViewModel : IxneZoWizardPageBase, IDisposable
    {
        /// <summary>
        ///    Loads user roles for the edit page.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task LoadUserRolesAsync()
        {
            // Clear any previously tracked original assignments before reading the current database state.
            _privatePremiseLinkedRoles.Clear();
            _linkedRoleFirstPremisesRole.Clear();
            _originallySelectedRoleIds.Clear();
            _directlyModifiedLinkedRoleIds.Clear();
            // Runs before CreateViewModels replaces UserRoles and AdministratorRoles further down,
            // so it works against the role view models from any previous load.
            UnsubscribeAllLinkedRoleHandlers();

            // Set initial flag to prevent IsDirty evaluation during loading
            PageState = IxneZoControlPageState.Initializing;

            if (UserId != null)
            {
                var user = await _userQueries.GetUserById(UserId.Value);
                Email = user.Email;
            }
            else
            {
                // In add mode the email stays empty; it is only passed on to GetTagsByIds in the
                // edit branch.
                Email = string.Empty;
            }

            // 1. Load all system data in parallel
            var timeZonesTask = _premiseQueries.GetPremiseTimeZonesAsync();
            var defaultTimeZoneTask = _timeZoneProvider.GetDefaultTimeZoneName();
            var userRolesTask = _roleQueries.GetRolesList();
            var adminRolesTask = _roleQueries.GetRoles(new RoleQueryParameters { RoleType = RoleType.Admin });
            var usersTask = _userQueries.GetAllUsers();

            // If any of the five tasks faults, the exception leaves the method here, and PageState
            // stays Initializing. Once WhenAll succeeds, the awaits below return results that are
            // already available.
            await Task.WhenAll(timeZonesTask, defaultTimeZoneTask, userRolesTask, adminRolesTask, usersTask);

            _timeZones = await timeZonesTask;
            DefaultTimeZone = await defaultTimeZoneTask;

            // Make sure the default time zone is always selectable
            if (_timeZones.All(timeZone => timeZone.Iana != DefaultTimeZone))
            {
                // The list is changed in place, and the same _timeZones instance is later handed
                // to every ValidityPeriodViewModel. As a result, a default name missing from the
                // premises list still appears as a choice.
                _timeZones.Add(new(DefaultTimeZone, global::TimeZoneHelper.FindTimeZone(DefaultTimeZone)));
            }

            var userRoles = (await userRolesTask).ToList();
            var adminRoles = (await adminRolesTask).ToList();

            // 2. The users holding each role
            var users = await usersTask;

            // 3. Create and assign view models for the controls
            UserRoles = CreateViewModels(userRoles, users, RoleViewMode.UserRole);
            // Both role lists are built from the same users result.
            AdministratorRoles = CreateViewModels(adminRoles, users, RoleViewMode.AdministratorRole);

            // 4. Create and assign collection views for filtering
            UserRolesCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(UserRoles);
            if (UserRolesCollectionView is ListCollectionView userRolesListView)
            {
                // A new NaturalStringComparer is created for each comparison, so names with
                // numbers sort by value, for example "Role 2" before "Role 10".
                userRolesListView.CustomSort = Comparer<UserRoleControlViewModel>.Create((x, y) =>
                    new NaturalStringComparer(CultureInfo.CurrentCulture, true).Compare(x.Name, y.Name));
            }
            UserRolesCollectionView.Filter = UserRolesFilter;

            AdministratorRolesCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(AdministratorRoles);
            if (AdministratorRolesCollectionView is ListCollectionView administratorRolesListView)
            {
                administratorRolesListView.CustomSort = Comparer<UserRoleControlViewModel>.Create((x, y) =>
                    new NaturalStringComparer(CultureInfo.CurrentCulture, true).Compare(x.Name, y.Name));
            }
            // All three views share UserRolesFilter, so one filter rule applies to user,
            // administrator and shared roles alike.
            AdministratorRolesCollectionView.Filter = UserRolesFilter;

            // Load shared roles and the current assignments if user exists (edit mode)
            if (UserId != null)
            {
                UserGuide = UserInterfaceConstants.UserEditWizardUserGuide;
                Description = UsersStrings.RolesDescriptionEdit;
                var assignedRoles = await _roleQueries.GetByUserId(UserId.Value);

                var assignedUserRoles = assignedRoles.Where(o => o.Type == RoleType.SharedAccess).ToList();

                // A role counts as selected only if at least one of its periods has not expired. A
                // role whose periods have all expired, or that has none, stays unselected,
                // although its periods are still applied below.
                var unexpiredUserRoleIds = assignedRoles.Where(role =>
                {
                    var hasUnexpiredPeriods = role.ValidityPeriods.Any(v => !v.HasExpired);
                    return hasUnexpiredPeriods;
                }).Select(x => x.Id).ToList();

                // Each SharedAccess role contributes only its first premise, and duplicates are
                // removed before the lookup together with the email.
                var userRoleIds = assignedUserRoles.Select(o => o.Premises.FirstOrDefault()).Distinct().ToList();
                var sharedRolesData = await _sharedRolesQueries.GetTagsByIds(userRoleIds, Email);
                CombinedShares = sharedRolesData;

                SharedRoles = CreateShareViewModels(CombinedShares);
                CombinedSharesCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(SharedRoles);
                CombinedSharesCollectionView.Filter = UserRolesFilter;

                // Keep the roles out of dirty-state checks while the assignments are restored
                foreach (var role in AllRoles)
                {
                    role.PageState = IxneZoControlPageState.Initializing;
                }

                // Selection goes through SetSelectedWithoutMessage rather than the IsSelected
                // setter.
                AllRoles.Where(x => unexpiredUserRoleIds.Contains(x.Id)).ToList()
                    .ForEach(userRole => userRole.SetSelectedWithoutMessage(true));

                foreach (var selectedRoleId in AllRoles.Where(x => x.IsSelected).Select(x => x.Id))
                {
                    // This snapshot of the restored selection is the baseline; it is taken after
                    // the unexpired roles are selected and before any user interaction.
                    _originallySelectedRoleIds.Add(selectedRoleId);
                }

                // Apply each assigned role's validity periods to its role view model
                foreach (var assignedRole in assignedRoles)
                {
                    // SingleOrDefault throws if more than one view model has the role id, so the id
                    // must identify one view model; assignments with no match are skipped.
                    var selectedRole = AllRoles
                        .SingleOrDefault(viewModel => viewModel.Id == assignedRole.Id);

                    if (selectedRole == null)
                    {
                        // Assigned roles with no matching view model in AllRoles are ignored.
                        continue;
                    }

                    var validityPeriods = assignedRole.ValidityPeriods.ToList();
                    var timeZone = validityPeriods.Select(o => o.TimeZone).FirstOrDefault();
                    // The stored zone is applied unless the role offers exactly one time zone and
                    // the stored value is empty. For example, a role with one zone and an empty
                    // stored zone keeps its preset choice, while a role with two zones takes the
                    // stored value even if it is empty.
                    if (selectedRole.TimeZones.Count != 1 || !string.IsNullOrEmpty(timeZone))
                    {
                        selectedRole.SelectedTimeZone = timeZone;
                    }

                    selectedRole.ClearValidityPeriods();

                    // Periods are added in order of start time; a null start sorts first as
                    // DateTime.MinValue. Every period receives the first period's time zone, not
                    // its own.
                    foreach (var validityPeriod in validityPeriods.OrderBy(vp => vp.ValidFromConvertedToTimeZone ?? DateTime.MinValue))
                    {
                        selectedRole.AddValidityPeriod(new ValidityPeriodViewModel(
                            validityPeriod.Id,
                            0,
                            _validityPeriodValidator,
                            _timeZones,
                            timeZone,
                            UserInterfaceConstants.Use24HourClock,
                            validityPeriod.ValidFromConvertedToTimeZone,
                            validityPeriod.ValidToConvertedToTimeZone,
                            validityPeriods.Count > 1,
                            _timeZoneHelper,
                            _messenger,
                            _localizationService,
                            false));
                    }

                    // The handler is attached only after the periods are added, so the additions
                    // above do not reach it.
                    selectedRole.ValidityPeriods.CollectionChanged += selectedRole.OnValidityPeriodCollectionChanged;
                }

                foreach (var role in AllRoles)
                {
                    // Runs only after all assignments and periods have been restored for every
                    // role.
                    role.PageState = IxneZoControlPageState.Existing;
                }

                // Called only in edit mode, after every role is in the Existing state.
                await InitializeRoleStateAsync();
            }
            else
            {
                // In add mode no assignments, shared roles or Description are loaded here.
                UserGuide = UserInterfaceConstants.UserAddWizardUserGuide;
            }
        }
    }
}
