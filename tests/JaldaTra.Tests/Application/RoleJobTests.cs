using System.Net;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Application.WizardRouteWorkers.Common;
using JaldaTra.Domain.Common;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Users;
using JaldaTra.Shared.Roles;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;
// The recording backend of the premise tests.
using Server = JaldaTra.Tests.Application.PremiseJobTests.Server;
using Endpoints = JaldaTra.Tests.Application.PremiseJobTests.Endpoints;

namespace JaldaTra.Tests.Application;

public class RoleJobTests
{
	sealed class Rights(params string[] roles) : IPermissionChecker
	{
		public bool HasRole(string role) => roles.Contains(role);
		public bool HasAnyRight() => false;
		public bool HasRight(string right) => false;
		public bool HasAnyRole(string[] names) => false;
		public Guid GetUserId() => Guid.Empty;
		public string GetUserName() => "";
		public bool HasAnyAdminRole(string token) => false;
	}

	static readonly Guid Role = Guid.NewGuid(), Period = Guid.NewGuid();

	static Endpoints Backend(Server server)
	{
		var session = new Session();
		return new Endpoints(new RestApiClient("http://backend.test/", session, server, new CacheRefresher(session)));
	}

	// The role services as the container builds them, over 001's RolesClient (and PremisesService).
	static RoleService Roles(Server server, params string[] rights) => new(new RolesClient(Backend(server)), new Rights(rights));

	static RoleRepository RoleQueries(Server server)
	{
		var backend = Backend(server);
		return new RoleRepository(new RolesClient(backend), new PremisesService(backend));
	}

	static string RolePage(string name, string? next) =>
		$"{{\"data\":[{{\"id\":\"{Guid.NewGuid()}\",\"name\":\"{name}\",\"type\":\"Basic\",\"users\":2,\"accesses\":{{\"locks\":[],\"lockGroups\":[]}}}}],\"prevPageToken\":null,\"nextPageToken\":{(next == null ? "null" : $"\"{next}\"")}}}";

	[Fact]
	public async Task TheUserRolesPageAsksForOnePageOfBasicRolesWithoutUserRightsAndKeepsTheNextPageToken()
	{
		var server = new Server(_ => RolePage("Cleaners", "n2"));
		var roles = RoleQueries(server);

		var page = (await roles.GetRoles(new RoleQueryParameters { RoleType = RoleType.Basic, PageSize = 25 })).ToList();

		Assert.Equal(["GET /V2/Roles?pageSize=25&order=asc&sort=Name&roleType=Basic&hasUserRights=false"], server.Requests);
		Assert.Equal(["Cleaners"], page.Select(r => r.Name));
		Assert.True(roles.HasRoles());
	}

	[Theory]
	[InlineData("n2", 1)]
	[InlineData(null, 0)]
	public async Task TheNextAdministratorRolesPageIsAskedForWithTheTokenOfTheLastPageAndNotAtAllWithoutOne(string? next, int expectedCount)
	{
		var server = new Server(query => RolePage(query.Contains("pageToken=n2") ? "Keyholders" : "Cleaners", next));
		var roles = RoleQueries(server);
		await roles.GetRoles(10);

		var second = await roles.GetNextPage();

		Assert.Equal(expectedCount, second.Count);
		Assert.Equal(next == null ? [] : ["Keyholders"], second.Roles.Select(r => r.Name));
		Assert.Equal(1 + expectedCount, server.Requests.Count);
	}

	[Theory]
	[InlineData("Private", "Hall")]
	[InlineData("Basic", "Cleaners")]
	public async Task APrivateRoleIsNamedAfterItsPrivatePremiseAndAnyOtherRoleKeepsItsOwnName(string type, string expectedName)
	{
		var premise = Guid.NewGuid();
		var server = new Server(path => path.StartsWith("/premises/GetPremise?")
			? $"{{\"id\":\"{premise}\",\"name\":\"Hall\",\"type\":{{\"id\":\"{Guid.NewGuid()}\"}}}}"
			: $"{{\"id\":\"{Role}\",\"name\":\"Cleaners\",\"type\":\"{type}\",\"privatePremiseId\":\"{premise}\",\"users\":0,\"accesses\":{{\"locks\":[],\"lockGroups\":[]}}}}");

		var role = await RoleQueries(server).GetRoleWithDetails(Role);

		Assert.Equal(expectedName, role.Name);
		Assert.Equal(type == "Private", server.Requests.Contains($"GET /premises/GetPremise?premiseId={premise}"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public async Task DeletingARoleEndsItsUsersValidityPeriodsFirstOnlyForWhoMayManageUsers(bool manageUsers)
	{
		var server = new Server(_ => $"{{\"data\":[{{\"roleId\":\"{Role}\",\"userId\":\"{Guid.NewGuid()}\",\"validityPeriods\":[{{\"id\":\"{Period}\"}}]}}],\"page\":1,\"pageSize\":100,\"totalCount\":1}}");

		await Roles(server, manageUsers ? ["ManageUsers"] : []).DeleteRoleAsync(Role);

		string[] expected = manageUsers
			? [$"GET /V2/Roles/{Role}/Users?page=1&pageSize=100&order=asc&sort=&validity=Any", $"DELETE /V2/Roles/ValidityPeriod/{Period}", $"DELETE /V2/Roles/{Role}"]
			: [$"DELETE /V2/Roles/{Role}"];
		Assert.Equal(expected, server.Requests);
	}

	sealed class RoleWrites : IResourceStore
	{
		public readonly List<string> Updated = [];
		public Task UpdateResourceDetails(Guid roleId, string roleName, string roleDescription, bool? mfaRequired, List<Guid> premises, List<string> userRights) { Updated.Add(roleName); return Task.CompletedTask; }
		public Task ReplaceResourceAccess(Guid roleId, List<LockWithAccessTimes> locks, List<LockGroupWithAccessTimes> lockGroups, AccessTimeType accessTimeType) => throw new NotSupportedException();
		public Task DeleteResource(Guid roleId) => throw new NotSupportedException();
		public Task UpdateResourceAccess(Guid roleId, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, AccessTimeType accessTimeType, List<AccessTime> accessTimes) => throw new NotSupportedException();
		public Task<PersistedEntity> CreateResource(string roleName, string roleDescription, AccessTimeType accessTimeType, RoleType roleType, List<Guid> premises, List<string> userRights,
			List<RolePermission> permissions, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, List<AccessTime> accessTimes, List<Guid> linkedRoles, Guid? privatePremiseId, bool? mfaRequired) => throw new NotSupportedException();
		public Task UpdateResourceWindow(Guid attachmentId, DateTime? start, DateTime? end, string notes) => throw new NotSupportedException();
		public Task SetResourceItems(Guid roleId, IEnumerable<RolePermission> permissions) => throw new NotSupportedException();
		public Task ReplaceResource(Guid roleId, string roleName, string roleDescription, IEnumerable<RolePermission> permissions, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, AccessTimeType accessTimeType, List<AccessTime> accessTimes) => throw new NotSupportedException();
	}

	// Saving the administrator roles updates each edited role (renamed, or given other rights and
	// premises) and leaves the unchanged ones alone.
	[Fact]
	public async Task SavingAdministratorRolesUpdatesEachEditedRoleAndNoUnchangedOne()
	{
		Guid a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid(), hall = Guid.NewGuid(), yard = Guid.NewGuid();
		AccessProfile Profile(Guid id, string name, string right, Guid premise) => new(id, name, "", [new AdminRight(right)], [premise], []);
		var writes = new RoleWrites();

		var plan = new AdminRoleRouteWorker(writes, null!).Resolve(
			new RouteParameters<AccessProfile>([Profile(a, "Guards", "ManageUsers", hall), Profile(b, "Keys", "ManageKeys", yard), Profile(c, "Locks", "ManageUsers", hall)]),
			new RouteParameters<AccessProfile>([Profile(a, "Doormen", "ManageUsers", hall), Profile(b, "Keys", "ManageUsers", hall), Profile(c, "Locks", "ManageUsers", hall)]));
		while (plan.IsLoaded)
		{
			await plan.ResolveItems(plan.GetItemCollection());
		}

		Assert.Equal(["Guards", "Keys"], writes.Updated);
	}
}
