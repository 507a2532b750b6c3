/*
 * Holds the role ids for a key and a count of hidden roles.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Keys.Get
{
    public class RolesForKeyResponseDto
    {
        /// <summary>
        /// There is no default: Roles reads null and HiddenRoleCount reads zero until they are set.
        /// </summary>
        private IEnumerable<Guid> roles;
        private int hiddenRoleCount;

        public IEnumerable<Guid> Roles { get => roles; set => roles = value; }
        public int HiddenRoleCount { get => hiddenRoleCount; set => hiddenRoleCount = value; }
    }
}
