/*
 * Carries four lists (premise types, premise snapshots, snapshot links and role entities) together
 * in one positional record.
 */
using JaldaTra.Application.Premises;
using System.Collections.Generic;
using JaldaTra.Application.Common;

public record CreatePremisesRouteParameters(List<PremiseType> PremiseTypes, List<PremiseSnapshot> Premises, List<PremiseSnapshotLink> PremiseLinks, List<IDataEntity> ManagePremisesRoles);
