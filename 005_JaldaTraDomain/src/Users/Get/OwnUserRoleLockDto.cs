using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Users.Get
{
    /// <summary>
    /// OwnUserRoleLockDto
    /// </summary>
    public class OwnUserRoleLockDto
    {
        /// <summary>
        /// Identifier of the lock.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Of the lock.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Of the lock.
        /// </summary>
        public string SerialNumber { get; set; } = string.Empty;

        /// <summary>
        /// Of the lock.
        /// </summary>
        public LockType Type { get; set; }

        /// <summary>
        /// Identifiers of all the lock groups.
        /// </summary>
        public List<Guid> LockGroupIds { get; set; } = [];

        /// <summary>
        /// Defines the status of a remote open installation for this role and lock.
        /// </summary>
        public RemoteOpenDto RemoteOpen { get; set; } = new();
    }
}
