/*
 * Wraps a remote REST gateway for operations on users, programming keys and secrets. Most methods
 * build a relative route, often with a Guid or a query-parameter object written into it, plus a
 * request DTO, then return the task from the gateway that GetGateway supplies. GetProgrammingKeys
 * and GetUsers go through the base GetPageAsync helper instead of making a single request.
 * CreateUser is the one instance method that reads the raw HTTP response itself, and it uses the
 * stored session state to enrich the exception it throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Users;
using JaldaTra.Shared.ProgrammingKeys;
using JaldaTra.Domain;
using JaldaTra.Domain.Secrets;
using JaldaTra.Domain.ProgrammingKeys.Create;
using JaldaTra.Domain.ProgrammingKeys.Update;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Domain.Users.Create;
using JaldaTra.Domain.Users.Update;
using JaldaTra.Domain.Secrets.Get;
using JaldaTra.Domain.Secrets.Create;
using JaldaTra.Domain.ProgrammingKeys.Get;
using System.Text.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JaldaTra.Shared.Users;


class UsersProvider : PageQueryClient, IUsersProvider
{
    /// <summary>
    /// Read only on CreateUser's failure path, to supply the session id and host name to the
    /// exception.
    /// </summary>
    private JaldaTra.Infrastructure.AWS.SessionState sessionState;

    /// <summary>
    /// Static and given an explicit client instead of calling GetGateway, so it can be called
    /// without a UsersProvider instance.
    /// </summary>
    public static Task<SydetoAuthenticationTokenResponse> RequestAuthenticationToken(RestApiClient apiClient, Guid pairingCode)
        => apiClient.GetRawAsync<SydetoAuthenticationTokenResponse>($"SetIxneZoAuthenticationToken/{pairingCode}", true);

   
    public UsersProvider(IEndpointClientProvider clientProvider, JaldaTra.Infrastructure.AWS.SessionState sessionState) : base(clientProvider)
    {
        this.sessionState = sessionState;
    }

    public Task<OwnUserDetailsDto> GetUserData()
        => GetGateway().GetAsync<OwnUserDetailsDto>($"GetUserData");

    public Task<PersistedEntity> UpdateProgrammingKey(string label, bool isActive, string hardwareVersion, string softwareVersion, Guid id)
        => GetGateway().PostTypedAsync<PersistedEntity>($"UpdateProgrammingKey/{id}", new UpdateProgrammingKeyDto { Label = label, IsActive = isActive, HardwareVersion = hardwareVersion, SoftwareVersion = softwareVersion });

    public Task<UpdateProgrammingKeyStateResponseDto> UpdateProgrammingKeyState(ProgrammingKeyState newState, Guid id)
        => GetGateway().PostTypedAsync<UpdateProgrammingKeyStateResponseDto>($"UpdateProgrammingKeyState/{id}/Users/", new UpdateProgrammingKeyStateDto { NewState = newState });

    public Task<UpdateMyProgrammingKeyVersionsResponseDto> UpdateMyProgrammingKeyVersions(string hardwareVersion, string softwareVersion, Guid id)
        => GetGateway().PostTypedAsync<UpdateMyProgrammingKeyVersionsResponseDto>($"UpdateMyProgrammingKeyVersions/{id}", new UpdateProgrammingKeyVersionsDto { HardwareVersion = hardwareVersion, SoftwareVersion = softwareVersion });

    public Task AdminResetUserMfa(Guid userId)
        => GetGateway().DeleteAsync($"AdminResetUserMfa/{userId}/");

    /// <summary>
    /// ToList enumerates the instructions once, when the call is made; a null sequence makes ToList
    /// throw ArgumentNullException.
    /// </summary>
    public async Task InviteUser(Guid userId, IEnumerable<Instructions> instructions)
        => await GetGateway().PostAsync($"users/{userId}/invitation", new CreateInvitationDto(instructions.ToList()));

    public Task DeleteUser(Guid userId)
        => GetGateway().DeleteAsync($"users/{userId}");

    public Task AssignProgrammingKeyToUser(Guid programmingKeyId, Guid userId)
        => GetGateway().PostNoBodyAsync($"ConnectProgrammingKey/{programmingKeyId}/Users/{userId}");

    public Task<PersistedEntity> CreateProgrammingKey(string label, int serialNumber, bool isActive, string hardwareVersion, string softwareVersion)
        => GetGateway().PostTypedAsync<PersistedEntity>($"CreateProgrammingKey", new CreateProgrammingKeyDto { Label = label, SerialNumber = serialNumber, IsActive = isActive, HardwareVersion = hardwareVersion, SoftwareVersion = softwareVersion });

    /// <summary>
    /// The parameters' ToString output is appended straight after the route name with no separator,
    /// so that string has to carry its own query-string syntax.
    /// </summary>
    public Task<JaldaTra.Domain.Common.PaginatedResponse<List<UserDto>>> GetMainUsers(UserQueryParameters queryParameters)
        => GetGateway().GetAsync<JaldaTra.Domain.Common.PaginatedResponse<List<UserDto>>>($"GetMainUsers{queryParameters}");

    public Task CreateSecret(SecretType type, string value)
        => GetGateway().PostAsync($"CreateSecret", new CreateSecretDto() { Type = type, Value = value });

    public async Task<PersistedEntity> CreateUser(string firstName, string lastName, string email, string language, string phoneNumber, string company, string title, DateTime? employmentEndDate, string info1, string info2)
    {
        // The end date is formatted as day.month.year with two-digit day and month, and a null
        // date stays null. Replace strips every plus sign, so "+123" becomes "123", and a null
        // phone number throws here. The constructor takes company, the date and the info fields
        // before language, phone and title, which is a different order from this method's
        // parameters.
        var createUser = new CreateUserDto(firstName, lastName, email, company, employmentEndDate?.ToString("dd.MM.yyyy"), info1, info2, language, phoneNumber.Replace("+", ""), title);

        // A bool interpolates as "True", so the route sent is "CreateUser/IsInvite/True".
        var result = await GetGateway().PostRawAsync($"CreateUser/IsInvite/{true}", createUser, true);

        // The body from GetRequestId is parsed as a UserDto, with enums read as names, before the
        // status is checked, so the failure path also receives this parsed object.
        var userDto = JsonConvert.DeserializeObject<UserDto>(result.GetRequestId(), new StringEnumConverter());

        // Only 201 Created counts as success. Every other status, including other 2xx codes, falls
        // through to the exception.
        if (result.GetResponse().StatusCode == HttpStatusCode.Created)
        {
            return new PersistedEntity
            {
                Id = userDto.Id,
            };
        }

        // The error response holds only empty placeholders. The exception carries the serialized
        // request, the label "CreateUser.CreateUser", the DTO name and the session id. Its host
        // name is null when the session has no credential.
        throw new IxneZoUserAlreadyExistingException(
            new IxneZoErrorResponse(string.Empty, string.Empty
            , new List<InvalidParam>(), 0, string.Empty, string.Empty), result.GetRequestId(),
            JsonConvert.SerializeObject(createUser, new StringEnumConverter()),
            $"{nameof(CreateUser)}.{nameof(CreateUser)}", $"{nameof(CreateUserDto)}", userDto,
            sessionState.SessionId, sessionState.Credential?.HostName);
    }

    public async Task DeleteProgrammingKey(Guid programmingKeyId)
        => await GetGateway().DeleteAsync($"DeleteProgrammingKey/{programmingKeyId}");

    public Task DeleteProgrammingKeyLinkFromUser(Guid programmingKeyId, Guid userId)
        => GetGateway().DeleteAsync($"DeleteProgrammingKeyLinkFromUser/{programmingKeyId}/Users/{userId}");

    public async Task<Response<List<GetMyProgrammingKeysDto>>> GetMyProgrammingKeys()
        => await GetGateway().GetAsync<Response<List<GetMyProgrammingKeysDto>>>($"GetMyProgrammingKeys");

    public Task<ProgrammingKeyDto> GetProgrammingKey(Guid programmingKeyId)
        => GetGateway().GetAsync<ProgrammingKeyDto>($"GetProgrammingKey/{programmingKeyId}");

    public async Task<JaldaTra.Domain.Common.PaginatedResponse<List<ProgrammingKeyDto>>> GetProgrammingKeysByPagination(PaginationQueryParameters queryParameters)
        => await GetGateway().GetAsync<JaldaTra.Domain.Common.PaginatedResponse<List<ProgrammingKeyDto>>>($"GetProgrammingKeys{queryParameters}");

    /// <summary>
    /// Uses GetPageAsync with default PaginationQueryParameters, whereas
    /// GetProgrammingKeysByPagination sends the caller's parameters in a single request.
    /// </summary>
    public async Task<JaldaTra.Domain.Common.PaginatedResponse<List<ProgrammingKeyDto>>> GetProgrammingKeys() =>  await GetPageAsync<ProgrammingKeyDto>(GetGateway(), $"GetProgrammingKeys", new PaginationQueryParameters());

    public async Task<Response<List<ProgrammingKeyDto>>> GetProgrammingKeysByUserId(Guid userId)
        =>await GetGateway().GetAsync<Response<List<ProgrammingKeyDto>>>($"GetProgrammingKeys/Users/{userId}");

    /// <summary>
    /// The enum is written into the query by its ToString name.
    /// </summary>
    public Task<GetSecretResponse> GetSecret(SecretType type)
        => GetGateway().GetAsync<GetSecretResponse>($"GetSecret?type={type}");

    public Task<UserDto> GetUser(Guid userId)
        => GetGateway().GetAsync<UserDto>($"GetUser/{userId}");

    /// <summary>
    /// Goes through GetPageAsync with the caller's parameters, unlike GetUsersByPagination, which
    /// appends them to the route of one GetAsync call.
    /// </summary>
    public async Task<JaldaTra.Domain.Common.PaginatedResponse<List<UserDto>>> GetUsers(UserQueryParameters queryParameters)
        => await GetPageAsync<UserDto>(GetGateway(), $"GetUsers", queryParameters);

    public Task<JaldaTra.Domain.Common.PaginatedResponse<List<UserDto>>> GetUsersByPagination(UserQueryParameters queryParameters)
        => GetGateway().GetAsync<JaldaTra.Domain.Common.PaginatedResponse<List<UserDto>>>($"GetUsers{queryParameters}");

    public Task<PersistedEntity> UpdateUser(Guid userId, string firstName, string lastName, string email, string phoneNumber, string language, string company, string title, DateTime? employmentEndDate, string info1, string info2)
    {
        // Null company, title, info1 and info2 are sent as empty strings, while null names, email
        // and language pass through unchanged.
        var updateUser = new UpdateUserDto
        {
            Company = company ?? "",
            Title = title ?? "",
            Email = email,
            EmploymentEndDate = employmentEndDate?.ToString("dd.MM.yyyy"),
            FirstName = firstName,
            Info1 = info1 ?? "",
            Info2 = info2 ?? "",
            Language = language,
            LastName = lastName,
            PhoneNumber = phoneNumber.Replace("+", "")
        };

        // Posts to the same "users/{userId}" route that DeleteUser calls with DELETE.
        return GetGateway().PostTypedAsync<PersistedEntity>($"users/{userId}", updateUser);
    }

    public Task<UsersOfProgrammingKeyDto> GetProgrammingKeyUsers(Guid programmingKeyId)
        => GetGateway().GetAsync<UsersOfProgrammingKeyDto>($"GetUsers/ProgrammingKeys/{programmingKeyId}/Users");
}
