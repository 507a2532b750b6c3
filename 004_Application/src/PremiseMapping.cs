/*
 * Converts premise DTOs, from a single full record or a paginated result, into PremiseSnapshot
 * models, and pairs snapshots into source and target link groups. Both list paths deduplicate
 * premise types by Id before the private ToPremises runs, because it looks each type up with
 * Single. That method then gives every snapshot the same combined link list, and ToPremiseGroups
 * later resolves those links against the snapshots themselves. Node locations fall back to 100 for
 * each missing coordinate.
 */
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.Premises.Common;
using JaldaTra.Domain.Premises.Get;

public static class PremiseMapping
{
    public static PremiseSnapshot ToPremise(this PremiseFullDto weirdPremise) =>
        new()
        {
            Name = weirdPremise.Name,
            Id = weirdPremise.Id,
            Type = weirdPremise.Type.ToApplicationPremiseType(),
            IsPrivate = PremiseRights.IsEditingAllowed([.. weirdPremise.Allowed]),
            Links = [.. weirdPremise.PremiseLinks.Select(premiseLink => new PremiseLink { Identifier = premiseLink.Id, NodeId = premiseLink.SourceId, ParentId = premiseLink.TargetId })],
            Location = ToNodeLocation(weirdPremise.Tags),
            TimeZoneId = weirdPremise.TimeZoneId,
            IsActive = weirdPremise.IsPrivate
        };

    /// <summary>
    /// Builds one group per distinct link Identifier, resolving NodeId to the source premise and
    /// ParentId to the target. Links whose source or target is absent from premises are dropped,
    /// and the premises sequence is enumerated again for every link.
    /// </summary>
    public static List<PremiseSnapshotLink> ToPremiseGroups(this IEnumerable<PremiseSnapshot> premises)
    {
        List<PremiseSnapshotLink> detailGridModeles = [];
        foreach (var premiseLink in premises.SelectMany(p => p.Links))
        {
            // Needed because snapshots built by the list converters all carry the same links, so
            // each link is met once per premise.
            if (detailGridModeles.Exists(m => m.Id == premiseLink.Identifier))
            {
                continue;
            }

            // SingleOrDefault throws if two premises share an Id, here and in the target lookup
            // below.
            var slavePremise = premises.SingleOrDefault(p => p.Id == premiseLink.NodeId);
            if (slavePremise == null)
            {
                continue;
            }

            var managerPremise = premises.SingleOrDefault(p => p.Id == premiseLink.ParentId);
            if (managerPremise == null)
            {
                continue;
            }

            detailGridModeles.Add(new PremiseSnapshotLink
            {
                Id = premiseLink.Identifier,
                SourcePremise = slavePremise,
                TargetPremise = managerPremise
            });
        }

        return detailGridModeles;
    }

    /// <summary>
    /// Keeps only the type's Id; the private ToPremises later resolves it back against a type list.
    /// </summary>
    public static PremiseDto ToPremiseDto(this PremiseFullDto weirdPremise) => new()
    {
        Id = weirdPremise.Id,
        IsPrivate = weirdPremise.IsPrivate,
        Allowed = [.. weirdPremise.Allowed],
        Name = weirdPremise.Name,
        Tags = weirdPremise.Tags,
        TimeZoneId = weirdPremise.TimeZoneId,
        TypeId = weirdPremise.Type.Id
    };

    public static List<PremiseSnapshot> ToPremises(this PaginatedResponse<GetPremisesResult> pagedPremiseViewModel)
    {
        // Keeps the first type per Id so the Single lookup in the private ToPremises does not
        // throw on repeated types.
        var premiseTypes = pagedPremiseViewModel.Data.PremiseTypes.GroupBy(pt => pt.Id, pt => pt)
            .Select(group => group.First())
            .ToList();

        return pagedPremiseViewModel.Data.Premises.ToPremises(premiseTypes, pagedPremiseViewModel.Data.PremiseLinks);
    }

    public static List<PremiseSnapshot> ToPremiseModels(this List<PremiseFullDto> weirdPremises)
    {
        var premiseTypes = weirdPremises.Select(wp => wp.Type)
            .GroupBy(pt => pt.Id, pt => pt)
            .Select(grp => grp.First());

        // Links are deduplicated by their SourceId and TargetId pair, not by Id. Two links with
        // different Ids but the same endpoints collapse to the first one seen.
        var premiseLinks = weirdPremises.SelectMany(wp => wp.PremiseLinks)
            .GroupBy(pl => new
            {
                pl.SourceId,
                pl.TargetId
            }, pl => pl)
            .Select(group => group.First());

        return weirdPremises.Select(p => p.ToPremiseDto())
            .ToList().ToPremises(premiseTypes.ToList(), premiseLinks.ToList());
    }

    public static PremiseType ToApplicationPremiseType(this PremiseTypeDto premiseType) =>
        new()
        {
            Id = premiseType.Id,
            Icon = premiseType.Icon,
            Name = premiseType.Name,
        };

    /// <summary>
    /// Each coordinate falls back to 100 on its own. For example, a Manager location with X = 40
    /// and no Y yields (40, 100).
    /// </summary>
    private static NodeLocation ToNodeLocation(Tags? tags) => tags switch
    {
        null => new NodeLocation(100, 100),
        _ => new NodeLocation(tags.Manager?.NodeLocation?.X ?? 100, tags.Manager?.NodeLocation?.Y ?? 100),
    };

    /// <summary>
    /// Single throws if a premise's TypeId matches no type or several. Every snapshot receives the
    /// full premiseLinks list, not only the links that touch it.
    /// </summary>
    private static List<PremiseSnapshot> ToPremises(this List<PremiseDto> premises, List<PremiseTypeDto> premiseTypes, List<PremiseLinkDto> premiseLinks) =>
        [.. premises.Select(premise => new
            {
                Premise = premise,
                PremiseType = premiseTypes.Single(pt => pt.Id == premise.TypeId)
            })
            .Select(item => new PremiseSnapshot
            {
                Id = item.Premise.Id,
                IsActive = item.Premise.IsPrivate,
                Name = item.Premise.Name,
                Location = ToNodeLocation(item.Premise.Tags),
                IsPrivate = PremiseRights.IsEditingAllowed([.. item.Premise.Allowed]),
                Type = new PremiseType { Id = item.PremiseType.Id, Icon = item.PremiseType.Icon, Name = item.PremiseType.Name },
                Links =[.. premiseLinks.Select(pl => new PremiseLink { Identifier = pl.Id, NodeId = pl.SourceId, ParentId = pl.TargetId })],
                TimeZoneId = item.Premise.TimeZoneId
            })];
}
