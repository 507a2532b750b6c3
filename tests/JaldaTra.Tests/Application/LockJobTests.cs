using System.Net;
using JaldaTra.Application;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.Locks;
using JaldaTra.Domain.Locks.Get;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Application;

// The backend under 001's RestApiClient: answers each path (query left out) with the JSON set for
// it, 404 for any other, and records "METHOD path?query" of every request.
internal sealed class JsonBackend : HttpClientHandler, IEndpointClientProvider
{
	private readonly Dictionary<string, (HttpStatusCode Status, string Json)> answers = [];
	private readonly RestApiClient client;

	public JsonBackend(Session? session = null)
	{
		session ??= new Session();
		client = new RestApiClient("http://backend.test/", session, this, new CacheRefresher(session));
	}

	public List<string> Requests { get; } = [];

	public JsonBackend Answer(string path, string json, HttpStatusCode status = HttpStatusCode.OK)
	{
		answers[path] = (status, json);
		return this;
	}

	protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		Requests.Add($"{request.Method} {request.RequestUri!.PathAndQuery}");
		var (status, json) = answers.TryGetValue(request.RequestUri.AbsolutePath, out var answer) ? answer : (HttpStatusCode.NotFound, "{}");
		return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(json) });
	}

	public HttpClient CreateClient(string name) => new(this, false) { BaseAddress = new Uri(name) };
	public RestApiClient GetPrimaryEndpoint() => client;
	public RestApiClient GetBackupEndpoint() => client;
}

public class LockJobTests
{
	private static readonly Guid LockId = Guid.NewGuid(), PremiseId = Guid.NewGuid();

	private static string Lock(string cylinder) =>
		$$"""{"id":"{{LockId}}","name":"Door","placementCode":"D1","inUse":true,"premise":{"id":"{{PremiseId}}","name":"Hall"},"""
		+ $$""" "device":{"cylinder":"{{cylinder}}","serialNumber":"S50-1","status":"Planned","workType":"Program","premise":{"id":"{{PremiseId}}","name":"Hall"} } }""";

	private const string Cylinders = """{"data":[{"type":"C1","options":["HighSecurity"]},{"type":"C2","options":["Hybrid"]}]}""";

	// The devices page lists a page of locks with the filtered total; each device carries its
	// cylinder's high-security/hybrid options, looked up once from the cylinder types.
	[Fact]
	public async Task DevicesPageGetsThePageOfLocksWithTheirCylinderOptions()
	{
		var backend = new JsonBackend()
			.Answer("/api/v1/locks/locks", $$"""{"data":[{{Lock("C1")}},{{Lock("C2")}}],"page":1,"pageSize":2,"totalCount":7}""")
			.Answer("/api/v1/locks/types/cylinders", Cylinders);

		var (total, locks) = await new LockQueryService(new LocksProvider(backend))
			.GetLocksPage(new LockQueryParameters(LockQueryViewFilter.Devices) { Page = 1, PageSize = 2 });

		Assert.Equal(7, total);
		Assert.Equal([("D1", "S50-1", PremiseId, true, false), ("D1", "S50-1", PremiseId, false, true)],
			locks.Select(l => (l.PlacementCode, l.Device!.SerialNumber, l.Device.Premise.Id, l.Device.IsHighSecurity, l.Device.IsHybrid)));
		Assert.Equal(DisplayDeviceState.Draft, locks[0].DisplayDeviceState);
		Assert.Single(backend.Requests, r => r.Contains("cylinders"));
	}

	// Only a 404 means "no lock with this serial number"; any other failure reaches the caller.
	[Theory]
	[InlineData(HttpStatusCode.NotFound, false)]
	[InlineData(HttpStatusCode.Forbidden, true)]
	public async Task LockBySerialNumberIsNullOnlyWhenNotFound(HttpStatusCode status, bool throws)
	{
		var backend = new JsonBackend().Answer("/api/v1/locks/s50s/serial-number/S50-9", "{}", status);
		var lookup = new LockQueryService(new LocksProvider(backend)).GetLockBySerialNumber("S50-9");

		if (throws)
			await Assert.ThrowsAsync<JaldaTra.Domain.Common.Exceptions.IxneZoForbiddenException>(() => lookup);
		else
			Assert.Null(await lookup);
	}

	// The lock-groups page lists only the groups that hold locks, each with its locks.
	[Fact]
	public async Task LockGroupsPageListsGroupsThatHoldLocks()
	{
		var group = Guid.NewGuid();
		var backend = new JsonBackend().Answer("/api/v1/locks/lock-groups", """{"data":["""
			+ $$"""{"id":"{{group}}","name":"Ground floor","locks":[{"id":"{{LockId}}","placementCode":"D1","name":"Door","inUse":true} ],"totalLockCount":1},"""
			+ $$"""{"id":"{{Guid.NewGuid()}}","name":"Empty","locks":[],"totalLockCount":0}],"page":1,"pageSize":20,"totalCount":2}""");

		var groups = await new LockGroupsService(new LocksProvider(backend)).GetAllLockGroups();

		var only = Assert.Single(groups);
		Assert.Equal((group, "Ground floor"), (only.Id, only.Name));
		Assert.Equal(LockId, Assert.Single(only.GetItems()).Id);
	}

	// Deleting a group in the lock-groups editor takes each lock out of it at
	// lock-groups/{group}/remove/{lock}, then deletes the group. (Adding and updating send JSON
	// bodies, whose media type is a hidden string, so their requests can't be built here.)
	[Fact]
	public async Task DeletedGroupLosesItsLocksThenGoesOnTheBackend()
	{
		var group = Guid.NewGuid();
		var backend = new JsonBackend().Answer($"/api/v1/locks/lock-groups/{group}/remove/{LockId}", "").Answer($"/api/v1/locks/lock-groups/{group}", "");
		var deleted = new Document(group, "G", null, [new LockPlacement(LockId, "P", "L", true)], 1);

		var plan = new LockGroupSyncer(new LockGroupService(new LocksProvider(backend)), new NoConflicts())
			.Resolve(new ManageLockGroupsRouteParameters([], [], [deleted], []), new ManageLockGroupsRouteParameters([], [], [], []));
		while (plan.IsLoaded)
		{
			Assert.All(await plan.ResolveItems(plan.GetItemCollection()), r => Assert.Null(r.InnerException));
		}

		Assert.Equal([$"DELETE /api/v1/locks/lock-groups/{group}/remove/{LockId}", $"DELETE /api/v1/locks/lock-groups/{group}"], backend.Requests);
	}

	private sealed class NoConflicts : IConflictResolver
	{
		public void ResolveConflicts<T>(TextBlock block, IEnumerable<T> existing, IEnumerable<T> incoming, IEnumerable<T> removed, string title, string message, Func<T, string> describe) { }
	}
}
