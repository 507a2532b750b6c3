using JaldaTra.Shared.Users;

namespace JaldaTra.Domain.Users.Get;

/// <summary>
/// The signed-in user's own details with the roles that user holds.
/// </summary>
public class OwnUserDetailsDto
{
    public Guid Id { get; set; }
    public string Email { get; set; } = string.Empty;
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public string Language { get; set; } = string.Empty;
    public string? PhoneNumber { get; set; }
    public UserState State { get; set; }
    public List<OwnUserRoleDto> Roles { get; set; } = [];
}
