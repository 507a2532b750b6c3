using JaldaTra.Shared.AuditLogs;

/// <summary>
/// Represents an audit log entry dictating what has exactly happened.
/// </summary>
public class AuditTrailLogEntry
{
    /// <summary>
    /// Event type.
    /// </summary>
    public AuditTrailLogEntryEventType EventType { get; }

    /// <summary>
    /// Event source type.
    /// </summary>
    public AuditTrailLogEntrySourceType SourceType { get; }

    /// <summary>
    /// Date and time of the event.
    /// </summary>
    public DateTime? OccurredAt { get; }

    /// <summary>
    /// User handle.
    /// </summary>
    public string? UserName { get; }

    /// <summary>
    /// Actor.
    /// </summary>
    public ItemRecord Actor { get; }

    /// <summary>
    /// Subject.
    /// </summary>
    public KeyRecord3 Subject { get; }

    /// <summary>
    /// Context.
    /// </summary>
    public ValueRecord Context { get; }

    /// <summary>
    /// Correlation Id.
    /// </summary>
    public Guid CorrelationId { get; }

    /// <summary>
    /// Log entry additional event types.
    /// </summary>
    public List<AuditLogEntryLogAdditionalEventType> AdditionalEventTypes { get; }

    /// <summary>
    /// Date and time the log entry was created.
    /// </summary>
    public DateTime CreatedAt { get; }

    /// <summary>
    /// Whether the logged action was successful.
    /// </summary>
    public bool IsSuccessful { get; }
    
    /// <summary>
    /// Details.
    /// </summary>
    public string? Details { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AuditTrailLogEntry"/> class.
    /// </summary>
    /// <param name="eventType">Log event type.</param>
    /// <param name="sourceType">Log event source type.</param>
    /// <param name="details">Details.</param>
    /// <param name="correlationId">Correlation Id.</param>
    /// <param name="userName">Log modifier user.</param>
    /// <param name="actor">Actor.</param>
    /// <param name="subject">Subject.</param>
    /// <param name="context">Context.</param>
    /// <param name="additionalEventTypes">Log additional event types.</param>
    /// <param name="occurredAt">Date and time of the event.</param>
    /// <param name="createdAt">Date and time the log entry was created.</param>
    /// <param name="isSuccessful">Whether the logged action was successful.</param>
    public AuditTrailLogEntry(AuditTrailLogEntryEventType eventType, AuditTrailLogEntrySourceType sourceType, string? details, Guid correlationId,
        string? userName, ItemRecord actor, KeyRecord3 subject,
        ValueRecord context, List<AuditLogEntryLogAdditionalEventType> additionalEventTypes,
        DateTime? occurredAt, DateTime createdAt, bool isSuccessful)
    {
        // Every property is get-only, so this constructor is the only place values are set. No
        // argument is validated; each is stored as given.
        EventType = eventType;
        SourceType = sourceType;
        // OccurredAt may stay null, whereas CreatedAt is a non-nullable DateTime and always holds
        // a value.
        OccurredAt = occurredAt;
        // Details and userName are both nullable strings in different parameter positions;
        // swapping them positionally still compiles, so passing them by name is clearer.
        UserName = userName;
        Actor = actor;
        Subject = subject;
        Context = context;
        CorrelationId = correlationId;
        // The list is stored by reference, not copied, so later changes the caller makes to it
        // appear in this entry.
        AdditionalEventTypes = additionalEventTypes;
        CreatedAt = createdAt;
        IsSuccessful = isSuccessful;
        Details = details;
    }
}
