/*
 * Sign-up outcomes, serialized by name. Ok is 0, the default value.
 */
using System.Text.Json.Serialization;

namespace JaldaTra.Domain.Identity;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SignupResult
{
    Ok,
    UsernameInUse,
    UserValidationError,
    SomethingWentWrong
}
