using JaldaTra.Application.Premises;
using System.Collections.Generic;

/// <summary>
/// Equality and with-copies share list references; list contents are never compared.
/// </summary>
public record CreatePremisesRouteParameters(List<PremiseType> PremiseTypes, List<PremiseSnapshot> Premises, List<PremiseLink2> PremiseLinks, List<INamedEntity> ManagePremisesRoles);
