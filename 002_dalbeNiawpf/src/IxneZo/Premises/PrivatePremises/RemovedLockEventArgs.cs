using System;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    /// <summary>
    /// Event arguments for the <see cref="LockModel"/> that was removed from the <see cref="PrivatePremiseViewModel"/>.
    /// </summary>
    public class RemovedLockEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets/sets the <see cref="LockRowViewModel"/> that the <see cref="LockModel"/> was removed from.
        /// </summary>
        public LockRowViewModel Row { get; set; }

        /// <summary>
        /// Gets/sets the <see cref="LockModel"/> that was removed.
        /// </summary>
        public LockItemViewModel SelectedLock { get; set; }

        #endregion
    }
}
