using JaldaTra.Application.WizardRouteWorkers.BlocklistGroups;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using Xunit;

namespace JaldaTra.Tests.Application;

public class ManageBlocklistGroupsWorkflowTests
{
	private static LockGroup Group(int id, string name, params int[] devices) => new()
	{
		Id = new Guid(id, 0, 0, new byte[8]),
		Name = name,
		Members = devices.Select(d => new DeviceLock { Id = new Guid(d, 0, 0, new byte[8]), Name = $"D{d}", DeviceType = LockDeviceType.S50 }).ToList(),
	};

	private static List<string> Steps(ManageBlocklistGroupParameters current, ManageBlocklistGroupParameters previous)
	{
		var plan = new ManageBlocklistGroupsWorkflow(null!, null!, null!, null!, null!).Resolve(current, previous);
		var titles = new List<string>();
		while (plan.IsLoaded)
		{
			titles.Add(plan.GetItemCollection().Title);
		}
		return titles;
	}

	[Fact]
	public void ChangesArePlannedAsCreateRenameDevicesDelete()
	{
		var previous = new ManageBlocklistGroupParameters { UnassignedDevices = [], BlocklistGroups = [Group(1, "A", 1), Group(2, "B", 2), Group(3, "C", 3)] };
		var current = new ManageBlocklistGroupParameters { UnassignedDevices = [], BlocklistGroups = [Group(1, "A", 1, 4), Group(2, "B2", 2), Group(4, "D", 5)] };

		Assert.Equal(
			[SharedStrings.AddingKeyBlockingGroups, SharedStrings.RenamingKeyBlockingGroups, SharedStrings.UpdatingKeyBlockingGroupDevices, SharedStrings.DeletingKeyBlockingGroups],
			Steps(current, previous));
	}

	[Fact]
	public void UnchangedGroupsPlanNothing()
	{
		var previous = new ManageBlocklistGroupParameters { UnassignedDevices = [], BlocklistGroups = [Group(1, "A", 1, 2)] };
		var current = new ManageBlocklistGroupParameters { UnassignedDevices = [], BlocklistGroups = [Group(1, "A", 2, 1)] };

		Assert.Empty(Steps(current, previous));
	}

	// The blocklist group lists ask the backend for the page and page size they are given.
	[Fact]
	public async Task BlocklistGroupListsAskForTheGivenPageAndPageSize()
	{
		var server = new PremiseJobTests.Server(_ => """{"data":[],"page":2,"pageSize":25,"totalCount":0}""");
		var session = new JaldaTra.Infrastructure.AWS.SessionState();
		var catalog = new BlocklistCatalog(new BlocklistsProvider(new PremiseJobTests.Endpoints(new RestApiClient("http://backend.test/", session, server, new CacheRefresher(session)))), null!, null!);

		await catalog.GetBlocklistGroupsPage(new() { Page = 2, PageSize = 25, Sort = "Name" });
		await catalog.GetBlocklistSummariesPage(new() { Page = 3, PageSize = 25, Sort = "Name" });

		Assert.Equal(["GET /blocklists?page=2&pageSize=25&order=asc&sort=Name", "GET /blocklists?page=3&pageSize=25&order=asc&sort=Name"], server.Requests);
	}
}
