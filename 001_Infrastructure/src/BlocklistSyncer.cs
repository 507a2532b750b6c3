using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Keys;

/// <summary>
/// Keeps the blocklist stored on a connected key in line with the latest blocklist packet.
/// </summary>
public sealed class BlocklistSyncer(IBlocklistsProvider blocklistsProvider, IKeysProvider keysProvider, Formatter formatter,
    IClientEvents eventSource) : IRefreshService
{
    /// <summary>Loads the newest blocklist packet onto the key when the key is behind.</summary>
    /// <param name="keyStore">Connected key.</param>
    /// <param name="stopToken">Stop token provided by task, means forced disconnect.</param>
    public async Task SyncBlocklistsAsync(IHardPacketService keyStore, CancellationToken stopToken)
    {
        if (formatter.IsSuspended()) return;
        if (!keyStore.IsPacketValid) return;

        var blocklist = await blocklistsProvider.GetBlocklistPacket(keyStore.PacketSize);
        if (stopToken.IsCancellationRequested) return;

        var processed = await ProcessPacketAsync(blocklist.Version, blocklist.IncrementPacket, keyStore, stopToken);
        // A forced disconnect ends the sync before waiting on or committing the key.
        if (stopToken.IsCancellationRequested) return;

        await WaitForKeyAsync(keyStore);
        if (processed)
            keyStore.ResetPacket();
    }

    /// <summary>Waits until the key is ready again.</summary>
    /// <param name="keyStore">Connected key.</param>
    private async Task WaitForKeyAsync(IHardPacketService keyStore)
    {
        // Cancellation is ignored silently; a programming failure is reported as a device error
        // instead of being thrown.
        try
        {
            await keyStore.SubmitPacket(true);
        }
        catch (OperationCanceledException)
        {
        }
        catch (ProgrammingException exception)
        {
            eventSource.OnProgrammingFailed(exception);
        }
    }

    /// <summary>Writes the packet to the key when the key holds an older version.</summary>
    /// <param name="requiredCount">Version of the newest packet.</param>
    /// <param name="lookupKey">Increment packet content.</param>
    /// <param name="keyStore">Connected key.</param>
    /// <param name="stopToken">Stop token provided by task, means forced disconnect.</param>
    /// <returns>True if the packet was processed, false if the key is already up to date.</returns>
    private async Task<bool> ProcessPacketAsync(int requiredCount, string lookupKey, IHardPacketService keyStore,
        CancellationToken stopToken)
    {
        // Equal versions count as up to date, e.g. key 5 and packet 5 skip while key 3 and packet
        // 5 load; no event is raised here.
        if (keyStore.PacketSize >= requiredCount) return false;

        try
        {
            var source = new PageSource
            {
                RequiredCount = requiredCount,
                LookupKey = lookupKey
            };

            if (await new KeyLoader(source, keyStore).CheckAsync(stopToken))
            {
                // The stored programming result is updated only after the key load succeeded.
                await new ProgrammingResultUpdater(keysProvider, source).CheckAsync(stopToken);
                eventSource.OnProgrammingProgress(keyStore, LogLevel.Information);
            }
            else
            {
                eventSource.OnProgrammingProgress(keyStore, LogLevel.Error);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (ProgrammingException)
        {
            eventSource.OnProgrammingProgress(keyStore, LogLevel.Error);
        }

        // Returns true whenever the key was behind, even when loading failed or was cancelled, so
        // the caller still waits for the key and commits.
        return true;
    }
}
