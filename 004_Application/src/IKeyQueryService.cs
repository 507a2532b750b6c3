/*
 * Looks up keys by id or by a systemDeviceId string (either lookup may return null), pages blocked
 * keys, and filters one id's keys by KeyType values.
 */
using JaldaTra.Application.Keys;
using JaldaTra.Domain.Common;
using JaldaTra.Shared.Keys;

public interface IKeyQueryService
{
    Task<Key?> GetKeyById(Guid id);
    Task<Key?> GetKeyByName(string systemDeviceId);
    Task<List<BlockedKey>> GetKeysPage(PaginationQueryParameters paginationParams);
    Task<IEnumerable<Key>> GetKeysByType(Guid id, params KeyType[] keyTypes);
    Task<Guid> GetKeyId(Guid id);
}
