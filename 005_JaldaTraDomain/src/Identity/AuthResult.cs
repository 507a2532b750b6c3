/*
 * Lists sign-in outcomes, serialized by name through JsonStringEnumConverter. Ok is 0, so an unset
 * AuthResult reads as Ok.
 */
using System.Text.Json.Serialization;

namespace JaldaTra.Domain.Identity;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum AuthResult
{
    Ok,
    NotConfirmed,
    NotAuthorized,
    ConnectionError,
    PasswordExpired,
    AccountLocked,
    GeneralError,
    RequiresRespondingToChallenge,
    RequiresSettingUpMfa,
    
    IncorrectConfirmationCode,
    LimitExceeded
}
