using JaldaTra.Domain.Common;
using JaldaTra.Domain.Keys.Create;
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Domain.Keys.Update;
using JaldaTra.Domain.Roles.Create;
using JaldaTra.Shared.Keys;

namespace JaldaTra.Domain.Keys;

/// <summary>
/// Physical keys come in fob and K5 variants with separate create, packet and initial-data methods;
/// phone keys have only a create method here.
/// </summary>
public interface IKeysProvider
{
    /// <summary>
    /// Moves a key KeyFob to a another blocklist
    /// </summary>
    /// <param name="keyId">The Key's keyId</param>
    /// <param name="blocklistId">The key's blocklistId</param>
    /// <returns></returns>
    Task UpdateKeyFobBlocklist(Guid keyId, Guid blocklistId);
    
    /// <summary>
    /// Method to create the a phone key for a users
    /// </summary>
    /// <param name="userId">The users's identity</param>
    /// <param name="roleIds">The roles the user want to copy to the phone key</param>
    /// <returns>A phone key registered to a user</returns>
    Task<CreateKeyResponseDto> CreatePhoneKey(Guid userId, IEnumerable<Guid> roleIds);
    
    /// <summary>
    /// label, serialNumber, swVersion and hwVersion default to null, so a fob can be created before
    /// hardware details are known. blocklistId is required.
    /// </summary>
    Task<PersistedEntity> CreateKeyFob(Guid userId, IEnumerable<Guid> roleIds, Guid blocklistId,
        string? label = null, string? serialNumber = null, string? swVersion = null, string? hwVersion = null);
    
    /// <summary>
    /// A K5 key takes no label or version arguments at creation.
    /// </summary>
    Task<PersistedEntity> CreateK5Key(Guid userId, IEnumerable<Guid> roleIds, Guid blocklistId);

    /// <summary>
    /// The same role list is added or removed according to action. Add is 0, so a default action
    /// adds.
    /// </summary>
    Task<ModifyKeyRolesResponseDto> ModifyKeyRoles(Guid keyId, IEnumerable<Guid> roleIds, KeyModifyType action);

    Task<RolesForKeyResponseDto> GetRolesForKey(Guid keyId);

    /// <param name="userId">The users's identity</param>
    /// <returns>A page of all keys belonging to the user</returns>
    Task<KeysForUserResponseDto> GetUserKeys(Guid userId);
    
    /// <summary>
    /// Retrieves a list of blocked keys.
    /// </summary>
    /// <param name="queryParameters"></param>
    /// <returns>A page of blocked keys.</returns>
    Task<PaginatedResponse<List<BlockedKeyDto>>> GetBlockedKeys(PaginationQueryParameters queryParameters);

    Task<KeyHardPacketInformationQueryResponseDto> GetHardPacket(Guid keyId);

    Task UpdateHardPacket(Guid keyId, string data);

    /// <summary>
    /// Hard packet and commissioning packet are written together for K5 keys, whereas fobs use
    /// UpdateHardPacket alone.
    /// </summary>
    Task UpdateK5KeyHardPackets(Guid keyId, string hardPacketData, string commissioningPacketData);
    
    /// <summary>
    /// Needs the logicalKeyId as well as the keyId.
    /// </summary>
    Task UpdateKeyState(Guid keyId, Guid logicalKeyId, KeyProgrammingState state);
    
    /// <summary>
    /// Retrieves the commission packet and programming packet for a key
    /// </summary>
    /// <param name="keyId">The key's keyId</param>
    /// <returns>A valid commission packet and programming packet</returns>
    Task<KeyPacketQueryResponseDto> GetKeyPacketData(Guid keyId);
    
    Task<K5KeyPacketQueryResponseDto> GetK5KeyPacketData(Guid keyId);
    
    /// <summary>
    /// true blocks and false unblocks.
    /// </summary>
    Task BlockOrUnblockKey(Guid keyId, bool block);
    
    Task SoftDeleteKey(Guid keyId);
    
    /// <summary>
    /// Updates some properties on a PhysicalKey. Only the PhysicalKey type is hardware based.
    /// </summary>
    Task UpdateInitialData(Guid keyId, string? label, string serialNumber, string? swVersion,
        string? hwVersion);

    /// <summary>
    /// The K5 counterpart of UpdateInitialData has no software or hardware version fields.
    /// </summary>
    Task UpdateK5KeyInitialData(Guid keyId, string? label, string serialNumber);
    
    /// <summary>
    /// Takes the same arguments as UpdateKeyFobBlocklist.
    /// </summary>
    Task UpdateBlocklistId(Guid keyId, Guid blocklistId);

    Task<CommissionPacketQueryResponseDto> GetCommissioningPacket(Guid keyId);
    
    Task<K5KeyHardPacketDataQueryResponseDto> GetHardPacketData(Guid keyId);
    
    /// <summary>
    /// Tells the backend that a key has been programmed (with results)
    /// </summary>
    /// <param name="ackPacket">The programming results</param>
    Task UpdateProgrammingResults(string ackPacket);

    Task UpdateKeyClearingState(Guid keyId, KeyClearingState state);

    /// <summary>
    /// Looked up by serial number string, not by Guid.
    /// </summary>
    Task<KeyDto> GetKey(string serialNumber);

}
