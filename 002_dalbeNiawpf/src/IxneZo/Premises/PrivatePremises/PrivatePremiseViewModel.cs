using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using CommunityToolkit.Mvvm.ComponentModel;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Roles;
using JaldaTra.Shared.Users;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    /// <summary>
    /// A premise.
    /// </summary>
    public partial class PrivatePremiseViewModel : ObservableValidatorBase, ICloneable
    {
        #region Properties

        /// <summary>
        /// The premise id.
        /// </summary>
        [ObservableProperty]
        private Guid _id;

        /// <summary>
        /// The linked role IDs of the premise.
        /// </summary>
        [ObservableProperty]
        private List<Guid> _linkedRoleIds;

        /// <summary>
        /// The name of the premise.
        /// </summary>
        [ObservableProperty]
        private string _name;

        /// <summary>
        /// The type of the premise.
        /// </summary>
        [ObservableProperty]
        private PremiseType _premiseType;

        /// <summary>
        /// The private role.
        /// </summary>
        [ObservableProperty]
        private RoleWithDetails _privateRole;

        /// <summary>
        /// The linked locks of the premise.
        /// </summary>
        [ObservableProperty]
        private List<LockSummary> _linkedLocks = new List<LockSummary>();

        /// <summary>
        /// List of existing locks.
        /// </summary>
        [ObservableProperty]
        private List<LockSummary> _existingLocks = new List<LockSummary>();

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new premise.
        /// </summary>
        /// <param name="id"><see cref="Guid"/> the premise id.</param>
        /// <param name="name">The name of the premise.</param>
        /// <param name="privateRole">The private role.</param>
        /// <param name="premiseType">The type of the premise.</param>
        /// <param name="linkedRoleIds">The list of role ids that are linked to the premise.</param>
        /// <param name="linkedLocks">The list of locks that are linked to the premise.</param>
        public PrivatePremiseViewModel(Guid id, string name, RoleWithDetails privateRole, PremiseType premiseType, List<Guid> linkedRoleIds, List<LockSummary> linkedLocks)
        {
            // The lists are stored as given, not copied; a null linkedLocks replaces the empty
            // default and makes the lock queries below throw.
            Id = id;
            LinkedRoleIds = linkedRoleIds;
            Name = name;
            PremiseType = premiseType;
            PrivateRole = privateRole;
            LinkedLocks = linkedLocks;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets all locks that are linked to the premise, and the existing locks.
        /// </summary>
        /// <returns>The list of locks that are linked to this premise.</returns>
        public List<LockSummary> GetAllLocks()
        {
            // Linked locks come first, then existing ones; a lock in both lists appears twice,
            // since Concat does not remove duplicates.
            return LinkedLocks.Concat(ExistingLocks).ToList();
        }

        /// <summary>
        /// Gets the list of locks in the premises that belong to this premises and not to any other premise.
        /// </summary>
        /// <returns>List of <see cref="LockSummary"/> that has been added to a premise and doesn't belong to any other premise.</returns>
        public List<LockSummary> GetBelonginglocks()
        {
            // Together with GetExternalLocks this splits LinkedLocks in two: each linked lock
            // lands in exactly one of the results.
            return LinkedLocks.Where(x => x.GetPremiseId() == Id).ToList();
        }

        /// <summary>
        /// Gets the list of locks that doesn't belong to this premise.
        /// </summary>
        /// <returns>List of <see cref="LockSummary"/> that belongs to other premise.</returns>
        public List<LockSummary> GetExternalLocks()
        {
            return LinkedLocks.Where(x => x.GetPremiseId() != Id).ToList();
        }

        /// <summary>
        /// Check this premise's private role to find a role item that matches the permission type.
        /// </summary>
        /// <param name="permissionType"><see cref="PermissionType"/> permission to evaluate.</param>
        /// <returns>True if private role has the permission given in the parameter, false otherwise.</returns>
        public bool HasPrivateRoleGivenPermissionAllowed(PermissionType permissionType)
        {
            // A premise without a private role is treated as granting no permissions, rather than
            // throwing.
            if (PrivateRole is null)
                return false;

            // An empty Permissions list yields false.
            return PrivateRole.Permissions.Any(permission => permission.GetPermission() == permissionType);
        }

        public object Clone()
        {
            // PremiseType is rebuilt and both lists are new, but the locks and the role inside are
            // shared with the original. ExistingLocks is not passed, so the clone starts with an
            // empty list. A null PremiseType or LinkedRoleIds throws here.
            return new PrivatePremiseViewModel(Id, Name, PrivateRole, new PremiseType { Icon = PremiseType.Icon, Id = PremiseType.Id, Name = PremiseType.Name }, LinkedRoleIds.ToList(), LinkedLocks.ToList());
        }
        #endregion
    }
}
