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
	public void TheLockWizardHearsTheLockAskedForFoundWrongOrOutdatedAndEachLockDoneAndTheWizardsSkipsReachTheFlows()
	{
		using var container = ContainerRegistrationTests.BuildContainer();
		var events = container.Resolve<IClientEvents>();
		var notifier = container.Resolve<IHardwareProgrammingEventNotifier>();
		LockRequest? requested = null;
		var progress = 0;
		var cancelled = 0;
		notifier.LockRequested += (_, request) => requested = request;
		notifier.UpdateProgress += (_, _) => progress++;
		events.ProgrammingFinished += (_, _) => cancelled++;

		var request = new LockRequest(Guid.NewGuid(), Guid.NewGuid(), "Hall", "A1", null, DeviceStatus.Planned,
			DeviceType.S50, null, string.Empty, WorkType.Program);
		events.OnOnlineDeviceDetected(request);
		events.OnProgrammingProgress(this, LogLevel.Information);
		notifier.RaiseSkipRequested();
		container.Resolve<IProgrammingKeyProgrammingEventNotifier>().OnSkipProgrammingKeyRequested();

		Assert.Same(request, requested);
		// The lock session finding no lock asks for it too, before any retry; what it then finds
		// reaches the wizard as found, wrong or outdated.
		requested = null;
		events.OnNetworkModuleConnected(false, request);
		Assert.Same(request, requested);
		LockRequest? found = null, wrong = null;
		UnsupportedLockConnectedEventArgs? unsupported = null;
		notifier.DeviceConnected += (_, e) => found = e;
		notifier.WrongLockConnected += (_, e) => wrong = e;
		notifier.UnsupportedLockConnected += (_, e) => unsupported = e;
		events.OnNetworkModuleReplaced(request);
		events.OnOnlineDeviceConnected(request);
		events.OnConnectionStateChanged(new ConnectionState { IsOutdated = true, CurrentVersion = 3106, RequiredVersion = 3107 });
		Assert.Same(request, found);
		Assert.Same(request, wrong);
		Assert.True(unsupported!.IsLockVersionOutdated());
		Assert.Equal(("3107", "3106"), (unsupported.GetMinimumSuggestedLockStateString(), unsupported.GetLockVersion()));
		Assert.Equal(1, progress);
		Assert.Equal(2, cancelled);
	}

	[Fact]
	public async Task ALockRunWithoutTheProgrammingKeyAsksTheWizardsForItAndReportsItConnected()
	{
		using var container = ContainerRegistrationTests.BuildContainer();
		var locks = container.Resolve<IHardwareProgrammingEventNotifier>();
		var keys = container.Resolve<IApplicationEventNotifier>();
		var seen = new List<string>();
		var asked = new TaskCompletionSource();
		locks.ProgrammingKeyRequested += (_, _) => { seen.Add("lock wizard: asked for"); asked.TrySetResult(); };
		keys.ProgrammingKeyRequested += (_, _) => seen.Add("user wizard: asked for");
		locks.ProgrammingKeyConnected += (_, _) => seen.Add("lock wizard: connected");
		keys.ProgrammingKeyConnected += (_, _) => seen.Add("user wizard: connected");

		// The run's first step waits for the programming key, which no device holds; the wizard's
		// skip ends the wait.
		var run = container.Resolve<ILockManager>().GetLockState(ProgrammingAction.Program);
		run.Submit(new LockRequest(Guid.NewGuid(), Guid.NewGuid(), "Hall", "A1", null, DeviceStatus.Planned,
			DeviceType.S50, "S50-1", string.Empty, WorkType.Program));
		var running = run.ExecuteAsync();
		await asked.Task.WaitAsync(TimeSpan.FromSeconds(10));
		locks.RaiseSkipRequested();
		await running;
		// FinishStep's notice once the key is back.
		container.Resolve<IClientEvents>().NotifyConnected();

		Assert.Equal(["lock wizard: asked for", "user wizard: asked for", "lock wizard: connected", "user wizard: connected"], seen);
	}

	[Theory]
	[InlineData(ProgrammingAction.Prepare, "prepared")]
	[InlineData(ProgrammingAction.Program, "programmed")]
	[InlineData(ProgrammingAction.Transfer, "transferred")]
	public async Task TheEndOfEachLockRunReachesTheLockWizard(ProgrammingAction action, string expected)
	{
		using var container = ContainerRegistrationTests.BuildContainer();
		var notifier = container.Resolve<IHardwareProgrammingEventNotifier>();
		var ends = new List<string>();
		notifier.PrepareCompleted += (_, _) => ends.Add("prepared");
		notifier.ProgrammingFinished += (_, _) => ends.Add("programmed");
		notifier.TransferringFinished += (_, _) => ends.Add("transferred");

		await container.Resolve<ILockManager>().GetLockState(action).ExecuteAsync();

		Assert.Equal([expected], ends);
	}

	[Fact]
	public async Task TheEndOfAKeyRunReachesTheUserWizardAndOfAProgrammingKeyRunTheProgrammingKeysWizard()
	{
		using var container = ContainerRegistrationTests.BuildContainer();
		var keysFinished = 0;
		var programmingKeysFinished = 0;
		container.Resolve<IApplicationEventNotifier>().ProgrammingFinished += (_, _) => keysFinished++;
		container.Resolve<IProgrammingKeyProgrammingEventNotifier>().ProgrammingProgressFinished += (_, _) => programmingKeysFinished++;
		var lockManager = container.Resolve<ILockManager>();

		await lockManager.GetActionLocks(ProgrammingAction.Program).ExecuteAsync();
		Assert.Equal((0, 1), (keysFinished, programmingKeysFinished));
		await lockManager.GetKeyLock(ProgrammingAction.Program, KeyType.KeyFob).ExecuteAsync();
		Assert.Equal(1, keysFinished);
	}
}
