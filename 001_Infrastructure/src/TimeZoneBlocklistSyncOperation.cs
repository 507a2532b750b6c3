using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.TimeZones;
using JaldaTra.Shared.Locks;

/// <summary>
/// Loads the lock entry and stores its time-zone and blocklist packets.
/// </summary>
/// <param name="config">Device configuration that identifies the lock.</param>
/// <param name="pageSource">Target that receives the loaded values.</param>
/// <param name="catalog">Query service used to load the lock entry.</param>
/// <param name="timeZonesProvider">Provider used to fetch time-zone data, when present.</param>
/// <param name="blocklistsProvider">Provider used to fetch blocklist data, when present.</param>
internal sealed class TimeZoneBlocklistSyncOperation(
    LockRequest config,
    PageSource pageSource,
    ILockQueryService catalog,
    ITimeZonesProvider timeZonesProvider,
    IBlocklistsProvider blocklistsProvider)
    : IConnectionChecker
{
    /// <summary>
    /// Loads the lock entry, then the time-zone and blocklist packets.
    /// </summary>
    /// <param name="cancellationToken">Token used to stop execution.</param>
    /// <returns><see langword="true"/> when all steps completed.</returns>
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // The entry is loaded first because the blocklist fetch below is keyed by its blocklist value.
        var entry = await catalog.GetLockDevice(config.OwnerId, config.SessionId, config.Kind);
        // Programming work stores the entry's version through SetEntryBlocklistVersion; every other
        // work type stores it through SetEntryVersion.
        if (config.Operation != WorkType.Program)
            pageSource.SetEntryVersion(entry.Slot);
        else
            pageSource.SetEntryBlocklistVersion(entry.Slot);

        // Each provider may be null; a missing one skips its packets and the step still returns
        // true.
        if (timeZonesProvider is not null)
        {
            // Checked before each fetch, so cancellation stops the run between fetches.
            cancellationToken.ThrowIfCancellationRequested();
            var timeZones = await timeZonesProvider.GetTimeZoneDstPacket(config.Notes);
            pageSource.SetTimeZonePacket(timeZones.Packet);
            pageSource.SetTimeZoneVersion(timeZones.Version);
        }

        if (blocklistsProvider is not null)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var blocklist = await blocklistsProvider.GetBlocklistPacket(entry.Level);
            pageSource.SetBlocklistFullPacket(blocklist.FullPacket);
            pageSource.SetFetchedBlocklistVersion(blocklist.Version);
            pageSource.SetBlocklistIncrementPacket(blocklist.IncrementPacket);
        }

        return true;
    }
}
