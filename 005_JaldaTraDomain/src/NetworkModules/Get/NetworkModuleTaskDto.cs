namespace JaldaTra.Domain.NetworkModules.Get;

using JaldaTra.Shared.NetworkModules;

/// <summary>
/// Represents a task associated with a network module, including creation, modification, and related details.
/// </summary>
public class NetworkModuleTaskDto
{
    /// <summary>
    /// Gets or sets the unique identifier of the task.
    /// </summary>
    public Guid Id
    {
        get => field;
        set => field = value;
    }

    /// <summary>
    /// Gets the timestamp indicating when the entity was created.
    /// </summary>
    public DateTime CreatedAt
    {
        // No time zone is enforced; the value keeps whatever DateTimeKind the setter supplies.
        get => field;
        set => field = value;
    }

    /// <summary>
    /// Gets the identifier of the user who created the entity.
    /// </summary>
    public Guid CreatedBy
    {
        // Not nullable, so an unset creator reads as Guid.Empty rather than null.
        get => field;
        set => field = value;
    }

    /// <summary>
    /// Gets the timestamp indicating when the entity was last modified.
    /// </summary>
    public DateTime ModifiedAt
    {
        get => field;
        set => field = value;
    }

    /// <summary>
    /// Gets the identifier of the user who made the most recent modification to the entity.
    /// </summary>
    public Guid ModifiedBy
    {
        get => field;
        set => field = value;
    }

    /// <summary>
    /// Gets details about the rebooting of the network module.
    /// </summary>
    public RebootDetailsDto? RebootDetails
    {
        // Nothing here ties this to Type, so a task may carry reboot details, update details, both
        // or neither, and readers must check for null.
        get => field;
        set => field = value;
    }

    /// <summary>
    /// Gets details about the update of the network module.
    /// </summary>
    public UpdateDetailsDto? UpdateDetails
    {
        // Same rule as RebootDetails: it may be null whatever the Type.
        get => field;
        set => field = value;
    }

    /// <summary>
    /// Gets the identifier of the network module associated with this task.
    /// </summary>
    public Guid NetworkModuleId
    {
        get => field;
        set => field = value;
    }

    /// <summary>
    /// Gets the type of task.
    /// </summary>
    public NetworkModuleTaskType Type
    {
        get => field;
        set => field = value;
    }
}
