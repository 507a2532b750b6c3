/*
 * An IDataEntity that pairs an id with a name, both fixed at construction.
 */
using JaldaTra.Application.Common;

public class NamedEntity : IDataEntity
{
    public NamedEntity(Guid Id_, string Name_)
    {
        Id = Id_;
        Name = Name_;
    }

    public Guid Id { get; }
    public string Name { get; }
}
