/*
 * Declares the asynchronous operations the domain uses for users, programming keys and secrets:
 * creating, reading, updating and deleting them, linking keys to users, inviting users and
 * resetting their MFA. Create and update calls return a PersistedEntity, and list queries return a
 * PaginatedResponse, while GetProgrammingKeysByUserId and GetMyProgrammingKeys return a plain
 * Response. GetMyProgrammingKeys, UpdateMyProgrammingKeyVersions and GetUserData take no user id,
 * so the implementation decides which user they act on.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.ProgrammingKeys.Get;
using JaldaTra.Domain.ProgrammingKeys.Update;
using JaldaTra.Domain.Secrets.Get;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Shared.ProgrammingKeys;
using JaldaTra.Shared.Users;

namespace JaldaTra.Domain.Users;

public interface IUsersProvider
{
    /// <summary>
    /// Links an existing key to an existing user by their ids; DeleteProgrammingKeyLinkFromUser
    /// removes that link and takes its ids in the same order.
    /// </summary>
    Task AssignProgrammingKeyToUser(Guid programmingKeyId, Guid userId);

    Task<PersistedEntity> CreateProgrammingKey(
        string label,
        int serialNumber,
        bool isActive,
        string? hardwareVersion,
        string? softwareVersion);

    Task AdminResetUserMfa(Guid userId);

    Task CreateSecret(
        SecretType type,
        string value);

    /// <summary>
    /// The string parameters are positional and mostly nullable, so order matters: here language
    /// comes before phoneNumber.
    /// </summary>
    Task<PersistedEntity> CreateUser(
        string? firstName,
        string? lastName,
        string email,
        string language,
        string? phoneNumber,
        string? company,
        string? title,
        DateTime? employmentEndDate,
        string? info1,
        string? info2);

    Task DeleteUser(Guid userId);

    Task DeleteProgrammingKey(Guid programmingKeyId);

    Task DeleteProgrammingKeyLinkFromUser(Guid programmingKeyId, Guid userId);

    Task<Response<List<GetMyProgrammingKeysDto>>> GetMyProgrammingKeys();

    Task<ProgrammingKeyDto> GetProgrammingKey(Guid programmingKeyId);

    Task<UsersOfProgrammingKeyDto> GetProgrammingKeyUsers(Guid programmingKeyId);

    Task<PaginatedResponse<List<ProgrammingKeyDto>>> GetProgrammingKeysByPagination(
        PaginationQueryParameters queryParameters);

    /// <summary>
    /// Takes no query parameters, yet still returns the paginated response type.
    /// </summary>
    Task<PaginatedResponse<List<ProgrammingKeyDto>>> GetProgrammingKeys();

    Task<Response<List<ProgrammingKeyDto>>> GetProgrammingKeysByUserId(Guid userId);

    Task<GetSecretResponse> GetSecret(SecretType type);

    Task<UserDto> GetUser(Guid userId);

    Task<PaginatedResponse<List<UserDto>>> GetUsers(UserQueryParameters queryParameters);

    Task<PaginatedResponse<List<UserDto>>> GetMainUsers(UserQueryParameters queryParameters);

    Task<PaginatedResponse<List<UserDto>>> GetUsersByPagination(UserQueryParameters queryParameters);

    /// <summary>
    /// Instructions may be null.
    /// </summary>
    Task InviteUser(
        Guid userId,
        IEnumerable<Instructions>? instructions);

    /// <summary>
    /// Unlike CreateProgrammingKey, there is no serial number here, and the key's id comes last.
    /// </summary>
    Task<PersistedEntity> UpdateProgrammingKey(
        string label,
        bool isActive,
        string? hardwareVersion,
        string? softwareVersion,
        Guid id);

    Task<UpdateProgrammingKeyStateResponseDto> UpdateProgrammingKeyState(ProgrammingKeyState newState, Guid id);

    /// <summary>
    /// Parameter order differs from CreateUser: phoneNumber comes before language here, so swapped
    /// string arguments would still compile.
    /// </summary>
    Task<PersistedEntity> UpdateUser(
        Guid userId,
        string? firstName,
        string? lastName,
        string email,
        string? phoneNumber,
        string language,
        string? company,
        string? title,
        DateTime? employmentEndDate,
        string? info1,
        string? info2);

    Task<UpdateMyProgrammingKeyVersionsResponseDto> UpdateMyProgrammingKeyVersions(
        string? hardwareVersion,
        string? softwareVersion,
        Guid id);

    Task<OwnUserDetailsDto> GetUserData();
}
