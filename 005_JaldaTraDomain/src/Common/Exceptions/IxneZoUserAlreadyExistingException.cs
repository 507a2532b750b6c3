/*
 * Reports a REST failure because a user already exists, adding the existing user's data to the
 * usual IxneZoRestException context so a catcher can read it through ExistingUserInfo.
 */
using JaldaTra.Domain.Users.Get;

namespace JaldaTra.Domain.Common.Exceptions;

public class IxneZoUserAlreadyExistingException : IxneZoRestException
{
    private readonly UserDto _existingUserInfo;

    public IxneZoUserAlreadyExistingException(
        IxneZoErrorResponse errorResponse,
        string responseBody,
        string requestBody,
        string url,
        string method,
        UserDto existingUserInfo,
        Guid customerSystemId,
        string environment
        )
        : base(errorResponse, responseBody, requestBody, url, method, customerSystemId, environment)
    {
        // Here existingUserInfo comes before customerSystemId, unlike the base order, and it is
        // stored without a null check.
        _existingUserInfo = existingUserInfo;
    }

    public UserDto ExistingUserInfo => _existingUserInfo;
}
