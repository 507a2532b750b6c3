namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Validity entries whose time zone (Description) the edit-user wizard checks: those of roles,
/// and those of the roles on keys.
/// </summary>
public record UserRouteTimeZones(List<GroupKey> RoleTimeZones, List<GroupKey> KeyTimeZones);
