/*
 * Defines the right names as string constants, groups them into arrays, and tests whether any
 * given right is administrative.
 */
namespace JaldaTra.Shared.Users;

public static class UserRights
{
    public const string ManagePremises = "ManagePremises";
    public const string ManageProgrammingKeys = "ManageProgrammingKeys";
    public const string ManageRoles = "ManageRoles";
    public const string ManageUsers = "ManageUsers";

    public const string ViewAuditTrails = "ViewAuditTrails";
    public const string ViewAllAuditTrails = "ViewAllAuditTrails";

    public const string ViewLogs = "ViewLogs";
    public const string ViewAllLogs = "ViewAllLogs";

    public static readonly string[] BlocklistGroupViews = [ManageUsers];
    public static readonly string[] AuditTrailsRoles = [ViewAuditTrails, ViewAllAuditTrails];

    /// <summary>
    /// Holds all eight rights defined above, so every one of them counts as administrative.
    /// </summary>
    public static readonly string[] AdminRoles =
    [
        ManagePremises,
        ManageRoles,
        ManageUsers,
        ManageProgrammingKeys,
        ViewAuditTrails,
        ViewAllAuditTrails,
        ViewLogs,
        ViewAllLogs
    ];

    public static bool IsAdmin(params string[] rights)
    {
        // True when at least one passed right exactly and case-sensitively equals an admin role;
        // no arguments gives false, while IsAdmin("ViewLogs") gives true.
        return AdminRoles.Intersect(rights).Any();
    }
}
