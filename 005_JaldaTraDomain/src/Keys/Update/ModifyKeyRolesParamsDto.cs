/*
 * Request parameters: a KeyModifyType action and the role Guids it applies to.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Keys.Update
{
    public class ModifyKeyRolesParamsDto
    {
        private KeyModifyType _action;
        private IEnumerable<Guid> _roles;

        public KeyModifyType Action { get => _action; set => _action = value; }
        /// <summary>
        /// The sequence is stored by reference and is not checked for null or duplicates.
        /// </summary>
        public IEnumerable<Guid> Roles { get => _roles; set => _roles = value; }
    }
}
