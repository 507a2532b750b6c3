using System;
using System.Collections.Generic;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Common;

#nullable enable

namespace JaldaTra.Application.Roles;

/// <summary>
/// A user's role held through the premises it belongs to: one of the two role kinds whose validity
/// periods the user wizard sets (the keys page puts the periods set there on it; shared roles keep
/// their share's). The user-role list the server sends (UsersRolesDto) doesn't tell this kind
/// apart, so nothing makes one yet.
/// </summary>
public record PremisesLinkedRole(
    Guid Id,
    string Name,
    string Description,
    List<Guid> Premises,
    List<ValidityPeriod> ValidityPeriods,
    RoleType Type,
    string TimeZone,
    List<IIdentifiedItem> AllLocks) : RoleWithValidityPeriod(Id, Name, Description, Premises, ValidityPeriods, Type, TimeZone, AllLocks);
