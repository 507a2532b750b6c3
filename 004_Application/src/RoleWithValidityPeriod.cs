/*
 * Bundles a role's identity, type, time zone, premise ids, validity periods and locks into one
 * record.
 */
using System.Collections.Generic;

using JaldaTra.Shared.Roles;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Common;

/// <summary>
/// Record equality compares each member, but the List members compare by reference, not contents.
/// </summary>
public record RoleWithValidityPeriod(
    System.Guid Id,
    string Name,
    string Description,
    List<System.Guid> Premises,
    List<ValidityPeriod> ValidityPeriods,
    RoleType Type,
    string TimeZone,
    List<IIdentifiedItem> AllLocks) : IDataEntity;
