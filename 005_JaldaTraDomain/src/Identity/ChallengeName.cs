/*
 * MFA challenge kinds, serialized by name. Numbering starts at 1, so 0 matches no member.
 */
using System.Text.Json.Serialization;

namespace JaldaTra.Domain.Identity;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ChallengeName
{
    EmailMfa = 1,
    SmsMfa = 2,
    SoftwareTokenMfa = 3
}
