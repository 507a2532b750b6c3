/*
 * Builds and keeps the list of role rows for a wizard page that edits a user's roles. The
 * constructor picks a default time zone, creates the rows from the assigned and assignable roles,
 * records which roles started out selected and subscribes to each row's events. Those handlers
 * collapse earlier descriptions and move deselected rows back to the available roles. CreateLink
 * and RemoveLink pair two rows so their selection follows each other, storing rows and handlers by
 * id so the pair can be detached later. UpdateRoles merges validity periods from a message into
 * the matching rows, Validate warns about rows in a warning state, and Dispose detaches what the
 * constructor attached.
 */
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Users;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Domain.Users;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Linq;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class EditUserRolesViewModel : IxneZoWizardPageBase, IDisposable
    {
        /// <summary>
        /// Ids of assigned roles with at least one unexpired validity period, filled in
        /// SetUserRoles and extended by UpdateRoles; being a list, it can hold the same id more
        /// than once.
        /// </summary>
        private readonly List<Guid> unexpiredUserRoleIds = new List<Guid>();
        /// <summary>
        /// For each linked role id, the handler CreateLink attached to that row and the id of its
        /// partner, so RemoveLink can detach both sides starting from either id.
        /// </summary>
        private readonly Dictionary<Guid, (PropertyChangedEventHandler Handler, Guid LinkedRoleId)> _roleLinks = new();
        /// <summary>
        /// Set on the first Dispose call, so the cleanup runs at most once.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// The order matters: _timeZones, _messenger and _validityPeriodHelper are passed into
        /// every row that SetUserRoles creates, so they must be set first.
        /// </summary>
        public EditUserRolesViewModel(EditUserModel userModel, ValidityPeriodValidator validityPeriodValidator, RoleViewMode viewMode, ITimeZoneHelper timeZoneHelper, ILocalizationService localizationService)
        {
            _validityPeriodValidator = validityPeriodValidator;
            _timeZoneHelper = timeZoneHelper;
            _localizationService = localizationService;

            var defaultTimeZone = string.Empty;

            // The user's own time zone wins; otherwise a single default is used as is, and with
            // several defaults the one equal to DefaultFixedOffsetTimeZone is taken (First throws
            // if none matches, including when the list is empty).
            if (!string.IsNullOrEmpty(userModel.GeneralInformation.UserTimeZone))
            {
                defaultTimeZone = userModel.GeneralInformation.UserTimeZone;
            }
            else
            {
                var defaultTimeZones = _timeZoneHelper.GetDefaultTimeZones();
                defaultTimeZone = defaultTimeZones.Count == 1 ? defaultTimeZones.First() : defaultTimeZones.First(t => t == TimeZoneHelper.DefaultFixedOffsetTimeZone);
            }

            _timeZones = _timeZoneHelper.CreateListsBasedOnTimeZonesThatHaveValidityPeriods(userModel.Roles);
            _messenger = IxneZoMessenger.CreateDefaultColorRecipient();

            _validityPeriodHelper = new ValidityPeriodHelper(defaultTimeZone, _timeZones);

            AreNameAndPhoneNumberValid = true;
            SetUserRoles(userModel.AllAssignableRoles, userModel.Roles, userModel.AllUsers, defaultTimeZone, viewMode);
            // A role counts as originally selected only if it has a row and its assigned entry's
            // op() collection is non-empty.
            _originallySelectedRoleIds = UserRoles.Where(x => userModel.Roles.Any(r => r.Id == x.Id && r.op().Count != 0)).Select(x => x.Id).ToHashSet();
            // The translated "Optional" suffix is added only in the general view mode.
            Title = _localizationService.Translate(LocalizationKeys.RolesAndPermissions) +
                    (viewMode == RoleViewMode.general ? $"  ({_localizationService.Translate(LocalizationKeys.Optional)})" : "");

            // Dispose later removes the two event handlers added here; each row gets its own
            // RelayCommand instance.
            foreach (var userRole in UserRoles)
            {
                userRole.SetMoveToSelectedRoleCommand(new RelayCommand(MoveToSelectedRole));
                userRole.UserRoleDescriptionExpanded += OnPreviousDescriptionExpanded;
                userRole.SelectedChanged += OnSelectedChanged;
            }

            // Raised after UserRoles is filled, so bindings re-read the button visibility against
            // the final rows.
            OnPropertyChanged(nameof(IsPreviousButtonVisible));
            OnPropertyChanged(nameof(IsNextButtonVisible));
        }

        /// <summary>
        /// Only a deselection moves the row back to the available roles, but both selecting and
        /// deselecting trigger the unsaved-changes reminder.
        /// </summary>
        private void OnSelectedChanged(object? sender, SelectedChangeEventArgs e)
        {
            if (!e.IsSelected)
            {
                MoveToAvailableRoles(e.Role);
            }
            OnRemindingUnsaved();
        }

        /// <summary>
        /// When a row expands its description, every row above it is collapsed and rows below are
        /// left alone; for example, expanding the row at index 3 collapses rows 0, 1 and 2. A
        /// collapse event, or a sender not in UserRoles, does nothing.
        /// </summary>
        private void OnPreviousDescriptionExpanded(UserRoleControlViewModel sender, bool isDescriptionExpanded)
        {
            if (!isDescriptionExpanded)
            {
                return;
            }

            var currentIndex = UserRoles.IndexOf(sender);
            if (currentIndex == -1)
            {
                return;
            }

            for (var i = 0; i < currentIndex; i++)
            {
                UserRoles[i].SetIsDescriptionExpandedWithoutCallback(false);
            }
        }

        /// <summary>
        /// Only the first linked id is followed, and an empty list attaches nothing. The partner
        /// row is looked up when the event fires, so it is found in UserRoles as it stands at that
        /// time.
        /// </summary>
        private void WireRoleLinking(UserRoleControlViewModel userRole, List<Guid> linkedRoleIds)
        {
            if (linkedRoleIds.Count == 0) return;

            var linkedId = linkedRoleIds.First();

            userRole.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName != nameof(UserRoleControlViewModel.IsSelected)) return;

                var linked = UserRoles.FirstOrDefault(r => r.Id == linkedId);
                // The inequality check stops two rows that follow each other from setting each
                // other back and forth.
                if (linked is not null && linked.IsSelected != userRole.IsSelected)
                    linked.IsSelected = userRole.IsSelected;
            };
        }

        /// <summary>
        /// Links two roles together so that selecting or deselecting either one
        /// will automatically select or deselect the other.
        /// </summary>
        public void CreateLink(Guid roleIdA, Guid roleIdB)
        {
            // Does nothing if either id has no row, or if either role is already in a link, so a
            // role belongs to at most one pair.
            var roleA = UserRoles.FirstOrDefault(r => r.Id == roleIdA);
            var roleB = UserRoles.FirstOrDefault(r => r.Id == roleIdB);

            if (roleA is null || roleB is null)
            {
                return;
            }

            if (_linkedRoleHandlers.ContainsKey(roleIdA) || _linkedRoleHandlers.ContainsKey(roleIdB))
            {

                return;
            }


            // Each handler writes only when the values differ, so if the assignment raises the
            // partner's PropertyChanged, the partner's handler finds them equal and the pair does
            // not loop.
            PropertyChangedEventHandler handlerA = (_, e) =>
            {
                if (e.PropertyName != nameof(UserRoleControlViewModel.IsSelected))
                {
                    return;
                }

                if (roleB.IsSelected != roleA.IsSelected)
                {
                    roleB.IsSelected = roleA.IsSelected;
                }
            };

            PropertyChangedEventHandler handlerB = (_, e) =>
            {
                if (e.PropertyName != nameof(UserRoleControlViewModel.IsSelected))
                {
                    return;
                }

                if (roleA.IsSelected != roleB.IsSelected)
                {
                    roleA.IsSelected = roleB.IsSelected;
                }
            };

            roleA.PropertyChanged += handlerA;
            roleB.PropertyChanged += handlerB;

            // The roles are recorded by id, and each handler with its partner's id so that
            // RemoveLink can detach both. Removing an entry lets CreateLink accept that id again.
            _linkedRoleHandlers[roleIdA] = roleA;
            _linkedRoleHandlers[roleIdB] = roleB;
            _roleLinks[roleIdA] = (handlerA, roleIdB);
            _roleLinks[roleIdB] = (handlerB, roleIdA);
        }

        /// <summary>
        /// Removes the role and its partner from the set of linked roles, detaching both handlers,
        /// so neither follows the other any more.
        /// </summary>
        public void RemoveLink(Guid roleIdA)
        {
            // Either id of a pair works: after CreateLink(X, Y), RemoveLink(Y) detaches and
            // forgets both Y and X. An id that is not linked is ignored.
            if (!_linkedRoleHandlers.ContainsKey(roleIdA))
            {
                return;
            }
            // The array is built before the loop, so the partner id is read before the entries for
            // roleIdA are removed.
            foreach (var roleId in new[] { roleIdA, _roleLinks[roleIdA].LinkedRoleId })
            {
                _linkedRoleHandlers[roleId].PropertyChanged -= _roleLinks[roleId].Handler;
                _linkedRoleHandlers.Remove(roleId);
                _roleLinks.Remove(roleId);
            }
        }


        /// <summary>
        /// Outside the general view mode, only Shared roles from both lists are kept. Rows with an
        /// empty name are dropped, and a row starts selected when its id is among the assigned
        /// roles.
        /// </summary>
        private void SetUserRoles(List<g9> allAssignableRoles, List<hc> assignedRoles, List<gm> users, string defaultTimeZone, RoleViewMode viewMode)
        {
            var unifiedRoles = new List<g0>();

            foreach (var role in assignedRoles.Where(x => viewMode == RoleViewMode.general || x.oq() == JaldaTra.Shared.Roles.RoleType.Shared))
            {
                unifiedRoles.Add(role.c());
            }

            unifiedRoles.AddRange(allAssignableRoles.Where(x => viewMode == RoleViewMode.general || x.c() == JaldaTra.Shared.Roles.RoleType.Shared).Select(x => x.c()));


            var userRoles = unifiedRoles
            .Where(x => !string.IsNullOrEmpty(x.Name))
            .Select(g => CreateUserRoleControlViewModel(g, users, viewMode)).ToList();

            var assignedRolesIds = assignedRoles.Select(x => x.Id).ToList();

            userRoles.Each(x => x.IsSelected = assignedRolesIds.Contains(x.Id));

            unexpiredUserRoleIds.AddRange(assignedRoles.Where(role => role.b().Any(v => !v.HasExpired))
            .Select(x => x.Id).ToList());

            // Rows that are selected or have users get the unexpired periods of their assigned
            // role; a row with no assigned role gets an empty list, and a missing start time
            // becomes DateTime.MinValue.
            var selectedUserRoles = userRoles.Where(x => x.IsSelected || x.SelectedUserCount > 0).ToList();

            selectedUserRoles.Each(x =>
            {
                x.ValidityPeriods = assignedRoles.Where(r =>
                r.Id == x.Id).Select(x => x).FirstOrDefault()?.b().Where(x => !x.HasExpired)
                .Select(x => new ValidityPeriodViewModel(_localizationService, _timeZoneHelper, _validityPeriodValidator, x.ValidFromConvertedToTimeZone ?? DateTime.MinValue, x.TimeZone)).ToList()
                ?? new List<ValidityPeriodViewModel>();
            });

            // Selected rows and rows with users come first, then rows are ordered by name using
            // the current culture.
            UserRoles = new ObservableCollection<UserRoleControlViewModel>(userRoles.OrderByDescending(role => role.IsSelected || role.SelectedUserCount > 0)
            .ThenBy(role => role, Comparer<UserRoleControlViewModel>.Create((x, y) => new ma(CultureInfo.CurrentCulture, true).Compare(x.Name, y.Name))));

            // The rows in userRoles are the same objects placed in UserRoles above, so these
            // subscriptions apply to the displayed rows.
            userRoles.Each(userRole => userRole.IsSelectedChanged += role =>
            {
                WireRoleLinking(userRole, role.LinkedUserRoleIds);

                userRole.PageState = IxneZoControlPageState.Updated;
            });

            OnPropertyChanged(nameof(IsNextButtonVisible));
            OnPropertyChanged(nameof(IsPreviousButtonVisible));
        }

        /// <summary>
        /// User count and second count come from the first user entry whose a() equals the role id,
        /// or 0 if there is none; the validity period list starts empty and SetUserRoles fills it
        /// later.
        /// </summary>
        private UserRoleControlViewModel CreateUserRoleControlViewModel(g0 roleData, List<gm> users, RoleViewMode viewMode)
        {
            return new UserRoleControlViewModel(roleData.Id, roleData.Name, roleData.oo() ?? string.Empty,
                _validityPeriodValidator, viewMode, _timeZones, GetNames(roleData.Id, users), new List<ValidityPeriodViewModel>(),
                users.Find(y => y.a() == roleData.Id)?.c() ?? 0, users.Find(y => y.a() == roleData.Id)?.b().Count ?? 0,
                roleData.on().Select(x => x.Name).ToList(), DefaultTimeZone, _timeZoneHelper, _messenger, _validityPeriodHelper, _localizationService, "");
        }

        /// <summary>
        /// Returns at most 15 names, in list order, of users whose a() equals roleId.
        /// </summary>
        public static List<string> GetNames(Guid roleId, List<gm> users)
        {
            return users.Where(x => x.a() == roleId).Take(15).Select(x => x.Name).ToList();
        }

        /// <summary>
        /// When called with disposing false, only the flag is set and nothing is detached.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _messenger.Cleanup();

                    foreach (var userRole in UserRoles)
                    {
                        userRole.UserRoleDescriptionExpanded -= OnPreviousDescriptionExpanded;
                        userRole.SelectedChanged -= OnSelectedChanged;

                    }
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Touches only rows whose id appears in message.RoleIds. Both lists are computed before
        /// any change, so periods added here are not removed again. For example, a row holding a
        /// period with original start S1 and a message holding a new period starting S2 ends with
        /// only S2: S1 is not among the message starts, so it is removed, and S2 is added.
        /// </summary>
        private void UpdateRoles(SetValidityPeriodsToRolesMessage message)
        {
            var roleIdsToUpdate = UserRoles.Where(x => message.RoleIds.Contains(x.Id)).Select(x => x.Id).ToList();

            var rolesWithValidityPeriods = UserRoles.Where(x =>
            roleIdsToUpdate.Contains(x.Id)).ToList();

            rolesWithValidityPeriods.Each(role =>
            {
                var updatedExistingIds = role.ValidityPeriods
                .Select(x => x.Id).ToHashSet();

                var existingValidityPeriods = role.ValidityPeriods.Select(x => x.ConstructOriginalValidFromDateTime()).ToList();

                var validityPeriodsToRemove = role.ValidityPeriods.Where(x => message.ValidityPeriods.Select(x => x.ConstructValidFromDateTime()).Contains(x.ConstructValidFromDateTime()) ||
                !message.ValidityPeriods.Select(x => x.ConstructValidFromDateTime()).Contains(x.ConstructOriginalValidFromDateTime())).ToList();

                var validityPeriodsToAdd = message.ValidityPeriods.Where(x => !updatedExistingIds.Contains(x.Id))
                .Select(o => new ValidityPeriodViewModel(_localizationService, _timeZoneHelper, _validityPeriodValidator, o.ConstructValidFromDateTime(), o.TimeZone))
                .Where(vp => !existingValidityPeriods.Contains(vp.ConstructValidFromDateTime())).ToList();

                validityPeriodsToAdd.Each(x =>
                {
                    var copiedPeriod = x;
                    // Re-checks against the row's original start times so that a message period is
                    // not added twice when its start already exists.
                    if (!role.ValidityPeriods.Any(o => o.ConstructOriginalValidFromDateTime() == copiedPeriod.ConstructValidFromDateTime()))
                    {
                        role.ValidityPeriods.Add(x);
                    }
                });

                validityPeriodsToRemove.Each(x => role.ValidityPeriods.Remove(x));

                role.PageState = IxneZoControlPageState.Updated;
            });

            // Ids are appended even if they are already in the list.
            unexpiredUserRoleIds.AddRange(rolesWithValidityPeriods.Select(x => x.Id));

            OnRemindingUnsaved();
        }

        /// <summary>
        /// Returns (true, null) on every path; the result of the warning dialog changes the rows,
        /// not the outcome.
        /// </summary>
        public override (bool IsValid, ValidationError? Error) Validate()
        {
            var message = "";

            var rolesWithWarning = UserRoles
            .Where(x => x.RoleState == RoleState.warning)


            .ToList();

            foreach (var role in rolesWithWarning)
            {
                role.SetState(RoleState.warning);

                switch (role.ShowRoleTypeMessage())
                {
                    case (RoleTypeMessage.Assigned):
                        message += $"Role '{role.Name}' is assigned to users from non-PrivatePremises. \n";
                        break;
                    case (RoleTypeMessage.AssignedPP):
                        message += $"Role '{role.Name}' is assigned to users from other PrivatePremises. \n";
                        break;
                    case (RoleTypeMessage.AssignedNonPP):
                        message += $"Shared role '{role.Name}' is assigned to users also not from any PrivatePremises. \n";
                        break;
                }

                // The check for more than four periods runs only for rows in the warning state.
                if (role.ValidityPeriods.Count > 4)
                {
                    message = message + "The Issue Permissions - Primary column supports 4 active time periods for user permissions. You have selected more than four time periods; fewer may not show in Manager information.\n";
                }

            }

            if (!string.IsNullOrEmpty(message))
            {
                message = message + "We recommend you remove assigned rows in order to meet best-practice standards.\n" +
                     "Do you wish to remove them?\n";

                var result = InfoBox.ShowWarning(message, _localizationService.Translate(LocalizationKeys.Warning), [LocalizationKeys.Yes, LocalizationKeys.No]);

                // Index 0 is the first listed option, Yes. Every warning row is deselected and
                // cleared, but only the first one is passed to MoveToAvailableRoles.
                if (result.Selection == 0)
                {
                    rolesWithWarning.Each(userRole =>
                    {
                        userRole.SetSelectedWithoutMessage(false);
                        userRole.ValidityPeriods.Clear();
                        userRole.PageState = IxneZoControlPageState.Updated;
                    });

                    MoveToAvailableRoles(rolesWithWarning.First());
                }
            }

            return new ValueTuple<bool, ValidationError?>(true, (ValidationError?)null);
        }

        /// <summary>
        /// Any exception from the loading popup becomes (false, error), and the error text holds
        /// the exception's full ToString output.
        /// </summary>
        public override async Task<(bool WasSaved, ValidationError? ValidationError)> SaveAsync()
        {
            try
            {
                await SendToLoadingPopupAndWaitForResult();
                return new ValueTuple<bool, ValidationError?>(true, (ValidationError?)null);
            }
            catch (Exception arg)
            {
                return new ValueTuple<bool, ValidationError?>(false, new ValidationError($"Unable to save changes: {arg}", new List<string>()));
            }
        }
    }
}
