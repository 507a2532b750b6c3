/*
 * Carries premise Guids; null! only silences warnings, so the list starts null.
 */
namespace JaldaTra.Domain.Roles.Update;

public class UpdateRolePremiseDto
{
    public List<Guid> Premises { get; set; } = null!;
}
