/*
 * Answers key queries by calling the keys provider and turning its responses into application Key
 * objects, with each key's roles fetched in a separate call. GetKeyById reuses the type-filtered
 * user query with one key type and takes its first match. The blocked-keys page also looks up each
 * key's user to fill in names.
 */
using JaldaTra.Application.Keys;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Shared.Keys;

public class KeyQueryService : IKeyQueryService
{
    private readonly IKeysProvider keysProvider;
    private readonly IUserRepository userRepository;

    public KeyQueryService(IKeysProvider keysProvider, IUserRepository userRepository)
    {
        this.keysProvider = keysProvider;
        this.userRepository = userRepository;
    }

    public async Task<Key?> GetKeyById(Guid userId)
    {
        // default(KeyType) is the enum's zero value, so only keys of that type count; the result
        // is null when the user has none.
        var keys = await this.GetKeysByType(userId, default(KeyType));
        return keys.FirstOrDefault();
    }

    public async Task<Key?> GetKeyByName(string keyId)
    {
        var responseKeysProvider = await this.keysProvider.GetKey(keyId);
        // Roles are looked up by the KeyId returned from the provider, not by the name passed in.
        return KeyExtensions.ToApplicationKey(await this.keysProvider.GetRolesForKey(responseKeysProvider.KeyId), responseKeysProvider);
    }

    public async Task<Guid> GetKeyId(Guid keyId)
    {
        var response = await this.keysProvider.GetKeyPacketData(keyId);
        return response.LogicalKeyId;
    }

    public async Task<IEnumerable<Key>> GetKeysByType(Guid userId, params KeyType[] keyTypes)
    {
        var responseKeysProvider = await this.keysProvider.GetUserKeys(userId);
        var keys = new List<Key>();

        // An empty keyTypes array matches nothing, giving an empty list; roles are awaited one key
        // at a time, keeping provider order.
        foreach (var key in responseKeysProvider.Keys.Where(s => keyTypes.Contains(s.KeyType)))
        {
            keys.Add(KeyExtensions.ToApplicationKey(await this.keysProvider.GetRolesForKey(key.KeyId), key));
        }

        return keys;
    }

    public async Task<List<BlockedKey>> GetKeysPage(PaginationQueryParameters query)
    {
        var blockedKeys = new List<BlockedKey>();
        var blockedKeysResponse = await this.keysProvider.GetBlockedKeys(query);

        foreach (var blockedKey in blockedKeysResponse.Data)
        {
            // An empty user id skips the lookup; names fall back to empty strings then, and also
            // when the repository returns null.
            var user = blockedKey.UserId != Guid.Empty
                ? await this.userRepository.GetUserById(blockedKey.UserId)
                : null;

            blockedKeys.Add(new BlockedKey(
                blockedKey.KeyId,
                blockedKey.KeyType,
                blockedKey.Label,
                user?.FirstName ?? string.Empty,
                user?.LastName ?? string.Empty,
                blockedKey.BlockedDate));
        }

        return blockedKeys;
    }
}
