/*
 * Holds one role as a positional record whose constructor values each seed a second, differently
 * named settable property, so each value is reachable under two names. Record equality compares
 * both sets of properties.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Shared.Roles;

/// <summary>
/// A user role with its locks, lock groups, linked roles, permissions, premises and user rights.
/// </summary>
public record UserRole(
    Guid RoleId,
    string RoleName,
    RoleType RoleKind,
    List<object> LockGroupItems,
    List<object> LockItems,
    List<Guid> LinkedRoleIds,
    List<object> PermissionItems,
    UserFilter PrivatePremiseSource,
    UserFilter SharedPremiseSource,
    List<string> UserRightNames,
    object ValidityPeriodValue)
{
    /// <summary>
    /// This starts as the same list object as LockGroupItems, so adding an item shows up under both
    /// names until LockGroups is given a new list.
    /// </summary>
    public List<object> LockGroups { get; set; } = LockGroupItems;

    public List<object> Locks { get; set; } = LockItems;

    public Guid Id { get; set; } = RoleId;

    public List<Guid> LinkedRoles { get; set; } = LinkedRoleIds;

    public string Name { get; set; } = RoleName;

    public List<object> Permissions { get; set; } = PermissionItems;

    public UserFilter PrivatePremise { get; set; } = PrivatePremiseSource;

    public UserFilter SharedPremise { get; set; } = SharedPremiseSource;

    public RoleType Type { get; set; } = RoleKind;

    /// <summary>
    /// With no setter, this list can't be replaced after construction, but its contents can still
    /// be changed.
    /// </summary>
    public List<string> UserRights { get; } = UserRightNames;

    public object ValidityPeriod { get; set; } = ValidityPeriodValue;
}
