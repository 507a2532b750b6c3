using System.Net;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Application;

/// <summary>
/// The backend behind 001's RestApiClient: answers "VERB /path?query" (or "VERB /path") with the
/// JSON given, anything else with 200 "{}", and records every request as "VERB /path".
/// </summary>
sealed class FakeBackend : HttpClientHandler, IEndpointClientProvider
{
	public List<string> Requests { get; } = [];
	private readonly Dictionary<string, (HttpStatusCode Status, string Json)> answers = [];
	private readonly RestApiClient client;

	public FakeBackend()
	{
		var session = new Session();
		client = new RestApiClient("http://backend.test/", session, this, new CacheRefresher(session));
	}

	public FakeBackend Answer(string request, string json, HttpStatusCode status = HttpStatusCode.OK)
	{
		answers[request] = (status, json);
		return this;
	}

	protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		var uri = request.RequestUri!;
		Requests.Add($"{request.Method} {uri.AbsolutePath}");
		if (!answers.TryGetValue($"{request.Method} {uri.PathAndQuery}", out var answer) && !answers.TryGetValue($"{request.Method} {uri.AbsolutePath}", out answer))
			answer = (HttpStatusCode.OK, "{}");
		return Task.FromResult(new HttpResponseMessage(answer.Status) { Content = new StringContent(answer.Json) });
	}

	public HttpClient CreateClient(string name) => client;
	public RestApiClient GetPrimaryEndpoint() => client;
	public RestApiClient GetBackupEndpoint() => client;

	public static string User(Guid id, string first, string last, params string[] rights) =>
		$"{{\"id\":\"{id}\",\"firstName\":\"{first}\",\"lastName\":\"{last}\",\"roles\":[{{\"id\":\"{Guid.NewGuid()}\",\"userRights\":[{string.Join(",", rights.Select(r => $"\"{r}\""))}]}}]}}";
}

/// <summary>The signed-in user's rights: holds every role asked about.</summary>
sealed class AllRoles : IPermissionChecker
{
	public bool HasAnyRight() => true;
	public bool HasRight(string right) => true;
	public bool HasRole(string role) => true;
	public bool HasAnyRole(string[] roles) => true;
	public Guid GetUserId() => Guid.Empty;
	public string GetUserName() => "";
	public bool HasAnyAdminRole(string token) => true;
}

public class UserJobTests
{
	private static readonly Guid UserId = Guid.Parse("11111111-0000-0000-0000-000000000000");

	/// <summary>Resetting an administrator's MFA reads the user, then asks the backend to reset it.</summary>
	[Fact]
	public async Task ResettingAnAdministratorsMfaDeletesItOnTheBackend()
	{
		var backend = new FakeBackend().Answer($"GET /GetUser/{UserId}", FakeBackend.User(UserId, "Jane", "Doe", "ManageUsers"));

		var result = await new UserService(new UsersProvider(backend, new())).ResetUserMfaAndGetAccountKind(UserId);

		Assert.Equal(AccountKind.Standard, result);
		Assert.Equal([$"GET /GetUser/{UserId}", $"DELETE /AdminResetUserMfa/{UserId}/"], backend.Requests);
	}

	/// <summary>Removing a user deletes it; the error code the backend refuses with names the reason.</summary>
	[Theory]
	[InlineData(HttpStatusCode.NoContent, "", AccountState.Pending)]
	[InlineData(HttpStatusCode.NotFound, "USER_NOT_FOUND", AccountState.Archived)]
	[InlineData(HttpStatusCode.Conflict, "USER_HAS_KEYS", AccountState.Expired)]
	[InlineData(HttpStatusCode.BadRequest, "USER_HAS_PROGRAMMING_KEYS", AccountState.Suspended)]
	[InlineData(HttpStatusCode.Forbidden, "INSUFFICIENT_USER_RIGHTS", AccountState.Locked)]
	[InlineData(HttpStatusCode.InternalServerError, "OTHER", AccountState.Revoked)]
	public async Task RemovingAUserGivesTheBackendsReason(HttpStatusCode status, string errorCode, AccountState expected)
	{
		var backend = new FakeBackend().Answer($"DELETE /users/{UserId}", $"{{\"errorCode\":\"{errorCode}\"}}", status);

		var result = await new UserService(new UsersProvider(backend, new())).DeleteUserAndGetAccountState(UserId);

		Assert.Equal(expected, result);
		Assert.Equal([$"DELETE /users/{UserId}"], backend.Requests);
	}

	/// <summary>
	/// The users holding each role are asked for ten roles at a time; a user found in several
	/// batches counts once for each role it holds, and a role nobody holds counts zero.
	/// </summary>
	[Fact]
	public async Task EachRoleCountsItsHoldersOnceAcrossBatches()
	{
		var roles = Enumerable.Range(1, 12).Select(i => Guid.Parse($"{i:x8}-0000-0000-0000-000000000000")).ToList();
		var backend = new FakeBackend().Answer("GET /GetUsers",
			$"{{\"data\":[{{\"id\":\"{UserId}\",\"firstName\":\"Jane\",\"lastName\":\"Doe\",\"roles\":[{{\"id\":\"{roles[0]}\"}},{{\"id\":\"{roles[10]}\"}}]}}],\"page\":1,\"pageSize\":100,\"totalCount\":1}}");

		var grants = (await new UserDirectory(new UsersProvider(backend, new()), new AllRoles()).FetchItemsByIds(roles)).ToList();

		Assert.Equal(roles, grants.Select(g => g.OwnerId));
		Assert.Equal([1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0], grants.Select(g => g.Level));
		Assert.Equal(["GET /GetUsers", "GET /GetUsers"], backend.Requests);
	}
}
