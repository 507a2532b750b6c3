/*
 * Immutable user record holding profile, employment, rights, state and role data, plus a computed
 * display name.
 */
using JaldaTra.Shared.Users;

namespace JaldaTra.Application.Users;

public record User(
    Guid Id,
    string Email,
    string FirstName,
    string LastName,
    string Company,
    string EmploymentEndDate,
    string Info1,
    string Info2,
    string Language,
    string Title,
    string PhoneNumber,
    bool IsMainUser,
    List<string>? UserRights,
    UserState State,
    List<Guid>? RoleIds,
    List<UserRole>? Roles)
{
    /// <summary>
    /// Formats as "Last, First": LastName "Smith" and FirstName "Ann" give "Smith, Ann"; empty
    /// parts still keep the comma.
    /// </summary>
    public string FullName => $"{LastName}, {FirstName}";
}
