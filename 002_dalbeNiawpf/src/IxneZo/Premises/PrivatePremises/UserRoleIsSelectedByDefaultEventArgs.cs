/*
 * Carries data when a row's user role is chosen by default: the row and its default role.
 */
using System;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    public class UserRoleIsSelectedByDefaultEventArgs : EventArgs
    {
        private UserRoleRowViewModel _defaultUserRoleRow;
        private UserRoleItemViewModel _defaultUserRole;

        public UserRoleRowViewModel Row
        {
            get => this._defaultUserRoleRow;
            set => this._defaultUserRoleRow = value;
        }

        /// <summary>
        /// Named SelectedUserRole like the selection event args, but backed by the default-role
        /// field.
        /// </summary>
        public UserRoleItemViewModel SelectedUserRole
        {
            get => this._defaultUserRole;
            set => this._defaultUserRole = value;
        }
    }
}
