using JaldaTra.Application.Common.Tasks;
using JaldaTra.Domain.Premises;
using JaldaTra.Shared;
using JaldaTra.Application;

/// <summary>
/// Describes and applies changes to premises and their links.
/// </summary>
/// <param name="premisesProvider">Provides access to premise data operations.</param>
public class PremisesSyncer(IPremisesProvider premisesProvider) : ScheduleMatcher<ManagePremisesRouteParameters>
{
    private readonly IPremisesProvider _premisesProvider = premisesProvider;

    /// <summary>
    /// Creates text blocks describing the added, edited and deleted premises and links.
    /// </summary>
    /// <param name="values">The requested premise changes.</param>
    /// <returns>The text blocks describing the requested changes.</returns>
    public override List<TextBlock> FindMatches(ManagePremisesRouteParameters values, ManagePremisesRouteParameters _)
    {
        var logMessages = Primary.AddBlock(SharedStrings.Premises);

        values.AddedPremises.ForEach(premise => logMessages.AddItem(
            premise.Name,
            TaskType.Add,
            premise.Type.Icon,
            default,
            true,
            false,
            true,
            false,
            false));
        values.UpdatedPremises.ForEach(premise => logMessages.AddItem(
            premise.Name,
            TaskType.Edit,
            premise.Type.Icon,
            default,
            true,
            false,
            true,
            false,
            false));
        values.DeletedPremises.ForEach(premise => logMessages.AddItem(
            premise.Name,
            TaskType.Delete,
            premise.Type.Icon,
            default,
            true,
            false,
            true,
            false,
            false));

        // Links get their own block, separate from the premise block.
        var linkMessages = Primary.AddBlock(SharedStrings.PremiseLinks);

        // The label joins both end names, e.g. "Hall" and "Kitchen" give "Hall - Kitchen".
        values.AddedPremiseLinks.ForEach(link => linkMessages.AddItem(
            link.SourcePremise.Name + " - " + link.TargetPremise.Name,
            TaskType.Add,
            default,
            default,
            true,
            false,
            false,
            false,
            false));
        values.DeletedLinks.ForEach(link => linkMessages.AddItem(
            link.SourcePremise.Name + " - " + link.TargetPremise.Name,
            TaskType.Delete,
            default,
            default,
            true,
            false,
            false,
            false,
            false));

        return Primary.TakePendingBlocks();
    }

    /// <summary>
    /// Queues the operations that apply the requested premise changes.
    /// </summary>
    /// <param name="new">The requested premise changes.</param>
    /// <param name="current">Unused second set of parameters.</param>
    /// <returns>The provider holding the queued operations.</returns>
    public override IItemProvider Resolve(
        ManagePremisesRouteParameters @new,
        ManagePremisesRouteParameters current)
    {
        var createPremise = Secondary.AddSection(
            SharedStrings.AddPremises, false, false);
        // Every created premise gets the same role id list, taken from the request as a whole
        // rather than from the premise.
        foreach (var premise in @new.AddedPremises)
            createPremise.Add(
                () => _premisesProvider.CreatePremise(
                    premise.Name,
                    premise.Type.Id,
                    premise.Location,
                    premise.TimeZoneId,
                    @new.ManagePremisesRoles.Select(static entry => entry.Id).ToList()),
                premise.Id,
                Guid.Empty,
                persisted => @new.AddedPremises
                    .Single(entry => entry.Id == persisted.SpanId).Id = persisted.TraceId,
                0);

        // Queued after premise creation. Each lambda reads link.SourcePremise.Id and link.TargetPremise.Id only when
        // it runs, so a link can pick up an Id that the creation callback has already overwritten.
        var createLinks = Secondary.AddSection(SharedStrings.AddPremiseLinks, false, false);
        @new.AddedPremiseLinks.ForEach(link => createLinks.Add(
            () => _premisesProvider.CreatePremiseLink(link.SourcePremise.Id, link.TargetPremise.Id),
            0));

        var updatePremise = Secondary.AddSection(SharedStrings.UpdatePremises, false, false);
        foreach (var premise in @new.UpdatedPremises)
            updatePremise.Add(
            async () =>
                await _premisesProvider.UpdatePremise(
                    premise.Id,
                    premise.Name,
                    premise.Type.Id,
                    premise.Location,
                    premise.TimeZoneId,
                    premise.IsActive),
                0);

        // Link removal is queued before premise removal, so each link is removed while both of its
        // premises still exist.
        var removeLinks = Secondary.AddSection(
            SharedStrings.DeletePremiseLinks, false, false);
        @new.DeletedLinks.ForEach(link =>
            removeLinks.Add(
                () => _premisesProvider.DeletePremiseLink(
                    link.Id),
                0));

        var removePremise = Secondary.AddSection(
            SharedStrings.DeletePremises, false, false);
        @new.DeletedPremises.ForEach(premise => removePremise.Add(
            () => _premisesProvider.DeletePremise(premise.Id),
            0));

        return Secondary;
    }
}
