/*
 * Declares the premises operations: creating, updating, deleting and reading premises, linking
 * premises to each other, managing premise types and listing premise time zones. Create calls
 * return a PersistedEntity, and updates and deletes address the entity by Guid.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Premises.Common;
using JaldaTra.Domain.Premises.Get;
using JaldaTra.Domain.TimeZones.Get;
using JaldaTra.Shared.Premises;

namespace JaldaTra.Domain.Premises;

public interface IPremisesProvider
{
    Task<PersistedEntity> CreatePremise(
        string name,
        Guid premiseTypeId,
        NodeLocation nodeLocation,
        string timeZoneId,
        List<Guid> roleIds);
    
    /// <summary>
    /// Links a source premise to a target premise. DeletePremiseLink takes the link's own id, not
    /// the pair of premises.
    /// </summary>
    Task<PersistedEntity> CreatePremiseLink(Guid sourceId, Guid targetId);

    Task<PaginatedResponse<List<PremiseTimeZoneDto>>> GetPremiseTimeZones();
    
    Task<PersistedEntity> CreatePremiseType(string name, PremiseIcon icon);

    Task DeletePremise(Guid premiseId);

    Task DeletePremiseLink(Guid premiseLinkId);

    Task<PremiseFullDto> GetPremise(Guid premiseId);
    
    /// <summary>
    /// Method to get premises 
    /// </summary>
    /// <param name="queryParameters"></param>
    Task<PaginatedResponse<GetPremisesResult>> GetPremises(PaginationQueryParameters queryParameters);

    Task<List<PremiseTypeDto>> GetPremiseTypes();

    /// <summary>
    /// isPrivate can be set only here, since CreatePremise has no such parameter. Role ids can be
    /// given only at creation.
    /// </summary>
    Task UpdatePremise(Guid premiseId, string name, Guid premiseTypeId, NodeLocation nodeLocation, string timeZoneId,
        bool isPrivate);
}
