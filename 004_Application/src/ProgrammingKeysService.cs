using JaldaTra.Application.Common;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.ProgrammingKeys.Get;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Get;

public class ProgrammingKeysService : IProgrammingKeyQuery
{
    private readonly IPermissionChecker permissionChecker;
    private readonly IUsersProvider usersProvider;
    
    public ProgrammingKeysService(IPermissionChecker context, IUsersProvider userProvider)
    {
        permissionChecker = context;
        usersProvider = userProvider;
    }

    public async Task<int> GetKeyCount()
    {
        if (!permissionChecker.HasRole("ManageProgrammingKeys"))
        {
            return 0;
        }

        // PageSize = 1 keeps the fetched page to at most one item. Only TotalCount, the count over
        // all pages, is used.
        return (await usersProvider.GetProgrammingKeysByPagination(new PaginationQueryParameters { PageSize = 1 })).TotalCount;
    }

    public async Task<List<DeviceInfo>> GetKeyList()
    {
        // Unlike the other queries, this returns the caller's own keys and does not check the
        // ManageProgrammingKeys role.
        var response = await usersProvider.GetMyProgrammingKeys();
        return response.Data.Select(c => new DeviceInfo(c.Id, c.SerialNumber, c.HardwareVersion, c.SoftwareVersion)).ToList();
    }

    public async Task<List<ProgrammingKey>> GetProgrammingKeys()
    {
        var programmingKeys = await GetProgrammingKeyDtos();
        // The last argument is always false here, because this path never loads the users of each
        // key to learn their visibility.
        return programmingKeys.Select(p => new ProgrammingKey(p.Id, p.State, p.SerialNumber, p.HardwareVersion, p.SoftwareVersion, p.Label, p.IsActive, p.Users.Select(u => u.UserId).ToList(), false)).ToList();
    }

    public async Task<PaginatedResponse<List<ProgrammingKeyDto>>> GetPagedProgrammingKeys(PaginationQueryParameters queryParameters)
    {
        // Without the role, the caller gets an empty page that echoes the requested Page and
        // PageSize with TotalCount 0.
        var pageOfProgrammingKeys =  permissionChecker.HasRole("ManageProgrammingKeys")
            ? await usersProvider.GetProgrammingKeysByPagination(queryParameters)
            : new PaginatedResponse<List<ProgrammingKeyDto>>()
            {
                Data = [],
                Page = queryParameters.Page,
                PageSize = queryParameters.PageSize,
                TotalCount = 0
            };

        return pageOfProgrammingKeys;
    }
    

    public async Task<ProgrammingContext> GetKeyPage()
    {
        var programmingKeys = await GetProgrammingKeyDtos();


        // Select is lazy. The user lookups start when Task.WhenAll enumerates it, one
        // GetProgrammingKeyUsers call per key, all in flight at once. The results keep the order
        // of programmingKeys. With no keys, or without the role, both lists come back empty.
        var dtosTasks = programmingKeys
            .Select(LoadProgrammingKeyWithUsers);

        var results = await Task.WhenAll(dtosTasks);

        // A user granted access by several keys appears once in Entries. DistinctBy keeps that
        // user's first occurrence in key order.
        return new ProgrammingContext
        {
            Keys = results.Select(ToProgrammingKey).ToList(),
            Entries = results.SelectMany(GetUsers).DistinctBy(GetUserId).Select(ToProgrammingTarget).ToList()
        };

        // The ToProgrammingKey method transforms a tuple, which contains a ProgrammingKeyDto and a
        // UsersOfProgrammingKeyDto, into a ProgrammingKey object with specific properties including the ID, state, number,
        // hardware version, software version, label, the list of key user Ids and a boolean that indicates if the key lacks visibility to all items
        ProgrammingKey ToProgrammingKey((ProgrammingKeyDto ProgrammingKey, UsersOfProgrammingKeyDto Users) s)
        {
            var programmingKey = s.ProgrammingKey;
            bool hasRestrictedVisibility = !s.Users.HasVisibilityToAllItems;
            return new(programmingKey.Id, programmingKey.State, programmingKey.SerialNumber, programmingKey.HardwareVersion, programmingKey.SoftwareVersion, programmingKey.Label, programmingKey.IsActive, programmingKey.Users.Select(GetKeyUserId).ToList(), hasRestrictedVisibility);
        }

        Guid GetKeyUserId(ProgrammingKeyUserDto a) => a.UserId;
        Guid GetUserId(UserDto b) => b.Id;

        ProgrammingTarget ToProgrammingTarget(UserDto a)
        {
            return new ProgrammingTarget(a.Id, a.FirstName, a.LastName);
        }

        IEnumerable<UserDto> GetUsers((ProgrammingKeyDto ProgrammingKey, UsersOfProgrammingKeyDto Users) s) => s.Users.Data;
    }

    // The GetProgrammingKeyDtos method asynchronously retrieves a list of ProgrammingKeyDto objects by making a call to the GetProgrammingKeys method on the
    // UsersProvider, or returns an empty list when the caller may not manage programming keys
    async Task<List<ProgrammingKeyDto>> GetProgrammingKeyDtos()
    {
        var programmingKeys = permissionChecker.HasRole("ManageProgrammingKeys")
            ? (await usersProvider.GetProgrammingKeys()).Data
            : new List<ProgrammingKeyDto>();

        return programmingKeys;
    }

    // The LoadProgrammingKeyWithUsers method asynchronously retrieves a tuple of ProgrammingKeyDto and UsersOfProgrammingKeyDto objects by calling the
    // GetProgrammingKeyUsers method on the UsersProvider using the provided programmingKey parameter, and returns the
    // result
    private async Task<(ProgrammingKeyDto, UsersOfProgrammingKeyDto)> LoadProgrammingKeyWithUsers(ProgrammingKeyDto programmingKey) => (programmingKey, await usersProvider.GetProgrammingKeyUsers(programmingKey.Id));
}
