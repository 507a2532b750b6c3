using Xunit;

namespace JaldaTra.Tests.Infrastructure;

public class SyncGateTests
{
	[Theory]
	[InlineData(false, false, false)]
	[InlineData(true, false, true)]
	[InlineData(false, true, true)]
	public void BackgroundSyncWaitsWhileATransitionRunsOrTheGateIsSet(bool transitionRunning, bool gateSet, bool suspended)
	{
		var gate = new EnabledGate(new Transitions(transitionRunning));
		gate.SetEnabled(gateSet);

		Formatter formatter = gate;

		Assert.Equal(suspended, formatter.IsSuspended());
		Assert.Equal(suspended, formatter.h());
	}

	[Fact]
	public void ResourceLookupsAnswerFromTheEmbeddedStrings()
	{
		Assert.Equal("Admin_AddDevice", ResourceStrings.Admin_AddDevice);
	}

	private sealed class Transitions(bool running) : IEntryProvider
	{
		public bool IsActive() => running;
	}
}
