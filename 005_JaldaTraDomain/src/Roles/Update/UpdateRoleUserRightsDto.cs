/*
 * Carries a list of user-right strings, which stays null unless set.
 */
namespace JaldaTra.Domain.Roles.Update;

public class UpdateRoleUserRightsDto
{
    public List<string> UserRights { get; set; }
}
