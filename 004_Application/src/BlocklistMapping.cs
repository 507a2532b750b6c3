/*
 * Maps a blocklist DTO onto a BlocklistGroup through an extension method.
 */
using JaldaTra.Application.Blocklists;
using JaldaTra.Domain.Blocklists.Get;

// ReSharper disable once CheckNamespace
internal static class BlocklistMapping
{
    public static BlocklistGroup ToBlocklistGroup(this BlocklistDto dto)
    {
        // A null CurrentVersion selects the constructor without a version, so its Version is never
        // read.
        return dto.CurrentVersion is not null
            ? new BlocklistGroup(dto.Id, dto.Name, dto.CurrentVersion.Version)
            : new BlocklistGroup(dto.Id, dto.Name);
    }
}
