/*
 * Pairs a lock id with the access types to grant on it.
 */
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JaldaTra.Domain.Roles.Create
{
    public class CreateRoleLockGroupLockAccessTypeDto
    {
        public required Guid LockId { get; set; }

        /// <summary>
        /// required forces initializers to set this, so the empty default list is always replaced.
        /// </summary>
        public required List<AccessType> AccessTypes { get; set; } = new List<AccessType>();
    }
}
