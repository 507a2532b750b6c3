/*
 * Carries data for a removed user-role row event: the removed row and the user role selected
 * before removal.
 */
using System;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    public class RemovedUserRoleEventArgs : EventArgs
    {
        private UserRoleRowViewModel _removedRow;
        private UserRoleItemViewModel _previouslySelectedUserRole;

        public UserRoleRowViewModel Row
        {
            get => this._removedRow;
            set => this._removedRow = value;
        }

        /// <summary>
        /// Backed by the previously-selected field; stays null unless the raiser assigns it.
        /// </summary>
        public UserRoleItemViewModel SelectedUserRole
        {
            get => this._previouslySelectedUserRole;
            set => this._previouslySelectedUserRole = value;
        }
    }
}
