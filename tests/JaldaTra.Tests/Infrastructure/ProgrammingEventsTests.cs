using Autofac;
using JaldaTra.Application.Programming;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;
using JaldaTra.Tests.Registration;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

/// <summary>
/// The events the programming flows raise through IClientEvents, as the wizards' handlers receive
/// them through the notifiers the container builds.
/// </summary>
public class ProgrammingEventsTests
{
	private static KeyRecord Key(KeyType type) =>
		new(Guid.NewGuid(), "Front door", "1234", Guid.NewGuid(), type, KeyProgrammingState.Draft, true);

	[Fact]
	public void AKeyRetryLoopReachesTheUserWizard()
	{
		using var container = ContainerRegistrationTests.BuildContainer();
		var events = container.Resolve<IClientEvents>();
		var notifier = container.Resolve<IApplicationEventNotifier>();
		var seen = new List<ProgrammingRetryLoopEventArgs>();
		notifier.ProgrammingRetryLoopEnter += (_, e) => seen.Add(e);

		events.OnKeyStateReported(true, Key(KeyType.K5Key), false);
		events.OnKeyStateReported(true, Key(KeyType.KeyFob), true);

		Assert.Equal(2, seen.Count);
		Assert.Equal(ProgrammingRetryReason.K5KeyDisconnected, seen[0].Reason);
		Assert.Equal("Front door", seen[0].Label);
		// An empty key is asked for without a label.
		Assert.Equal(ProgrammingRetryReason.EmptyKeyFobDisconnected, seen[1].Reason);
		Assert.Null(seen[1].Label);
	}

	[Fact]
	public void AKeyStateReportAsksForTheEmptyKeyOrTheLabelledOne()
	{
		using var container = ContainerRegistrationTests.BuildContainer();
		var events = container.Resolve<IClientEvents>();
		var notifier = container.Resolve<IApplicationEventNotifier>();
		KeyType? empty = null;
		(string label, KeyType keyType)? labelled = null;
		notifier.EmptyKeyRequested += (_, type) => empty = type;
		notifier.KeyWithLabelRequested += (_, key) => labelled = key;

		events.OnKeyStateReported(false, Key(KeyType.KeyFob), true);
		Assert.Equal(KeyType.KeyFob, empty);
		Assert.Null(labelled);

		events.OnKeyStateReported(false, Key(KeyType.K5Key), false);
		Assert.Equal(("Front door", KeyType.K5Key), labelled);
	}

	[Fact]
	public void TheLockWizardHearsTheLockAskedForAndEachLockDoneAndTheWizardsSkipsReachTheFlows()
	{
		using var container = ContainerRegistrationTests.BuildContainer();
		var events = container.Resolve<IClientEvents>();
		var notifier = container.Resolve<IHardwareProgrammingEventNotifier>();
		LockRequest? requested = null;
		var progress = 0;
		var cancelled = 0;
		notifier.LockRequested += (_, request) => requested = request;
		notifier.UpdateProgress += (_, _) => progress++;
		events.ProgrammingCancelled += (_, _) => cancelled++;

		var request = new LockRequest(Guid.NewGuid(), Guid.NewGuid(), "Hall", "A1", null, DeviceStatus.Planned,
			DeviceType.S50, null, string.Empty, WorkType.Program);
		events.OnOnlineDeviceDetected(request);
		events.OnProgrammingProgress(this, LogLevel.Information);
		notifier.RaiseSkipRequested();
		container.Resolve<IProgrammingKeyProgrammingEventNotifier>().OnSkipProgrammingKeyRequested();

		Assert.Same(request, requested);
		Assert.Equal(1, progress);
		Assert.Equal(2, cancelled);
	}
}
