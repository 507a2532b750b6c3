/*
 * Contract that turns one additional audit event type, or a list of them, into a single string.
 */
using JaldaTra.Shared.AuditLogs;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

public interface IAuditLogAdditionalEventTypeToStringConverter
{
    #region Methods

    string Convert(AuditLogEntryLogAdditionalEventType value);

    string Convert(List<AuditLogEntryLogAdditionalEventType> values);

    #endregion
}
