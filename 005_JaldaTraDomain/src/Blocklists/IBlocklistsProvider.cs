/*
 * Declares creating, renaming, deleting and reading blocklists by Guid, and listing them in pages.
 * It also declares fetching a blocklist packet by an integer value.
 */
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Domain.Common;

namespace JaldaTra.Domain.Blocklists;

public interface IBlocklistsProvider
{
    Task<PersistedEntity> CreateBlocklist(string name);
    Task DeleteBlocklist(Guid blocklistId);
    Task UpdateBlocklist(Guid blocklistId, string name);
    Task<PaginatedResponse<List<BlocklistDto>>> GetBlocklists(BlocklistQueryParameters queryParameters);
    Task<BlocklistDto> GetBlocklist(Guid blocklistId);
    Task<BlocklistPacketDto> GetBlocklistPacket(int packetValue);
}
