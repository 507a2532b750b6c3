/*
 * Converts user, role and premise DTOs into domain objects; ToUser maps each role through
 * ToRoleAssignment, which maps its premises and turns a private premise's key sharing into Paging.
 */
using JaldaTra.Application.Users;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Shared.Roles;

public class ShareGrant
{
	public ShareGrant(int level, List<LabelPair> entries, Guid ownerId)
	{
		Level = level;
		// Entries keeps the caller's list reference.
		Entries = entries;
		OwnerId = ownerId;
	}

	public int Level { get; }
	public List<LabelPair> Entries { get; }
	public Guid OwnerId { get; }
}

internal static class UserMapper
{
	public static Paging ToSharingLimit(this KeySharingDto dto)
	{
		return new Paging(dto.Limit, dto.Remaining);
	}

	public static UserFilter? ToPrivatePremise(PrivatePremiseDto? dto)
	{
		return dto is null ? null : new UserFilter(dto.Id, dto.Name, dto.KeySharing.ToSharingLimit());
	}

	public static UserFilter? ToSharedPremise(SharedPremiseDto? dto)
	{
		// Shared premises carry no sharing limit, so it is passed as null.
		return dto is null ? null : new UserFilter(dto.Id, dto.Name, null);
	}

	public static User ToUser(this UserDto dto)
	{
		// The admin flag is true when any role has type Admin; the same Roles list also yields the
		// role IDs and the mapped roles.
		return new User(dto.Id, dto.Email, dto.FirstName, dto.LastName, dto.Company, dto.EmploymentEndDate, dto.Info1, dto.Info2, dto.Language, dto.Title, dto.PhoneNumber, dto.Roles.Any(r => r.Type == RoleType.Admin), dto.Allowed, dto.State, dto.Roles.Select(r => r.Id).ToList(), dto.Roles.Select(r => r.ToRoleAssignment()).ToList());
	}

	public static User ToOwnUser(this OwnUserDetailsDto dto)
	{
		// Fields this DTO lacks become empty strings or empty collections, while the admin flag
		// still comes from its roles.
		return new User(dto.Id, dto.Email, dto.FirstName, dto.LastName, string.Empty, string.Empty, string.Empty, string.Empty, dto.Language, string.Empty, dto.PhoneNumber, dto.Roles.Any(r => r.Type == RoleType.Admin), [], dto.State, [], []);
	}

	public static UserRole ToRoleAssignment(this UserRoleDto dto)
	{
		return new UserRole(dto.Id, dto.Name, dto.Type, dto.LockGroups, dto.Locks, dto.LinkedRoles, dto.Permissions, ToPrivatePremise(dto.PrivatePremise), ToSharedPremise(dto.SharedPremise), dto.UserRights, dto.ValidityPeriod);
	}
}
