using JaldaTra.Application.Roles;

/// <summary>
/// Represents a private premise with validity period information.
/// </summary>
/// <param name="RoleId">The private premise's ID.</param>
/// <param name="Name">The name of the private premise.</param>
/// <param name="ValidityPeriods">The list of validity periods associated with the private premise.</param>
/// <param name="Locks">The list of locks associated with the private premise.</param>
/// <param name="LinkedRoles">The list of linked roles (i.e. the private premises or building premises) associated with the private premise.</param>
public record RoleDefinition(Guid RoleId, string Name, IEnumerable<ValidityPeriod> ValidityPeriods, List<IIdentifiedItem> Locks, List<GroupKey> LinkedRoles);
