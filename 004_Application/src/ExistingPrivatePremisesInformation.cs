using System;
using System.Collections.Generic;
using JaldaTra.Application;

/// <summary>
/// Represents information about existing private premises and their associated access controls and roles.
/// </summary>
/// <remarks>This record holds the unique identifier of a private premises entity together with its linked roles
/// and locks.</remarks>
public record ExistingPrivatePremisesInformation(Guid PremiseId, IEnumerable<ResourceKey> LinkedRoles, IEnumerable<IIdentifiedItem> LinkedLocks);
