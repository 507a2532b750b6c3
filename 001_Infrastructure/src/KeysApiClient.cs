/*
 * Implements IKeysProvider by turning each key operation into one call on the gateway returned by
 * the inherited GetGateway(), or into GetPageAsync for the paged block list. Key and user ids are
 * placed in the route. Operations that need a body first build a parameter DTO. Each method
 * returns the gateway's task directly without awaiting it, so results and exceptions reach the
 * caller only when it awaits. The class keeps no state of its own; the endpoint client provider is
 * passed straight to the base class, which owns how gateways are obtained.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Keys.Create;
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Domain.Keys.Update;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Shared.Keys;

internal class KeysApiClient : PageQueryClient, IKeysProvider
{
    public KeysApiClient(IEndpointClientProvider endpointClientProvider) : base(endpointClientProvider)
    {
    }

    public Task<KeyDto> GetKey(string serialNumber)
    {
        // Looks the key up by serial number as a query parameter rather than by id in the path,
        // using the gateway's raw-typed GET.
        return GetGateway().GetRawAsync<KeyDto>($"keys?serialNumber={serialNumber}", true);
    }
    
    public Task BlockOrUnblockKey(Guid keyId, bool block)
    {
        var parameters = new UpdateBlockedKeyParamsDto
        {
            Blocked = block
        };
        // One route serves both blocking and unblocking, and only the Blocked flag in the body
        // differs. The response is typed as KeyDto, but the method returns a plain Task, so the
        // caller sees only completion.
        return GetGateway().PostTypedAsync<KeyDto>($"keys/fobs/{keyId}/blocked", parameters);
    }

    public Task<KeyPacketQueryResponseDto> GetKeyPacketData(Guid keyId)
    {
        // Posts with no body, and the server response carries the generated data.
        // GetK5KeyPacketData posts to the same route and differs only in the response type it
        // deserializes into, so the caller picks the method whose shape it expects.
        return GetGateway().PostNoBodyAsync<KeyPacketQueryResponseDto>($"keys/fobs/{keyId}/generate-hard-packet-data");
    }
    
    public Task<K5KeyPacketQueryResponseDto> GetK5KeyPacketData(Guid keyId)
    {
        return GetGateway().PostNoBodyAsync<K5KeyPacketQueryResponseDto>($"keys/fobs/{keyId}/generate-hard-packet-data");
    }

    public Task SoftDeleteKey(Guid keyId)
    {
        return GetGateway().DeleteAsync($"keys/fobs/{keyId}/soft-delete");
    }

    public Task UpdateKeyState(Guid keyId, Guid logicalKeyId, KeyProgrammingState state)
    {
        var parameters = new UpdateKeyProgrammingStateParamsDto
        {
            ProgrammingState = state
        };
        // The logical key id travels as the routeId query parameter, while the programming state
        // goes in the body to the fob's base route.
        return GetGateway().PostAsync($"keys/fobs/{keyId}"
                                       + $"?routeId={logicalKeyId}", parameters);
    }
    
    public Task UpdateKeyClearingState(Guid keyId, KeyClearingState state)
    {
        var parameters = new UpdateKeyClearingStateParamsDto()
        {
            ClearingState = state
        };
        // Uses the same fob route as UpdateKeyState but sends no routeId, and its body carries a
        // clearing state instead of a programming state.
        return GetGateway().PostAsync($"keys/fobs/{keyId}", parameters);
    }
    
    public Task UpdateHardPacket(Guid keyId, string data)
    {
        var parameters = new UpdateHardPacketParamsDto()
        {
            HardPacket = data
        };
        // Uses the singular hard-packet route with one packet. The K5 variant below posts to
        // hard-packets with a hard packet and a commissioning packet together.
        return GetGateway().PostAsync($"keys/fobs/{keyId}/hard-packet", parameters);
    }
    
    public Task UpdateK5KeyHardPackets(Guid keyId, string hardPacketData, string commissioningPacketData)
    {
        var parameters = new UpdateK5KeyHardPacketParamsDto()
        {
            HardPacket = hardPacketData,
            CommissioningPacket = commissioningPacketData
        };
        return GetGateway().PostAsync($"keys/fobs/{keyId}/hard-packets", parameters);
    }
    
    public Task<PaginatedResponse<List<BlockedKeyDto>>> GetBlockedKeys(PaginationQueryParameters queryParameters)
    {
        // The block list lives at a top-level route outside keys/. Paging is delegated to the base
        // class's GetPageAsync using the caller's query parameters.
        return GetPageAsync<BlockedKeyDto>(GetGateway(), $"block-list"
                                  , queryParameters);
    }
    
    public Task<KeyHardPacketInformationQueryResponseDto> GetHardPacket(Guid keyId)
    {
        return GetGateway().GetAsync<KeyHardPacketInformationQueryResponseDto>($"keys/fobs/{keyId}/hard-packet");
    }

    public Task UpdateKeyFobBlocklist(Guid keyId, Guid blocklistId)
    {
        var parameters = new UpdateKeyFobBlocklistDto(blocklistId);
        // Shares its route with UpdateBlocklistId but sends a different DTO. The typed response is
        // dropped because the method returns a plain Task.
        return GetGateway().PostTypedAsync<KeyHardPacketInformationQueryResponseDto>($"keys/fobs/{keyId}/blocklist", parameters);
    }

    public Task<CreateKeyResponseDto> CreatePhoneKey(Guid userId, IEnumerable<Guid> roleIds)
    {
        var parameters = new CreateKeyDto(userId, roleIds);
        return GetGateway().PostTypedAsync<CreateKeyResponseDto>($"keys/phone", parameters);
    }
    
    public Task<PersistedEntity> CreateK5Key(Guid userId, IEnumerable<Guid> roleIds, Guid blocklistId)
    {
        var parameters = new CreateKeyFobDto
        {
            UserId = userId,
            Roles = roleIds,
            BlocklistId = blocklistId
        };
        // Reuses CreateKeyFobDto but sets only user, roles and blocklist. Label, serial number and
        // versions stay at their defaults and are posted to the K5 fob route.
        return GetGateway().PostTypedAsync<PersistedEntity>($"keys/K5/fobs", parameters);
    }

    public Task<PersistedEntity> CreateKeyFob(Guid userId
                                                   , IEnumerable<Guid> roleIds
                                                   , Guid blocklistId
                                                   , string? label = null
                                                   , string? serialNumber = null
                                                   , string? swVersion = null
                                                   , string? hwVersion = null)
    {
        var parameters = new CreateKeyFobDto
        {
            UserId = userId
            , Roles = roleIds
            , BlocklistId= blocklistId
            , Label = label
            , SerialNumber = serialNumber
            , SwVersion = swVersion
            , HwVersion = hwVersion
        };
        // Optional label, serial and version values default to null and are copied unchanged into
        // the DTO. A fob created without them can have them set later through UpdateInitialData.
        return GetGateway().PostTypedAsync<PersistedEntity>($"keys/fobs", parameters);
    }

    public Task<RolesForKeyResponseDto> GetRolesForKey(Guid keyId)
    {
        return GetGateway().GetAsync<RolesForKeyResponseDto>($"keys/fobs/{keyId}/roles");
    }
    
    public Task<KeysForUserResponseDto> GetUserKeys(Guid userId)
    {
        return GetGateway().GetAsync<KeysForUserResponseDto>($"keys/user/{userId}");
    }
    
    public Task<ModifyKeyRolesResponseDto> ModifyKeyRoles(Guid keyId, IEnumerable<Guid> roleIds, KeyModifyType action)
    {
        var parameters = new ModifyKeyRolesParamsDto
        {
            Roles = roleIds,
            Action = action
        };
        // The role list and the action value are sent together in one body, and the server's
        // response is returned to the caller.
        return GetGateway().PostTypedAsync<ModifyKeyRolesResponseDto>($"keys/fobs/{keyId}/roles", parameters);
    }

    public Task UpdateInitialData(Guid keyId, string label, string serialNumber, string swVersion, string hwVersion)
    {
        var parameters = new UpdateInitialDataParamsDto
        {
            Label = label,
            SerialNumber = serialNumber,
            SwVersion = swVersion,
            HwVersion = hwVersion
        };
        return GetGateway().PostAsync($"keys/fobs/{keyId}/initial-data", parameters);
    }

    public Task UpdateK5KeyInitialData(Guid keyId, string label, string serialNumber)
    {
        var parameters = new UpdateK5KeyInitialDataParamsDto
        {
            Label = label,
            SerialNumber = serialNumber,
        };
        // The K5 route takes only label and serial number, with no software or hardware versions,
        // unlike UpdateInitialData.
        return GetGateway().PostAsync($"keys/K5/fobs/{keyId}/initial-data", parameters);
    }
    
    public Task UpdateBlocklistId(Guid keyId, Guid blocklistId)
    {
        var parameters = new SetKeyFobBlocklistParamsDto()
        {
            BlocklistId = blocklistId
        };
        return GetGateway().PostAsync($"keys/fobs/{keyId}/blocklist", parameters);
    }

    public Task<CommissionPacketQueryResponseDto> GetCommissioningPacket(Guid keyId)
    {
        return GetGateway().GetAsync<CommissionPacketQueryResponseDto>($"keys/fobs/{keyId}/generate-commissioning-packet");
    }
    
    public Task<K5KeyHardPacketDataQueryResponseDto> GetHardPacketData(Guid keyId)
    {
        return GetGateway().GetAsync<K5KeyHardPacketDataQueryResponseDto>($"keys/K5/fobs/{keyId}/hard-packet");
    }

    public Task UpdateProgrammingResults(string ackPacket)
    {
        var parameters = new AcknowledgmentPacketDto
        {
            AckPacket = ackPacket
        };
        // Posts to the bare keys route with no key id, so the acknowledgment packet string is the
        // only input.
        return GetGateway().PostAsync("keys", parameters);
    }
}
