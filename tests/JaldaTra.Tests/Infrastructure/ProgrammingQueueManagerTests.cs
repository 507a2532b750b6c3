using Autofac;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;
using JaldaTra.Tests.Registration;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

/// <summary>
/// The queue manager the clear dialogs and the wizards take, as the container builds it, over a
/// lock manager that records what reaches the device's operations.
/// </summary>
public class ProgrammingQueueManagerTests
{
	private static IContainer BuildContainer(RecordingLockManager locks) =>
		ContainerRegistrationTests.BuildContainer(builder => builder.RegisterInstance<ILockManager>(locks));

	private static ClearingQueueItem Lock() =>
		new(Guid.NewGuid(), DeviceType.S50, "Hall", "A1", "1", "2", "3", "4", null, false);

	[Fact]
	public async Task ClearAllDropsTheItemsOfTheQueueHandedOutAndTheNextCallerGetsANewQueue()
	{
		var locks = new RecordingLockManager();
		using var container = BuildContainer(locks);
		var manager = container.Resolve<IProgrammingQueueManager>();

		var queue = manager.GetProgrammingQueue(ProgrammingAction.Clear);
		Assert.Same(queue, manager.GetProgrammingQueue(ProgrammingAction.Clear));
		queue.Add(Lock());
		manager.ClearAll();
		await queue.Process();
		Assert.Empty(locks.Submitted);

		var next = manager.GetProgrammingQueue(ProgrammingAction.Clear);
		Assert.NotSame(queue, next);
		var item = Lock();
		next.Add(item);
		await next.Process();

		var request = Assert.IsType<LockRequest>(Assert.Single(locks.Submitted));
		Assert.Equal(item.LockId, request.SessionId);
		Assert.Equal(WorkType.Clear, request.Operation);
		Assert.Equal([ProgrammingAction.Clear], locks.Actions);
	}

	[Fact]
	public async Task AFailedClearingIsReportedAndThrownOnlyWhenTheCallerAsks()
	{
		var locks = new RecordingLockManager { Report = ErrorReport.Create("lock", null, "not cleared") };
		using var container = BuildContainer(locks);
		var manager = container.Resolve<IProgrammingQueueManager>();
		var queue = manager.GetProgrammingQueue(ProgrammingAction.Clear);
		var reported = new List<ProgrammingException>();
		queue.KeyClearingFailedEvent += (_, e) => reported.Add(e);

		queue.Add(Lock());
		await queue.Process();
		((IProgramQueue)queue).ThrowOnError = true;
		queue.Add(Lock());
		await Assert.ThrowsAsync<ProgrammingException>(queue.Process);
		Assert.Equal(["not cleared", "not cleared"], reported.Select(e => e.Message));

		// The clear-key dialog marks a key cleared once Execute returns, so a failure must throw.
		var keys = manager.GetDebouncer(ProgrammingAction.Clear);
		keys.DisableDebounce = true;
		keys.Set(new ProgrammingForm(Guid.NewGuid(), KeyType.KeyFob, DeviceType.S50, "code", Guid.NewGuid(),
			KeyProgrammingState.Programmed, true, null));
		await Assert.ThrowsAsync<ProgrammingException>(keys.Execute);
		Assert.IsType<KeyRecord>(locks.Submitted.Last());
	}

	[Fact]
	public async Task ReleasingEndsWhatTheDeviceRunsAndAbortingAlsoDropsTheQueuedItems()
	{
		var locks = new RecordingLockManager();
		using var container = BuildContainer(locks);
		var manager = container.Resolve<IProgrammingQueueManager>();
		var queue = manager.GetProgrammingQueue(ProgrammingAction.Clear);
		queue.Add(Lock());

		// The program-locks wizard releases the device when it closes.
		manager.ReleaseDevice();
		Assert.Equal(1, locks.Unlocked);
		await manager.AbortProgrammingQueueAsync();
		await queue.Process();

		Assert.Equal(2, locks.Unlocked);
		Assert.Empty(locks.Submitted);
	}

	private sealed class RecordingLockManager : ILockManager
	{
		public List<object> Submitted { get; } = [];

		public List<ProgrammingAction> Actions { get; } = [];

		public ErrorReport Report { get; init; } = ErrorReport.Empty();

		public int Unlocked { get; private set; }

		public bool IsLocked => false;

		public void Unlock() => Unlocked++;

		public IProgrammingOperation<KeyRecord> GetKeyLock(ProgrammingAction action, KeyType keyType) => Operation<KeyRecord>(action);

		public IProgrammingOperation<KeyRecord> GetActionLock(ProgrammingAction action) => Operation<KeyRecord>(action);

		public IProgrammingOperation<ProgrammingRequest> GetActionLocks(ProgrammingAction action) => Operation<ProgrammingRequest>(action);

		public IProgrammingOperation<LockRequest> GetLockState(ProgrammingAction action) => Operation<LockRequest>(action);

		private RecordingOperation<T> Operation<T>(ProgrammingAction action)
		{
			Actions.Add(action);
			return new RecordingOperation<T>(this);
		}
	}

	private sealed class RecordingOperation<T>(RecordingLockManager owner) : IProgrammingOperation<T>
	{
		private readonly List<ErrorReport> reports = [];

		public IClientEvents GetClient => throw new NotSupportedException();

		public IReadOnlyList<ErrorReport> GetOperationLocks => reports;

		public bool IsProgrammingInProgress { get; set; }

		public void CancelProgramming()
		{
		}

		public void Submit(T request) => owner.Submitted.Add(request!);

		public Task ExecuteAsync()
		{
			reports.Add(owner.Report);
			return Task.CompletedTask;
		}
	}
}
