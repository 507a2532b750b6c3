/*
 * Maps blocklist operations onto HTTP calls under the "blocklists" path, with each method building
 * a relative URL and handing it to the gateway from the inherited GetGateway. Create and update
 * send the same name-only CreateBlocklistDto.
 */
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Blocklists.Create;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Domain.Common;

internal class BlocklistsProvider : PageQueryClient, IBlocklistsProvider
{
    public BlocklistsProvider(IEndpointClientProvider endpointClientProvider) : base(endpointClientProvider)
    {
    }

    public Task<PersistedEntity> CreateBlocklist(string name)
    {
        var createBlocklistDto = new CreateBlocklistDto(name);
        return GetGateway().PostTypedAsync<PersistedEntity>("blocklists", createBlocklistDto);
    }

    public Task DeleteBlocklist(Guid blocklistId)
    {
        return GetGateway().DeleteAsync($"blocklists/{blocklistId}");
    }

    public Task UpdateBlocklist(Guid blocklistId, string name)
    {
        var createBlocklistDto = new CreateBlocklistDto(name);
        // The typed PersistedEntity task is returned as a plain Task, so callers never see the
        // response body.
        return GetGateway().PostTypedAsync<PersistedEntity>($"blocklists/{blocklistId}", createBlocklistDto);
    }

    public async Task<PaginatedResponse<List<BlocklistDto>>> GetBlocklists(BlocklistQueryParameters queryParameters)
    {
        // Paging is left to the inherited GetPageAsync, which receives the query parameters
        // unchanged.
        return await GetPageAsync<BlocklistDto>(GetGateway(), "blocklists", queryParameters);
    }

    public Task<BlocklistDto> GetBlocklist(Guid blocklistId)
    {
        return GetGateway().GetAsync<BlocklistDto>($"blocklists/{blocklistId}");
    }

    public Task<BlocklistPacketDto> GetBlocklistPacket(int packetValue)
    {
        // An int needs no escaping in the query string.
        return GetGateway().GetAsync<BlocklistPacketDto>($"blocklists/get-blocklist-packet?packetValue={packetValue}");
    }
}
