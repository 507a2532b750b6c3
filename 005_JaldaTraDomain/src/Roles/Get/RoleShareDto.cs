/*
 * Data shapes for a role share: recipient email or nickname, sharer, status, optional private
 * premise, lock accesses, permissions and a validity window with its time zone.
 */
using JaldaTra.Shared.Roles;

namespace JaldaTra.Domain.Roles.Get;

public class RoleShareDto
{
    public Guid ShareId { get; set; }
    public string? Email { get; set; }
    public string? Nickname { get; set; }
    public Guid SharedBy { get; set; }
    public RoleShareStatus Status { get; set; }
    public Guid? PrivatePremiseId { get; set; }
    /// <summary>
    /// Starts as null despite the non-nullable type, so it must be assigned before being read.
    /// </summary>
    public ShareableAccessRightDto Accesses { get; set; } = null!;
    public List<RolePermissionDto> Permissions { get; set; } = [];
    public RoleShareValidityPeriodDto ValidityPeriod { get; set; } = null!;
}

public class RoleShareValidityPeriodDto
{
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }
    /// <summary>
    /// Also starts null and must be set.
    /// </summary>
    public string TimeZoneId { get; set; } = null!;
}
