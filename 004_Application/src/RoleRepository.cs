/*
 * Keeps role query state next to the injected roles and premises providers and a thread-safe cache
 * keyed by Guid; the two checks only report whether a search term or filter is set.
 */
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Roles.Get;
using System.Collections.Concurrent;

public partial class RoleRepository(IRolesProvider rolesProvider, IPremisesProvider premisesProvider) : IRoleRepository
{
    /// <summary>
    /// A concurrent dictionary lets several threads read and write entries keyed by Guid without
    /// extra locking.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, IList<RoleSummary>> premisesByRole = new();
    private readonly IRolesProvider roleProvider = rolesProvider;
    private readonly IPremisesProvider premisesProvider = premisesProvider;
    private string? searchTerm;
    private string? filter;
    private RoleQueryParameters? queryParameters;

    [NonSerialized]
    internal string? pendingToken;

    public bool HasRoles()
    {
        return searchTerm != null;
    }

    public bool HasAnyRole()
    {
        return filter != null;
    }
}
