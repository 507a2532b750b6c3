/*
 * Stores an entity's id and name as properties, and its description, group ids, tags and optional
 * priority as read-only fields returned by getter methods.
 */
using JaldaTra.Application.Common;

public class DataRecord : IDataEntity
{
    private readonly string description;
    private readonly List<Guid> groupIds;
    private readonly List<string> tags;
    private readonly int? priority;

    /// <summary>
    /// The lists are kept as given, so caller and record share the same list instances.
    /// </summary>
    public DataRecord(Guid id, string name, string description, List<Guid> groupIds, List<string> tags, int? priority = null) {
        this.description = description;
        this.groupIds = groupIds;
        this.tags = tags;
        this.priority = priority;
         Id = id;
        Name = name;
    }

    public Guid Id { get; }

    public string Name { get;  }

    [NonSerialized]
    internal string note;

    public string GetDescription() => this.description;

    public List<Guid> GetGroupIds() => this.groupIds;

    public List<string> GetTags() => this.tags;

    public int? GetPriority() => this.priority;
} 
