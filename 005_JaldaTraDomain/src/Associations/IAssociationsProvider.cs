using JaldaTra.Domain.Associations.Get;
using JaldaTra.Domain.Common;

namespace JaldaTra.Domain.Associations;

// Methods for working with ACS associations
public interface IAssociationsProvider
{
    /// <summary>
    /// Takes no paging or filter arguments, though the result comes back as a paginated response.
    /// </summary>
    Task<PaginatedResponse<List<AssociationDto>>> GetAssociations();
    /// <summary>
    /// Takes no user id, so the target user must come from the caller's context rather than an
    /// argument.
    /// </summary>
    Task DeleteCurrentUserSydetoId();
}
