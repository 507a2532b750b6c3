/*
 * Wraps the locks a share covers; the list starts empty, not null.
 */
namespace JaldaTra.Domain.Roles.Get;

public class ShareableAccessRightDto
{
    public List<RoleLockDto> Locks { get; set; } = [];
}
