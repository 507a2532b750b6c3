/*
 * Asynchronous reads of programming keys: as device info, as domain keys, as a context page, as a
 * count, or as a paginated DTO response.
 */
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.ProgrammingKeys.Get;

public interface IProgrammingKeyQuery
{
    Task<List<DeviceInfo>> GetKeyList();

    Task<List<ProgrammingKey>> GetProgrammingKeys();

    Task<ProgrammingContext> GetKeyPage();

    Task<int> GetKeyCount();

    Task<PaginatedResponse<List<ProgrammingKeyDto>>> GetPagedProgrammingKeys(PaginationQueryParameters queryParameters);
}
