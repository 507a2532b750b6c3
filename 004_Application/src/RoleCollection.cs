/// <summary>
/// Wraps a replaceable collection of Role values, each holding a read-only id, name and two flags.
/// </summary>
public sealed class RoleCollection(
    ICollection<Role> roles)
{
    public ICollection<Role> Roles { get; set; } = roles;
}

public sealed class Role(
    Guid id,
    string name,
    bool isSystemRole,
    bool isEnabled)
{
    public Guid Id { get; } = id;
    public string Name { get; } = name;
    public bool IsSystemRole { get; } = isSystemRole;
    public bool IsEnabled { get; } = isEnabled;
}
