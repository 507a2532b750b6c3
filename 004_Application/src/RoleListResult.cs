/// <summary>
/// One page of roles with its count. Written for RoleRepository, which uses it but did not declare it.
/// </summary>
public sealed record RoleListResult(int Count, List<DataRecord> Roles);
