/*
 * Carries one batch of premise changes: added, deleted and updated snapshots, added and deleted
 * links, plus role entities.
 */
using System.Collections.Generic;
using JaldaTra.Application.Common;

namespace JaldaTra.Application;

/// <summary>
/// Record equality compares these lists by reference, so equal contents held in different list
/// instances compare unequal.
/// </summary>
public record ManagePremisesRouteParameters(List<PremiseSnapshot> AddedPremises, List<PremiseSnapshotLink> AddedPremiseLinks, List<PremiseSnapshot> DeletedPremises, List<PremiseSnapshotLink> DeletedLinks, List<PremiseSnapshot> UpdatedPremises, List<IDataEntity> ManagePremisesRoles);
