/*
 * Pairs a Guid with a name. Name has no default, so it stays null unless set.
 */
namespace JaldaTra.Domain.Roles.Get;
public class LinkedRoleDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
