using System;
using JaldaTra.Application.Programming;
using JaldaTra.Shared.Locks;

/// <summary>
/// Represents an item to be programmed
/// </summary>
public class ProgrammingRequest(
    Guid connectionId,
    ProgrammingKey key,
    bool withSectorScan,
    WorkType workType
)
{
    /// <summary>
    /// Represents the programming key
    /// </summary>
    public ProgrammingKey Key { get; } = key;

    /// <summary>
    /// Gets a value indicating if the programming should be done with scanning a sector or not
    /// </summary>
    public bool IsEnabled { get; } = withSectorScan;

    /// <summary>
    /// The id of the connection the device is connected to
    /// </summary>
    public Guid Id { get; set; } = connectionId;

    /// <summary>
    /// Gets the type of the work
    /// </summary>
    public WorkType Operation { get; set; } = workType;
}
