using JaldaTra.Application.Users;

/// <summary>
/// The user reads of UserRepository, under which ServiceRegistry registers it and KeyQueryService and
/// PremiseShareService take it. Written from UserRepository's public members, which the first commit
/// declared without the interface.
/// </summary>
public interface IUserRepository
{
    Task<List<User>> GetAllUsers();

    Task<User> GetUserById(Guid id);

    Task<string> GetUserEmail(Guid id);

    Task<List<string>> GetAllUserNames();

    Task<User> GetDefaultUser();

    Task<User> GetCurrentUser();

    Task<User?> GetUserByName(string searchText);
}
