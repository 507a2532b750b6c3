using JaldaTra.Application;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using Xunit;

namespace JaldaTra.Tests.Application;

public class ManageDevicesReviewTests
{
	private static DeviceInformation OnlineModule(Guid id, params string[] relays) =>
		new(id, null, null, new ModuleSegment(id, "", "", new LinkedNetworkModule(Guid.Empty, ""), "S1", relays.Select((label, i) => new DeviceRelayKey(5, label, $"R{i + 1}", Guid.Empty, null, "")).ToList(), 0),
			true, DisplayDeviceState.Programmed, null, null, DeviceType.NetworkModule, "Gate", null, null, null, null, null, false, false, "UTC", null);

	// Adding a relay to an online module: the review lists the new relay as changed.
	[Fact]
	public void AnOnlineModuleGivenAnotherRelayIsReviewedWithTheNewRelay()
	{
		var id = Guid.NewGuid();
		var empty = Array.Empty<DeviceInformation>();

		var review = new CylinderLockSync(null!, null!).FindMatches(new([], empty, [OnlineModule(id, "Door", "Barrier")]), new([], empty, [OnlineModule(id, "Door")]));

		var module = Assert.Single(Assert.Single(review).Children);
		Assert.Equal([$"{SharedStrings.RelayLock} 2"], module.Children.Select(row => row.Spans[0].Text));
	}
}
