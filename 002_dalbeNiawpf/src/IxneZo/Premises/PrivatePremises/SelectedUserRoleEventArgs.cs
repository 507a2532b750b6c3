/*
 * Carries data for a user-role selection change: the role selected before, plus the newly selected
 * row and role, each a plain settable property that stays null unless assigned.
 */
using System;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    public class SelectedUserRoleEventArgs : EventArgs
    {
        private UserRoleItemViewModel _previouslySelectedUserRole;
        private UserRoleRowViewModel _newlySelectedRow;
        private UserRoleItemViewModel _newlySelectedUserRole;

        public UserRoleItemViewModel PreviouslySelectedUserRole
        {
            get => this._previouslySelectedUserRole;
            set => this._previouslySelectedUserRole = value;
        }

        /// <summary>
        /// Returns the newly selected row; only the role, not the row, keeps a previous value.
        /// </summary>
        public UserRoleRowViewModel Row
        {
            get => this._newlySelectedRow;
            set => this._newlySelectedRow = value;
        }

        public UserRoleItemViewModel SelectedUserRole
        {
            get => this._newlySelectedUserRole;
            set => this._newlySelectedUserRole = value;
        }
    }
}
