/*
 * Converts an AuditTrailDto into an AuditTrailLogEntry through the ToAuditEntry extension. Each
 * private helper derives one constructor argument: the event type, the display user name, the
 * lock, key and relay records, or a managed-by flag. A remote opening key overrides the event
 * type, the name and the flag. After construction, extra programming detail event types may be
 * appended to the entry.
 */
using JaldaTra.Domain.AuditLogs.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.AuditLogs;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Users;

public static class AuditLogMapper
{
    /// <summary>
    /// Arguments are passed by position, so their order must match the AuditTrailLogEntry
    /// constructor.
    /// </summary>
    public static AuditTrailLogEntry ToAuditEntry(this AuditTrailDto auditTrail)
    {
        var entry = new AuditTrailLogEntry(
            GetLockEntryLog(auditTrail)
            , auditTrail.Source
            , auditTrail.ErrorCode
            , auditTrail.CustomerSystemId
            , GetUserName(auditTrail)
            , auditTrail.Lock.ToEntryLogLockResponse()
            , auditTrail.Key.ToEntryLogKeyResponse()
            , auditTrail.Relay.ToEntryLogRelayResponse()
            , auditTrail.Properties
            , auditTrail.EventOccuredAt
            , auditTrail.CreatedAt
            , IsManagedBySydetoEvent(auditTrail)
        );
        // This runs after construction because it reads the entry's own Subject and
        // AdditionalEventTypes, not the DTO.
        ApplyDefaultAdditionalRecords(entry);
        return entry;
    }

    private static string GetUserName(AuditTrailDto auditTrail)
    {
        // A non-blank first or last name wins. Only when that is blank do the fallbacks apply: for
        // example, a key with no names and a null Email yields SharedStrings.RemovedUser, while a
        // missing key or a remote opening key yields "-".
        var fullName = UserNameConverter.GetFullName(auditTrail.Key?.FirstName, auditTrail.Key?.LastName);
        if (!string.IsNullOrWhiteSpace(fullName))
        {
            return fullName;
        }
        if (auditTrail.Key is null)
        {
            return "-";
        }
        if (auditTrail.Key.KeyType == KeyType.RemoteOpeningKey)
        {
            return "-";
        }
        return auditTrail.Key.Email ?? SharedStrings.RemovedUser;
    }

    /// <summary>
    /// Only SnapOpenKey and RemoteOpeningKey entries change. KeyProgrammingTask adds
    /// ProgrammingDetailKeyProgramming, and ProgrammingDetailTimeProgramming adds
    /// ProgrammingDetailLockProgramming. Add runs without checking whether the value is already
    /// present.
    /// </summary>
    private static void ApplyDefaultAdditionalRecords(AuditTrailLogEntry entry)
    {
        var keyType = entry.Subject?.KeyType;
        if (keyType is not (KeyType.SnapOpenKey or KeyType.RemoteOpeningKey))
        {
            return;
        }
        if (entry.AdditionalEventTypes.Contains(AuditLogEntryLogAdditionalEventType.KeyProgrammingTask))
        {
            entry.AdditionalEventTypes.Add(AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyProgramming);
        }
        if (entry.AdditionalEventTypes.Contains(AuditLogEntryLogAdditionalEventType.ProgrammingDetailTimeProgramming))
        {
            entry.AdditionalEventTypes.Add(AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockProgramming);
        }
    }

    /// <summary>
    /// A remote opening key is reported as AccessGranted whatever the DTO's type is.
    /// </summary>
    private static AuditTrailLogEntryEventType GetLockEntryLog(AuditTrailDto auditTrail)
    {
        if (auditTrail.Key?.KeyType == KeyType.RemoteOpeningKey)
        {
            return AuditTrailLogEntryEventType.AccessGranted;
        }
        return auditTrail.Type;
    }

    /// <summary>
    /// A null key gives a null record. Otherwise Counter and UserId go to the constructor and every
    /// other field is copied to the property assigned below.
    /// </summary>
    private static KeyRecord3? ToEntryLogKeyResponse(this EntryLogKeyDto? key)
    {
        if (key is null)
        {
            return null;
        }
        else
        {
            var keyRecord = new KeyRecord3(key.Counter, key.UserId)
            {
                Title = key.Email,
                Description = key.FirstName,
                Token = key.KeyId,
                Rank = key.KeyPacketValue,
                KeyType = key.KeyType,
                Label = key.Label,
                Path = key.LastName,
            };
            return keyRecord;
        }
    }

    private static ValueRecord? ToEntryLogRelayResponse(this EntryLogRelayDto? relay)
    {
        if (relay is null)
        {
            return null;
        }
        else
        {
            var relayRecord = new ValueRecord
            {
                Payload = relay.Calendar,
                SessionId = relay.Id,
                Count = relay.Number,
            };
            return relayRecord;
        }
    }

    /// <summary>
    /// Unlike the key and relay mappers, a null lock yields an empty ItemRecord rather than null.
    /// </summary>
    private static ItemRecord ToEntryLogLockResponse(this EntryLogLockDto? lockDto)
    {
        if (lockDto is null)
        {
            return new ItemRecord();
        }
        else
        {
            var lockRecord = new ItemRecord
            {
                Width = lockDto.LockSerialNumber,
                Code = lockDto.LockId,
                Height = lockDto.Counter,
                Name = lockDto.Cylinder,
            };
            return lockRecord;
        }
    }

    /// <summary>
    /// True for a remote opening key, or when the lock's cylinder equals either literal below
    /// ignoring case. False when there is no lock or no cylinder.
    /// </summary>
    private static bool IsManagedBySydetoEvent(AuditTrailDto auditTrail)
    {
        if (auditTrail.Key?.KeyType == KeyType.RemoteOpeningKey)
        {
            return true;
        }
        var cylinder = auditTrail.Lock?.Cylinder;
        if (cylinder is null)
        {
            return false;
        }
        if (cylinder.ToLower().Equals("N501".ToLower()))
        {
            return true;
        }
        return cylinder.ToLower().Equals("N502".ToLower());
    }
}
