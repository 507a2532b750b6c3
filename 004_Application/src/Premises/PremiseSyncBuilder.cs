/*
 * Turns one request for new premise types, premises and links into a preview and then into
 * creation steps. FindMatches builds display blocks, grouping premises by type. Resolve queues
 * provider calls in three sections: types, then premises, then links. Callbacks on each step
 * rewrite ids in the request, so later steps read the ids returned by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JaldaTra.Domain.Premises;
using JaldaTra.Shared.Premises;
namespace JaldaTra.Application.Premises;

public class PremiseSyncBuilder(IPremisesProvider premisesProvider) : ScheduleMatcher<CreatePremisesRouteParameters>
{
    readonly IPremisesProvider _premisesProvider = premisesProvider;

    public override List<TextBlock> FindMatches(CreatePremisesRouteParameters request, CreatePremisesRouteParameters response)
    {
        var mods = Primary.AddBlock(JaldaTra.Shared.SharedStrings.PremiseTypes);
        request.PremiseTypes.ForEach(a => mods.AddItem(a.Name, Common.Tasks.TaskType.Add, a.Icon));

        var pMods = Primary.AddBlock(JaldaTra.Shared.SharedStrings.Premises);
        // Premises that share a type id form one group. For example, three premises of one type
        // give one item "3 x TypeName" with three child items.
        var pGrouped = request.Premises.GroupBy(a => a.Type.Id);

        foreach (var g in pGrouped)
        {
            // Single throws if the request holds no type, or more than one type, with the group's
            // id.
            var type = request.PremiseTypes.Single(a => a.Id == g.Key);
            var m = pMods.AddItem($"{g.Count()} x {type.Name}", Common.Tasks.TaskType.Add, type.Icon);

            foreach (var p in g)
                m.AddItem(p.Name, Common.Tasks.TaskType.Default);
        }

        var plMods = Primary.AddBlock(JaldaTra.Shared.SharedStrings.PremiseLinks);
        request.PremiseLinks.ForEach(a =>
            plMods.AddItem($"{a.SourcePremise.Name} - {a.TargetPremise.Name}", Common.Tasks.TaskType.Add));

        return Primary.TakePendingBlocks();
    }

    public override IItemProvider Resolve(CreatePremisesRouteParameters request, CreatePremisesRouteParameters response)
    {
        var ptMods = Secondary.AddSection(JaldaTra.Shared.SharedStrings.AddPremiseTypes, false, false);
        request.PremiseTypes.ForEach(t =>
            ptMods.Add(() => _premisesProvider.CreatePremiseType(t.Name, t.Icon), t.Id, trace =>
            {
                // After a type is created, premises still holding the request id (SpanId) switch
                // to the created id (TraceId). The premise lambdas read t.Type.Id only when they
                // run, so they pick up this change.
                foreach (var premise in request.Premises.Where(a => a.Type.Id == trace.SpanId))
                    premise.Type.Id = trace.TraceId;
            }));

        var pnMods = Secondary.AddSection(JaldaTra.Shared.SharedStrings.AddPremises, false, false);
        request.Premises.ForEach(t =>
            pnMods.Add(() => _premisesProvider.CreatePremise(t.Name, t.Type.Id, t.Location, t.TimeZoneId, request.ManagePremisesRoles.Select(a => a.Id).ToList()), t.Id, Guid.Empty, trace =>
            {
                // Both ends of each link are remapped, so a link between two new premises gets
                // both created ids.
                foreach (var link in request.PremiseLinks.Where(a => a.SourcePremise.Id == trace.SpanId))
                    link.SourcePremise.Id = trace.TraceId;

                foreach (var link in request.PremiseLinks.Where(a => a.TargetPremise.Id == trace.SpanId))
                    link.TargetPremise.Id = trace.TraceId;
            }));

        var plMods = Secondary.AddSection(JaldaTra.Shared.SharedStrings.AddPremiseLinks, false, false);
        request.PremiseLinks.ForEach(t =>
            plMods.Add(() => _premisesProvider.CreatePremiseLink(t.SourcePremise.Id, t.TargetPremise.Id)));
        
        return Secondary;
    }
}
