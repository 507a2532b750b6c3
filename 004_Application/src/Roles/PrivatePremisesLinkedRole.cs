using System;
using System.Collections.Generic;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Common;

#nullable enable

namespace JaldaTra.Application.Roles;

/// <summary>
/// A user's role held through a private premises: LinkedRoleId is the role the private premises
/// links to the user. The keys page puts the periods the user wizard sets on it, and a linked role
/// the user already holds this way keeps its own period when the private premises' period changes.
/// The user-role list the server sends (UsersRolesDto) doesn't tell this kind apart, so nothing
/// makes one yet.
/// </summary>
public record PrivatePremisesLinkedRole(
    Guid Id,
    string Name,
    string Description,
    List<Guid> Premises,
    List<ValidityPeriod> ValidityPeriods,
    RoleType Type,
    string TimeZone,
    List<IIdentifiedItem> AllLocks,
    Guid LinkedRoleId) : RoleWithValidityPeriod(Id, Name, Description, Premises, ValidityPeriods, Type, TimeZone, AllLocks);
