using JaldaTra.Application;
using JaldaTra.Domain.Common;
using Xunit;

namespace JaldaTra.Tests.Application;

public class LockGroupSyncerTests
{
	private sealed class RecordingStore : IPersistenceService
	{
		public readonly List<string> Calls = [];

		public Task UpdateEntity(Guid id, string name, string value) { Calls.Add($"update {name}"); return Task.CompletedTask; }
		public Task<PersistedEntity> FindEntity(string name, string value) { Calls.Add($"create {name}"); return Task.FromResult(new PersistedEntity { Id = Guid.NewGuid() }); }
		public Task DeleteEntity(Guid id) { Calls.Add("delete"); return Task.CompletedTask; }
		public Task LinkEntities(Guid lockId, Guid lockGroupId) { Calls.Add($"link {lockId.ToString()[..1]}"); return Task.CompletedTask; }
		public Task UnlinkEntities(Guid lockId, Guid lockGroupId) { Calls.Add($"unlink {lockId.ToString()[..1]}"); return Task.CompletedTask; }
	}

	private sealed class NoConflicts : IConflictResolver
	{
		public void ResolveConflicts<T>(TextBlock block, IEnumerable<T> existing, IEnumerable<T> incoming, IEnumerable<T> removed, string title, string message, Func<T, string> describe) { }
	}

	private static Guid Lock(int n) => Guid.Parse($"{n}0000000-0000-0000-0000-000000000000");

	private static Document Group(Guid id, string name, params int[] locks) =>
		new(id, name, null, locks.Select(n => new LockPlacement(Lock(n), $"P{n}", $"L{n}", true)).ToList(), locks.Length);

	private static async Task<List<string>> Run(ManageLockGroupsRouteParameters incoming, ManageLockGroupsRouteParameters original)
	{
		var store = new RecordingStore();
		var plan = new LockGroupSyncer(store, new NoConflicts()).Resolve(incoming, original);
		while (plan.IsLoaded)
		{
			await plan.ResolveItems(plan.GetItemCollection());
		}
		return store.Calls;
	}

	[Fact]
	public async Task UpdatedGroupLinksAddedLocksAndUnlinksRemovedOnes()
	{
		var id = Guid.NewGuid();
		var calls = await Run(
			new ManageLockGroupsRouteParameters([], [], [], [Group(id, "G", 2, 3, 4)]),
			new ManageLockGroupsRouteParameters([Group(id, "G", 1, 2, 3)], [], [], []));

		Assert.Equal(["update G", "link 4", "unlink 1"], calls);
	}

	[Fact]
	public async Task CreatedGroupLinksItsLocksAndDeletedGroupUnlinksBeforeDeleting()
	{
		var calls = await Run(
			new ManageLockGroupsRouteParameters([], [Group(Guid.Empty, "New", 1)], [Group(Guid.NewGuid(), "Old", 2)], []),
			new ManageLockGroupsRouteParameters([], [], [], []));

		Assert.Equal(["create New", "link 1", "unlink 2", "delete"], calls);
	}

	// Without original parameters the preview, like Resolve, compares each updated group with the
	// incoming existing groups.
	[Fact]
	public void PreviewWithoutOriginalParametersShowsTheRenamedGroup()
	{
		var id = Guid.NewGuid();
		var preview = new LockGroupSyncer(new RecordingStore(), new NoConflicts())
			.FindMatches(new ManageLockGroupsRouteParameters([Group(id, "G", 1)], [], [], [Group(id, "G2", 1)]), null!);

		var renamed = Assert.Single(Assert.Single(preview).Children);
		Assert.Equal(JaldaTra.Shared.SharedStrings.Name, renamed.Spans[0].Text);
	}
}
