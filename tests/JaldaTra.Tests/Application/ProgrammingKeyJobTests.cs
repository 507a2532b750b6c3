using JaldaTra.Application.Programming;
using Xunit;

namespace JaldaTra.Tests.Application;

public class ProgrammingKeyJobTests
{
	private static readonly Guid Key1 = Guid.Parse("a1000000-0000-0000-0000-000000000000");
	private static readonly Guid Key2 = Guid.Parse("a2000000-0000-0000-0000-000000000000");
	private static readonly Guid UserA = Guid.Parse("b1000000-0000-0000-0000-000000000000");
	private static readonly Guid UserB = Guid.Parse("b2000000-0000-0000-0000-000000000000");
	private static readonly Guid UserC = Guid.Parse("b3000000-0000-0000-0000-000000000000");

	private static string UsersOf(bool all, params string[] users) => $"{{\"hasVisibilityToAllItems\":{(all ? "true" : "false")},\"data\":[{string.Join(",", users)}]}}";

	/// <summary>
	/// The programming-keys page lists every key with its users' ids, marks keys whose users the caller
	/// can't all see, and lists each user of any key once.
	/// </summary>
	[Fact]
	public async Task TheKeysPageListsEveryKeyAndEachOfTheirUsersOnce()
	{
		var backend = new FakeBackend()
			.Answer("GET /GetProgrammingKeys", $"{{\"data\":[{{\"id\":\"{Key1}\",\"label\":\"K1\",\"serialNumber\":7,\"users\":[{{\"userId\":\"{UserA}\"}},{{\"userId\":\"{UserB}\"}}]}},{{\"id\":\"{Key2}\",\"label\":\"K2\",\"users\":[{{\"userId\":\"{UserB}\"}}]}}],\"page\":1,\"pageSize\":100,\"totalCount\":2}}")
			.Answer($"GET /GetUsers/ProgrammingKeys/{Key1}/Users", UsersOf(true, FakeBackend.User(UserA, "Ann", "Ash"), FakeBackend.User(UserB, "Bob", "Birch")))
			.Answer($"GET /GetUsers/ProgrammingKeys/{Key2}/Users", UsersOf(false, FakeBackend.User(UserB, "Bob", "Birch")));

		var page = await new ProgrammingKeysService(new AllRoles(), new UsersProvider(backend, new())).GetKeyPage();

		Assert.Equal([(Key1, "K1", 7, false), (Key2, "K2", 0, true)], page.Keys.Select(k => (k.Id, k.Label, k.SerialNumber, k.HasRestrictedUsers)));
		Assert.Equal([[UserA, UserB], [UserB]], page.Keys.Select(k => k.UserIds));
		Assert.Equal([(UserA, "Ann", "Ash"), (UserB, "Bob", "Birch")], page.Entries.Select(e => (e.Id, e.Name, e.Label)));
		Assert.Equal(["GET /GetProgrammingKeys", $"GET /GetUsers/ProgrammingKeys/{Key1}/Users", $"GET /GetUsers/ProgrammingKeys/{Key2}/Users"], backend.Requests.Order());
	}

	/// <summary>Saving a key's users links the added users and unlinks the removed ones, leaving the kept ones alone.</summary>
	[Fact]
	public async Task SavingAKeysUsersLinksTheAddedAndUnlinksTheRemoved()
	{
		var backend = new FakeBackend();
		ProgrammingKey Key(params Guid[] users) => new(Key1, default, 7, "hw", "sw", "K1", true, [.. users], false);

		await new ProgrammingKeyUserService(new UsersProvider(backend, new())).ReplaceProgrammingKey(Key(UserB, UserC), Key(UserA, UserB));

		Assert.Equal([$"DELETE /DeleteProgrammingKeyLinkFromUser/{Key1}/Users/{UserA}", $"POST /ConnectProgrammingKey/{Key1}/Users/{UserC}"], backend.Requests.Order());
	}
}
