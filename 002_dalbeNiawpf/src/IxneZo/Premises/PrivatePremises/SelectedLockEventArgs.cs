/*
 * Carries data for a lock selection change: the lock selected before, plus the newly selected row
 * and lock, each a plain settable property.
 */
using System;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    public class SelectedLockEventArgs : EventArgs
    {
        private LockItemViewModel _previouslySelectedLock;
        private LockRowViewModel _newlySelectedRow;
        private LockItemViewModel _newlySelectedLock;

        public LockItemViewModel PreviouslySelectedLock
        {
            get => this._previouslySelectedLock;
            set => this._previouslySelectedLock = value;
        }

        /// <summary>
        /// Returns the newly selected row; there is no property for the previous row.
        /// </summary>
        public LockRowViewModel Row
        {
            get => this._newlySelectedRow;
            set => this._newlySelectedRow = value;
        }

        public LockItemViewModel SelectedLock
        {
            get => this._newlySelectedLock;
            set => this._newlySelectedLock = value;
        }
    }
}
