/*
 * Event data holding an old and a new premise ID plus a page ID, all as plain settable Guid
 * properties.
 */
using System;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public class LockPremiseChangedEventArgs : EventArgs
    {
        public Guid NewPremiseId
        {
            get;
            set;
        }

        public Guid OldPremiseId
        {
            get;
            set;
        }

        public Guid PageId
        {
            get;
            set;
        }
    }
}
