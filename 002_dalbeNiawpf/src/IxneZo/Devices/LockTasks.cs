/*
 * Pairs a lock ID and LockType with a collection of LockTaskHolder entries.
 */
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public class LockTasks
    {
        public Guid LockId
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as an empty List, so Add works without a null check until a caller replaces it.
        /// </summary>
        public ICollection<LockTaskHolder> LockTaskCollection { get; set; } = new List<LockTaskHolder>();

        public LockType Type
        {
            get;
            set;
        }
    }
}
