/*
 * Record grouping a premise snapshot with its linked roles, existing locks and linked locks, with
 * properties set only through the constructor.
 */
using System.Collections.Generic;
using JaldaTra.Application;

public record CreatePrivatePremiseInformation(
    PremiseSnapshot Premise,
    IEnumerable<ResourceKey> LinkedRoles,
    IEnumerable<IIdentifiedItem> ExistingLocks,
    IEnumerable<IIdentifiedItem> LinkedLocks);
