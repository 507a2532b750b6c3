using JaldaTra.Domain.Locks.Get;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Roles;
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Users.Get
{
    /// <summary>
    /// OwnUserRoleDto
    /// </summary>
    public class OwnUserRoleDto
    {
        /// <summary>
        /// Identifier of the role.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Of the role.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Of the role.
        /// </summary>
        public RoleType Type { get; set; }

        /// <summary>
        /// All the LockGroups that the role is linked to.
        /// </summary>
        public List<LockGroupDto> LockGroups { get; set; } = [];

        /// <summary>
        /// All the locks that the role is linked to. (This information, along with the LockGroups, can be used to determine which locks the user has access to. Note: not all user roles have locks)
        /// </summary>
        public List<OwnUserRoleLockDto> Locks { get; set; } = [];

        /// <summary>
        /// Contains a list of the Identifiers of all the shared roles that are linked to this role. (This information is used to determine which roles this role can see.)
        /// </summary>
        public List<Guid> LinkedRoles { get; set; } = [];

        /// <summary>
        /// All the permission that the role is linked to.
        /// </summary>
        public List<RolePermissionDto> Permissions { get; set; } = [];

        /// <summary>
        /// Holds the status and dates of the Validity Period. Information every user gets who has this role.
        /// </summary>
        public OwnUserRoleValidityPeriodDto ValidityPeriod { get; set; }

        /// <summary>
        /// (Visible13_4) Located at the top of the profile page and grouping users under their private premise. (A private premise is basically an identifier that is linked to the user. Every user gets one mostly upon activation). /After the activation and only the activation, every new user is also automatically added to the linked roles of the role that has this premise by default./ After the activation, the premises have not meaning anymore.
        /// </summary>
        public PrivatePremiseDto PrivatePremise { get; set; }

        /// <summary>
        /// List of rights of the user based upon 1) the PrivatePremise and User overwrite rights and 2) the LinkedLockGrouprights. Designed to increase the speed of the client program by only passing through this object for user rights.
        /// </summary>
        public List<string> UserRights { get; set; } = [];

        /// <summary>
        /// (Shared_64) The shared premise has no value for the user and is ignored/used to filter out the user in the Install Wizard and Lock cylinder management.
        /// </summary>
        public SharedPremiseDto SharedPremise { get; set; }
    }
}
