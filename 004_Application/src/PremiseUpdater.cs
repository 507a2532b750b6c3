/// <summary>
/// Sets a premise's time zone through the provider, passing back its name, type, manager location
/// and privacy as read, and skipping the write when the stored zone already matches exactly.
/// </summary>
internal class PremiseUpdater : IKeyUpdater
{
    private readonly JaldaTra.Domain.Premises.IPremisesProvider _provider;

    public PremiseUpdater(JaldaTra.Domain.Premises.IPremisesProvider provider)
    {
        _provider = provider;
    }

    public async Task UpdateKey(Guid premiseId, string timeZoneId)
    {
        var hit = await _provider.GetPremise(premiseId);

        if (hit.TimeZoneId == timeZoneId)
        {
            return;
        }

        // Without a manager, a location built from (0, 0) is sent instead.
        var manager = hit.Tags.Manager?.NodeLocation ?? new JaldaTra.Domain.Premises.Common.NodeLocation(0, 0);

        await _provider.UpdatePremise(premiseId, hit.Name, hit.Type.Id, manager, timeZoneId, hit.IsPrivate);
    }
}
