/*
 * Carries role ids plus an optional validity window and time zone id; RoleIds starts empty, not
 * null.
 */
namespace JaldaTra.Domain.Roles.Assign
{
    public class AssignRolesDto
    {
        public List<Guid> RoleIds { get; set; } = new List<Guid>();
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public string? TimeZoneId { get; set; }
    }
}
