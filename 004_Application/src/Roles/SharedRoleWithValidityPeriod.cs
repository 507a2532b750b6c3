using System;
using System.Collections.Generic;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Common;

#nullable enable

namespace JaldaTra.Application.Roles;

/// <summary>
/// A role shared with the user: a user's role with the name of who shared it. Equality compares
/// the list properties by reference, and with-copies share the same list instances.
/// </summary>
public record SharedRoleWithValidityPeriod(
    Guid Id,
    string Name,
    string? Description,
    List<Guid> Premises,
    List<ValidityPeriod> ValidityPeriods,
    RoleType Type,
    string? TimeZone,
    List<IIdentifiedItem> AllLocks,
    string? SharedBy) : RoleWithValidityPeriod(Id, Name, Description ?? string.Empty, Premises, ValidityPeriods, Type, TimeZone ?? string.Empty, AllLocks);
