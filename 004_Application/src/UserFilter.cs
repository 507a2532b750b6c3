/// <summary>
/// Read-only holder for an optional id, a name and paging values.
/// </summary>
public class UserFilter(Guid? id, string name, Paging paging)
{
    public Guid? Id { get; } = id;

    public string Name { get; } = name;

    public Paging Paging { get; } = paging;
}
