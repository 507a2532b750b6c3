/*
 * Carries a role's new name, description and MFA flag; the flag is nullable, so it can be left
 * null.
 */
using JaldaTra.Domain.Roles.Create;
using JaldaTra.Shared.Roles;

namespace JaldaTra.Domain.Roles.Update;

public class UpdateRoleDto
{
    public string Description { get; set; }

    public bool? MfaRequired { get; set; }

    public string Name { get; set; }
}
