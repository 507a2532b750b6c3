/*
 * Names the causes of a programming failure. JsonStringEnumConverter writes them as member names,
 * so renaming a member changes the JSON.
 */
using System.Text.Json.Serialization;

namespace JaldaTra.Domain.Common.Exceptions;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ProgrammingExceptionType
{
    None,
    LockNotConnected,
    ProgrammingPacketCreationFailed,
    InvalidLockConnected,
    UnblockBlockedKeyFailed
}
