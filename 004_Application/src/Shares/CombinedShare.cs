/*
 * Positional record grouping several share ids with one email, lock list, validity period and
 * premises.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Application.Roles;
using static JaldaTra.Application.Roles.ValidityPeriod;

namespace JaldaTra.Application.Shares;

/// <summary>
/// Record equality compares both lists by reference, not by their contents.
/// </summary>
public record CombinedShare(
   Guid Id,
   List<Guid> ShareIds,
   string Email,
   List<string> Locks,
   ValidityPeriod ValidityPeriod,
   string Name,
   string SharedBy,
   Guid Premises );
