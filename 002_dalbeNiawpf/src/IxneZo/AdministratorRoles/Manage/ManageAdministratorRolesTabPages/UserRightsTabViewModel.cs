/*
 * Builds the list of administrator-role user rights for a tab, tracks how many are set, and shows
 * that count in the tab header. The constructor fills the list, and each entry's change event goes
 * to one handler. That handler recounts the set rights, shows or hides and clears the linked child
 * right, and raises change notifications. The count then updates the header. When
 * IsCurrentUserRole changes, every entry is disabled, or re-enabled according to the permission
 * checker. The list is valid only if at least one right is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.AdministratorRoles;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Application.Common;
using JaldaTra.Shared;
using JaldaTra.Shared.Users;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage.ManageAdministratorRolesTabPages
{
    /// <summary>
    /// Provides the data for the user rights tab page.
    /// </summary>
    public partial class UserRightsTabViewModel : ListControlPageTabPageViewModelBase
    {
        private readonly IPermissionChecker _authorizationProvider;
        private readonly IUserRightStringsHelper _userRightStringsHelper;

        /// <summary>
        /// Toggled from outside; its generated change hook enables or disables every entry in
        /// UserRights.
        /// </summary>
        [ObservableProperty]
        private bool _isCurrentUserRole;

        /// <summary>
        /// Number of entries whose IsSet is true, kept by OnUserRightIsSetChanged and shown in
        /// Header.
        /// </summary>
        [ObservableProperty]
        private int _selectedUserRights;

        /// <summary>
        /// Validated by ValidateUserRights, so the list is in error until at least one right is
        /// set.
        /// </summary>
        [ObservableProperty]
        [NotifyDataErrorInfo]
        [CustomValidation(typeof(UserRightsTabViewModel), nameof(ValidateUserRights))]
        private List<UserRightViewModel> _userRights = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRightsTabViewModel"/> class.
        /// </summary>
        public UserRightsTabViewModel(IPermissionChecker authorizationProvider, IUserRightStringsHelper userRightStringsHelper)
        {
            _authorizationProvider = authorizationProvider;
            _userRightStringsHelper = userRightStringsHelper;
            // Runs before IsCurrentUserRole is ever assigned, so the "&& !IsCurrentUserRole" terms
            // in AddUserRights always see false here.
            AddUserRights();
            Header = SharedStrings.UserRights;
            AutomationId = "UserRights";
        }

        /// <summary>
        /// Validates the UserRights property.
        /// All validation constraints: http://msdn.microsoft.com/en-us/library/ff664465%28v=PandP.50%29.aspx.
        /// </summary>
        /// <param name="userRights">List of user rights to validate.</param>
        /// <returns><see cref="ValidationResult"/> is valid or not.</returns>
        public static ValidationResult? ValidateUserRights(List<UserRightViewModel> userRights)
        {
            // An empty list also fails this check, since Any on no items is false.
            if (!userRights.Any(x => x.IsSet))
            {
                return new ValidationResult(AdministratorRolesStrings.UserRightRequired);
            }

            return ValidationResult.Success;
        }

        #region Methods

        /// <summary>
        /// Add selectable user rights items.
        /// </summary>
        public void AddUserRights()
        {
            // Entries go in the order of this array, and each parent is followed at once by its
            // single child, if it has one.
            string[] userRightsToShow = UserRightsWithChildRights.AdminRoles;
            for (var i = 0; i < userRightsToShow.Length; i++)
            {
                var userRight = userRightsToShow[i];
                var userRightString = _userRightStringsHelper.GetUserRightString(userRight);
                var userRightDescriptions = _userRightStringsHelper.GetUserRightDescriptions(userRight);
                var parent = new UserRightViewModel(
                    userRight,
                    userRightString,
                    userRightDescriptions,
                    false,
                    _authorizationProvider.HasRight(userRight) && !IsCurrentUserRole,
                    false);

                parent.UserRightIsSetChanged += OnUserRightIsSetChanged;
                UserRights.Add(parent);

                string? childItemName;
                // A parent maps to at most one child name, so each parent gets at most one child
                // entry.
                if (UserRightsWithChildRights.AdminRoleChildRoles.TryGetValue(userRight, out childItemName))
                {
                    var childUserRightString = _userRightStringsHelper.GetUserRightString(childItemName);
                    var child = new UserRightViewModel(
                        childItemName,
                        childUserRightString,
                        new List<UserRightDescription>(),
                        false,
                        _authorizationProvider.HasRight(childItemName) && !IsCurrentUserRole,
                        _authorizationProvider.HasRight(childItemName))
                    {
                        ParentUserRight = parent,
                        UserRightInfo = _userRightStringsHelper.GetUserRightInfo(childItemName)
                    };

                    // Children share the handler; a child has no child of its own, so for it the
                    // handler only updates the count.
                    child.UserRightIsSetChanged += OnUserRightIsSetChanged;
                    UserRights.Add(child);
                }
            }
        }

        /// <summary>
        /// Updates the selected count and the child item of the changed user right.
        /// </summary>
        private void OnUserRightIsSetChanged(object? sender, EventArgs args)
        {
            // Recounts the whole list on every change instead of adding or subtracting, so the
            // count stays right whichever entry changed.
            SelectedUserRights = UserRights.Count(x => x.IsSet);

            // Managing parent children relationship.
            var parent = sender as UserRightViewModel;
            if (parent != null)
            {
                // SingleOrDefault throws if two entries point to the same parent, so this relies
                // on the one-child-per-parent layout built in AddUserRights.
                var child = UserRights.SingleOrDefault(x => x.ParentUserRight?.UserRight == parent.UserRight);
                if (child != null)
                {
                    child.ShowItem = parent.IsSet;
                    // Unsetting a parent also unsets its hidden child, so a right that cannot be
                    // seen is not left set.
                    if (!parent.IsSet && child.IsSet)
                    {
                        child.IsSet = false;
                    }
                }
            }

            // The list is changed in place, not replaced, so the binding is told about the change
            // by hand.
            OnPropertyChanged(nameof(UserRights));
            OnPropertyChanged(nameof(SelectedUserRights));
        }

        /// <summary>
        /// Update current user role from selected organization changed.
        /// </summary>
        /// <param name="value">If User role is current assigned user role.</param>
        partial void OnIsCurrentUserRoleChanged(bool value)
        {
            foreach (var userRight in UserRights)
            {
                if (value)
                {
                    userRight.IsEnabled = false;
                }
                else
                {
                    // Restores each entry from the permission checker alone, matching the rule
                    // used when the list was built.
                    userRight.IsEnabled = _authorizationProvider.HasRight(userRight.UserRight);
                }
            }
        }

        #endregion

        #region Data Members

        partial void OnSelectedUserRightsChanged(int value)
        {
            // A count of 0 shows the plain user-rights text; a count of 3 shows that text followed
            // by " (3)".
            string? userRightsShownInHeader = value == 0 ? SharedStrings.UserRights : $"{SharedStrings.UserRights} ({value})";
            Header = userRightsShownInHeader;
        }

        #endregion
    }
}
