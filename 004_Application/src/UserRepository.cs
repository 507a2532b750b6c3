using JaldaTra.Application.Users;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Get;



/// <summary>
/// User's manager
/// </summary>
/// <param name="usersProvider"><see cref="IUsersProvider"/></param>
/// <param name="permissionChecker"><see cref="IPermissionChecker"/></param>
public class UserRepository(IUsersProvider usersProvider, IPermissionChecker permissionChecker) : IUserRepository
{
    /// <summary>
    /// Get users who may manage programming keys
    /// </summary>
    /// <returns>Users</returns>
    public async Task<List<User>> GetAllUsers()
    {
        return (await usersProvider.GetUsers(new()
        {
            Allowed = ["ManageProgrammingKeys"],
            HasAnyUserRight = true
        })).Data.Select(UserMapper.ToUser).ToList();
    }

    /// <summary>
    /// Get a user
    /// </summary>
    /// <param name="id">User's UUID</param>
    /// <returns>User</returns>
    public async Task<User> GetUserById(Guid id)
    {
        return UserMapper.ToUser(await usersProvider.GetUser(id));
    }

    /// <summary>
    /// Get user name by id
    /// </summary>
    /// <param name="id">User's id</param>
    /// <returns>User's name</returns>
    public async Task<string> GetUserEmail(Guid id)
    {
        var user = await usersProvider.GetUser(id);

        // An empty first name gives the last name alone, or "" when that is null. Otherwise the
        // form is "last, first", e.g. "Doe, Jane".
        return string.IsNullOrEmpty(user.FirstName)
            ? user.LastName ?? ""
            : $"{user.LastName}, {user.FirstName}";
    }

    /// <summary>
    /// Get list of main users names
    /// </summary>
    /// <returns>List of users names</returns>
    public async Task<List<string>> GetAllUserNames()
    {
        try
        {
            // Both conditions must hold. A caller who is not a main user, or who has neither role,
            // gets an empty list rather than an error.
            if (!(await GetCurrentUser()).IsMainUser ||
                !permissionChecker.HasAnyRole(["ManageUsers", "ManageProgrammingKeys"]))
            {
                return [];
            }

            // Names keep the provider's last-name order.
            var users = (await usersProvider.GetMainUsers(new()
            {
                Sort = "lastName",
            })).Data;

            // Unlike GetUserEmail, a missing first name still keeps the comma, e.g. "Doe, ".
            return [..users.Select(x => $"{x.LastName}, {x.FirstName}")];
        } catch (IxneZoRestException)
        {
            return [];
        }

    }
    
    /// <summary>
    /// Get my user
    /// </summary>
    /// <returns>Own user</returns>
    public async Task<User> GetDefaultUser()
    {
        return UserMapper.ToOwnUser(await usersProvider.GetUserData());
    }

    /// <summary>
    /// Get the signed-in user
    /// </summary>
    /// <returns>Current user</returns>
    public async Task<User> GetCurrentUser()
    {
        return UserMapper.ToUser(await usersProvider.GetUser(permissionChecker.GetUserId()));
    }
    
    /// <summary>
    /// Get the first user matching a search text
    /// </summary>
    /// <param name="searchText">Search text</param>
    /// <returns>User or null</returns>
    public async Task<User?> GetUserByName(string searchText)
    {
        // Only the first match in the provider's order is used. No match returns null.
        var result =
            (await usersProvider.GetUsers(new() { Search = searchText })).Data.FirstOrDefault();

        return result != null ? UserMapper.ToUser(result) : null;
    }

}
