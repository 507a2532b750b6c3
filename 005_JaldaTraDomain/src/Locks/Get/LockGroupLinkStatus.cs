/*
 * States of a lock's link to a lock group, including pending programming in either direction.
 * Serialized by name.
 */
using System.Text.Json.Serialization;

namespace JaldaTra.Domain.Locks.Get;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum LockGroupLinkStatus
{
    Linked,
    PendingLinkProgramming,
    PendingUnlinkProgramming,
    LockInOtherLockGroup
}
