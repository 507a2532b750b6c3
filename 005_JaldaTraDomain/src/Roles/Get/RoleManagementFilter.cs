using System.Text.Json.Serialization;

namespace JaldaTra.Domain.Roles.Get;

/// <summary>
/// Filters used to further restrict the result when a user want to get RoleModels
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum RoleManagementFilter
{
    /// <summary>
    /// Serialized by name. None is 0 and the default, meaning no extra restriction.
    /// </summary>
    None,
    EditableEndUserRoles,
    AssignableEndUserRoles,
    EditableAdminRoles,
    AssignableAdminRoles
}
