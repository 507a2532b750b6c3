/*
 * Immutable read model for one audit trail entry: the constructor sets each value once and every
 * property is get-only, so no property can be reassigned after construction.
 */
using JaldaTra.Shared.AuditLogs;
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.AuditLogs.Get
{
    public sealed class AuditTrailDto
    {
        public AuditTrailDto(
            AuditTrailLogEntryEventType type,
            AuditTrailLogEntrySourceType source,
            DateTime? eventOccuredAt,
            string errorCode,
            EntryLogLockDto @lock,
            EntryLogKeyDto key,
            EntryLogRelayDto relay,
            Guid customerSystemId,
            List<AuditLogEntryLogAdditionalEventType> properties,
            DateTime createdAt)
        {
            Type = type;
            Source = source;
            // EventOccuredAt may be null, while CreatedAt always carries a value.
            EventOccuredAt = eventOccuredAt;
            ErrorCode = errorCode;
            Lock = @lock;
            Key = key;
            Relay = relay;
            CustomerSystemId = customerSystemId;
            // The list is stored by reference, not copied, so later changes the caller makes to
            // that list show through Properties.
            Properties = properties;
            CreatedAt = createdAt;
        }

        public AuditTrailLogEntryEventType Type { get; }

        public AuditTrailLogEntrySourceType Source { get; }

        public DateTime? EventOccuredAt { get; }

        public string? ErrorCode { get; }

        public EntryLogLockDto? Lock { get; }

        public EntryLogKeyDto? Key { get; }

        public EntryLogRelayDto? Relay { get; }

        public Guid CustomerSystemId { get; }

        public List<AuditLogEntryLogAdditionalEventType>? Properties { get; }

        public DateTime CreatedAt { get; }
    }
}
