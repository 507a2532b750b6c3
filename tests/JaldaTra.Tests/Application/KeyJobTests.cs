using JaldaTra.Domain.Common;
using JaldaTra.Shared.Keys;
using Xunit;

namespace JaldaTra.Tests.Application;

public class KeyJobTests
{
	private static readonly Guid UserId = Guid.Parse("11111111-0000-0000-0000-000000000000");
	private static readonly Guid FobId = Guid.Parse("22222222-0000-0000-0000-000000000000");
	private static readonly Guid PhoneId = Guid.Parse("33333333-0000-0000-0000-000000000000");
	private static readonly Guid RoleId = Guid.Parse("44444444-0000-0000-0000-000000000000");

	private static KeyQueryService Service(FakeBackend backend) =>
		new(new KeysApiClient(backend), new UserRepository(new UsersProvider(backend, new()), new AllRoles()));

	/// <summary>A user's keys of the asked type come back with the roles the backend holds for each.</summary>
	[Fact]
	public async Task AUsersFobsComeWithTheirRoles()
	{
		var backend = new FakeBackend()
			.Answer($"GET /keys/user/{UserId}", $"{{\"keys\":[{{\"keyId\":\"{FobId}\",\"keyType\":\"KeyFob\",\"label\":\"Fob\",\"userId\":\"{UserId}\"}},{{\"keyId\":\"{PhoneId}\",\"keyType\":\"PhoneKey\"}}]}}")
			.Answer($"GET /keys/fobs/{FobId}/roles", $"{{\"roles\":[\"{RoleId}\"],\"hiddenRoleCount\":2}}");

		var key = Assert.Single(await Service(backend).GetKeysByType(UserId, KeyType.KeyFob));

		Assert.Equal((FobId, KeyType.KeyFob, "Fob", UserId, 2), (key.Id, key.Type, key.Label, key.UserId, key.HiddenRolesCount));
		Assert.Equal([RoleId], key.Roles);
		Assert.Equal([$"GET /keys/user/{UserId}", $"GET /keys/fobs/{FobId}/roles"], backend.Requests);
	}

	/// <summary>A blocked key names its holder; a key with no holder (empty id) gets empty names without a lookup.</summary>
	[Fact]
	public async Task BlockedKeysNameTheirHolderWhenTheyHaveOne()
	{
		var backend = new FakeBackend()
			.Answer("GET /block-list", $"{{\"data\":[{{\"keyId\":\"{FobId}\",\"userId\":\"{UserId}\",\"label\":\"A\"}},{{\"keyId\":\"{PhoneId}\",\"userId\":\"{Guid.Empty}\",\"label\":\"B\"}}],\"page\":1,\"pageSize\":50,\"totalCount\":2}}")
			.Answer($"GET /GetUser/{UserId}", FakeBackend.User(UserId, "Jane", "Doe"));

		var keys = await Service(backend).GetKeysPage(new PaginationQueryParameters { PageSize = 50 });

		Assert.Equal([(FobId, "A", "Jane", "Doe"), (PhoneId, "B", "", "")], keys.Select(k => (k.Id, k.Name, k.HolderFirstName, k.HolderLastName)));
		Assert.Equal(["GET /block-list", $"GET /GetUser/{UserId}"], backend.Requests);
	}

	/// <summary>Programming a K5 key generates its packet with the POST that a fob's packet takes at the same path.</summary>
	[Fact]
	public async Task AK5KeysPacketIsGeneratedByPost()
	{
		var logical = Guid.NewGuid();
		var backend = new FakeBackend().Answer($"POST /keys/fobs/{FobId}/generate-hard-packet-data", $"{{\"logicalKeyId\":\"{logical}\",\"keyPacket\":\"AB\"}}");
		var key = new KeyRecord(FobId, "K5", "", Guid.Empty, KeyType.K5Key, KeyProgrammingState.Draft, true);
		var pages = new PageSource();

		Assert.True(await new KeyPacketSyncStep(key, pages, new KeysApiClient(backend)).CheckAsync(default));

		Assert.Equal(logical, key.LinkedId);
		Assert.Equal(["AB"], pages.GetKeyPackets());
		Assert.Equal([$"POST /keys/fobs/{FobId}/generate-hard-packet-data"], backend.Requests);
	}
}
