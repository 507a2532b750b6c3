/*
 * Holds one user's profile, state, allowed list and roles as a flat object. The primary
 * constructor copies each argument into the matching property, with no validation or defaulting,
 * so null or empty values pass through unchanged.
 */
using JaldaTra.Shared.Users;

namespace JaldaTra.Domain.Users.Get;

public class UserDto(
    Guid id,
    string firstName,
    string lastName,
    string email,
    string? company,
    string? employmentEndDate,
    string? externalId,
    string? info1,
    string? info2,
    string? language,
    string? title,
    string? phoneNumber,
    List<string> allowed,
    UserState state,
    Guid customerSystemId,
    DateTime createdAt,
    DateTime updatedAt,
    DateTime modifiedAt,
    List<UserRoleDto> roles
)
{
    /// <summary>
    /// The list is stored by reference, so later changes to the caller's list show here too. The
    /// same holds for Roles.
    /// </summary>
    public List<string> Allowed { get; set; } = allowed;
    public string? Company { get; set; } = company;
    public DateTime CreatedAt { get; set; } = createdAt;
    public Guid CustomerSystemId { get; set; } = customerSystemId;
    public string Email { get; set; } = email;
    /// <summary>
    /// Kept as a string rather than a date, so no parsing or format check happens here.
    /// </summary>
    public string? EmploymentEndDate { get; set; } = employmentEndDate;
    public string FirstName { get; set; } = firstName;
    public Guid Id { get; set; } = id;
    public string? ExternalId { get; set; } = externalId;
    public string? Info1 { get; set; } = info1;
    public string? Info2 { get; set; } = info2;
    public string? Language { get; set; } = language;
    /// <summary>
    /// Unlike the other properties, LastName has no setter and can be set only through the
    /// constructor.
    /// </summary>
    public string LastName { get; } = lastName;
    public string? PhoneNumber { get; set; } = phoneNumber;
    public UserState State { get; set; } = state;
    public string? Title { get; set; } = title;
    public DateTime UpdatedAt { get; set; } = updatedAt;
    public DateTime ModifiedAt { get; set; } = modifiedAt;
    public List<UserRoleDto> Roles { get; set; } = roles;
}
