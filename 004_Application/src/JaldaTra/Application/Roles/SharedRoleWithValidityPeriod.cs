using System;
using System.Collections.Generic;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Common;

#nullable enable

namespace JaldaTra.Application.Roles;

/// <summary>
/// Equality compares the list properties by reference, and with-copies share the same list
/// instances.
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
    string? SharedBy) : IDataEntity;
