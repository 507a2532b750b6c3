using JaldaTra.Domain.Keys;
using JaldaTra.Shared.Keys;

internal sealed class K5HardPacketUpdate(KeyRecord ctx, IKeysProvider keys, PageSource source) : IConnectionChecker
{
    public async Task<bool> CheckAsync(CancellationToken cancellation)
    {
        // Skip this step if the key is not in a state that requires packet reprogramming.
        if (ctx.ProgrammingStatus != KeyProgrammingState.Unknown) return true;

        // A missing organization fails the step, unlike the skip above, which succeeds.
        if (source.Organization == null) return false;
        if (source.NewOrganization == null) return false;

        // Cancellation is checked once here; the update call itself gets no token.
        cancellation.ThrowIfCancellationRequested();

        // Update the K5 key payloads using the current key, original organization,
        // and new organization.
        await keys.UpdateK5KeyHardPackets(ctx.Id, source.Organization, source.NewOrganization);

        return true;
    }
}
