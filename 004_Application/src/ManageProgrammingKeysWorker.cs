/*
 * Turns a set of programming-key changes into two things: a readable summary of what will change,
 * and a queue of progress pages whose loaders carry out the changes. Resolve groups added, edited,
 * reprogrammed and deleted keys into pages on ProgressRoot. Each page has loaders that call the
 * lock manager's programming or clearing operation, or the key service. The programming and
 * clearing loaders record one SessionState per report that carries a request id. FindMatches then
 * reads those states back through AddStatusNote and tags each summary item with skipped, failed or
 * aborted, so notes appear only for loaders that have already run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Application.Programming;
using JaldaTra.Application.WizardRouteWorkers.ManageProgrammingKeys;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.ProgrammingKeys;
using JaldaTra.Application;

public class ManageProgrammingKeysWorker : ScheduleMatcher<ManageProgrammingKeysRouteParameters>
{
	private readonly IDeviceSession deviceSession;
	private readonly IProgrammingKeyService keyService;
	private readonly ILockManager lockManager;
	private readonly IClientEvents clientEvents;
	/// <summary>
	/// Pages are added by the Queue methods, and Resolve returns this same instance.
	/// </summary>
	public EntryPager ProgressRoot = new EntryPager();
	/// <summary>
	/// Appended by ProgramKeysAsync (Owner Off) and ClearKeysAsync (Owner On), and searched by
	/// AddStatusNote on key id and owner. The first matching entry wins.
	/// </summary>
	private readonly List<SessionState> sessionStates = new List<SessionState>();

	public ManageProgrammingKeysWorker(IDeviceSession deviceSession, IProgrammingKeyService keyService, ILockManager lockManager, IClientEvents clientEvents)
	{
		this.deviceSession = deviceSession;
		this.keyService = keyService;
		this.lockManager = lockManager;
		this.clientEvents = clientEvents;
	}

	/// <summary>
	/// Builds one root block and adds a child item per changed key, in the order added, updated,
	/// reprogrammed, deleted. Updated keys are compared against the cached key with the same id, or
	/// null if none exists.
	/// </summary>
	public override List<TextBlock> FindMatches(ManageProgrammingKeysRouteParameters newParameters, ManageProgrammingKeysRouteParameters cachedParameters)
	{
		TextBlock root = Primary.AddBlock(SharedStrings.ProgrammingKeys);
		newParameters.AddedProgrammingKeys.ForEach(key => DescribeAddedKey(root, key, newParameters.ProgrammingKeyUsers));
		newParameters.UpdatedProgrammingKeys.ForEach(key => DescribeEditedKey(root, key, cachedParameters.ExistingProgrammingKeys.FirstOrDefault(existing => existing.Id == key.Id), newParameters.ProgrammingKeyUsers));
		newParameters.ReprogrammingProgrammingKeys.ForEach(key => DescribeReprogrammedKey(root, key));
		newParameters.DeletedProgrammingKeys.ForEach(key => DescribeDeletedKey(root, key, newParameters.ProgrammingKeyUsers));
		return Primary.TakePendingBlocks();
	}

	private void DescribeAddedKey(TextBlock root, ProgrammingKey key, List<ProgrammingTarget> users)
	{
		// The unit word follows the count: 0 or 1 takes the singular, more takes the plural. For
		// example, 3 user ids give "3 administrators".
		TextBlock item = root.AddItem(key.Label, TaskType.Add, null, null, true, false, true, false, false);
		AddStatusNote(item, key.Id, Toggle.Off);
		item.AddTextItem(SharedStrings.Label, key.Label, null, true, false, false);
		string countText = key.UserIds.Count <= 1 ? SharedStrings.Administrator.ToLower() : SharedStrings.Administrators.ToLower();
		TextBlock administrators = item.AddTextItem(SharedStrings.Administrators, $"{key.UserIds.Count} {countText}", null, true, false, false);
		// Ids with no matching entry in users still count toward the total but get no line of
		// their own.
		key.UserIds.ForEach(userId =>
		{
			ProgrammingTarget user = users.FirstOrDefault(candidate => candidate.Id == userId);
			if (user != null)
			{
				administrators.AddTextItem(string.Empty, user.ToString(), null, true, false, false);
			}
		});
	}

	private void DescribeEditedKey(TextBlock root, ProgrammingKey key, ProgrammingKey oldKey, List<ProgrammingTarget> users)
	{
		TextBlock item = root.AddItem(key.Label, TaskType.Edit, null, null, true, false, true, false, false);
		AddStatusNote(item, key.Id, Toggle.Off);
		if (oldKey != null && key.Label != oldKey.Label)
		{
			item.AddTextItem(SharedStrings.Label, null, null, true, false, false).AddLabeledText(key.Label, oldKey.Label, null);
		}
		// Both lists are filtered from the same users list, so they keep its order. Because of
		// that, SequenceEqual ignores the order of the UserIds lists. When oldKey is null,
		// oldUsers is empty.
		List<ProgrammingTarget> oldUsers = users.Where(user => oldKey != null && oldKey.UserIds.Contains(user.Id)).ToList();
		List<ProgrammingTarget> newUsers = users.Where(user => key.UserIds.Contains(user.Id)).ToList();
		// When the set of known administrators is unchanged, the Administrators section is left
		// out entirely.
		if (newUsers.Count == oldUsers.Count && newUsers.Select(user => user.Id).SequenceEqual(oldUsers.Select(user => user.Id)))
		{
			return;
		}
		TextBlock administrators = item.AddTextItem(SharedStrings.Administrators, null, null, true, false, false);
		// Shows the new count against the old one, such as "2 administrators" against "1
		// administrator".
		administrators.AddLabeledText($"{newUsers.Count} {((newUsers.Count > 1) ? SharedStrings.Administrators.ToLower() : SharedStrings.Administrator.ToLower())}", $"{oldUsers.Count} {((oldUsers.Count > 1) ? SharedStrings.Administrators.ToLower() : SharedStrings.Administrator.ToLower())}", null);
		// Users who were kept are listed plainly and removed users are struck through. A second
		// loop then lists only users who were newly added.
		foreach (ProgrammingTarget user in oldUsers)
		{
			if (newUsers.Contains(user))
			{
				administrators.AddTextItem(string.Empty, user.ToString(), null, true, false, false);
			}
			else
			{
				administrators.AddStrikethroughPair(string.Empty, user.ToString());
			}
		}
		foreach (ProgrammingTarget user in newUsers.Where(candidate => !oldUsers.Contains(candidate)))
		{
			administrators.AddTextItem(string.Empty, null, null, true, false, false).AddLabeledText(user.ToString(), string.Empty, null);
		}
	}

	private void DescribeReprogrammedKey(TextBlock root, ProgrammingKey key)
	{
		TextBlock item = root.AddItem(key.Label, TaskType.Reprogram, null, null, true, false, true, false, false);
		AddStatusNote(item, key.Id, Toggle.Off);
		// The target state is always shown as Programmed, set against the key's current state.
		item.AddTextItem(SharedStrings.Status, null, null, true, false, false).AddLabeledText(SharedStrings.Programmed, GetStateText(key.State), null);
	}

	/// <summary>
	/// A key still in a Started state is shown as having failed that step. Values with no case fall
	/// back to the enum name.
	/// </summary>
	private static string GetStateText(ProgrammingKeyState state)
	{
		switch (state)
		{
			case ProgrammingKeyState.Programmed:
				return SharedStrings.Programmed;
			case ProgrammingKeyState.ClearingStarted:
				return SharedStrings.ClearingFailed;
			case ProgrammingKeyState.ProgrammingStarted:
				return SharedStrings.ProgrammingFailed;
			default:
				return state.ToString();
		}
	}

	/// <summary>
	/// Clearing results are recorded with Owner On, so deleted keys look up that owner. Every other
	/// description looks up Owner Off.
	/// </summary>
	private void DescribeDeletedKey(TextBlock root, ProgrammingKey key, List<ProgrammingTarget> users)
	{
		TextBlock item = root.AddItem(key.Label, TaskType.Clear, null, null, true, false, true, false, false);
		AddStatusNote(item, key.Id, Toggle.On);
		item.AddTextItem(SharedStrings.Label, null, null, true, false, false).AddStyledRun(StyledTextFactory.CreateStrikethrough(key.Label));
		TextBlock administratorsItem = item.AddTextItem(SharedStrings.Administrators, null, null, true, false, false);
		string countText = key.UserIds.Count <= 1 ? SharedStrings.Administrator.ToLower() : SharedStrings.Administrators.ToLower();
		TextBlock administrators = administratorsItem.AddStyledRun(StyledTextFactory.CreateStrikethrough($"{key.UserIds.Count} {countText}"));
		key.UserIds.ForEach(userId =>
		{
			ProgrammingTarget user = users.FirstOrDefault(candidate => candidate.Id == userId);
			if (user != null)
			{
				administrators.AddStrikethroughPair(string.Empty, user.ToString());
			}
		});
	}

	/// <summary>
	/// With no recorded state, or a Low state, no note is added. Medium adds "skipped", High adds
	/// "failed" and Critical adds "aborted".
	/// </summary>
	private void AddStatusNote(TextBlock item, Guid keyId, Toggle owner)
	{
		SessionState state = sessionStates.FirstOrDefault(candidate => candidate.Id == keyId && candidate.Owner == owner);
		if (state == null || state.Target == Level.Low)
		{
			return;
		}
		DataText note;
		switch (state.Target)
		{
			case Level.Medium:
				note = CreateErrorTag(SharedStrings.ProgrammingSkipped, SharedStrings.ProgrammingSkipped);
				break;
			case Level.High:
				note = CreateErrorTag(SharedStrings.Failed, SharedStrings.Failed);
				break;
			case Level.Critical:
				note = CreateAbortedTag();
				break;
			default:
				note = null;
				break;
		}
		if (note != null)
		{
			item.Notes.Add(note);
		}
	}

	private static DataText CreateAbortedTag()
	{
		string text = SharedStrings.Aborted;
		string tooltip = SharedStrings.Aborted;
		// Puts text and tooltip in the last pair of string slots, while CreateErrorTag uses the
		// pair before it.
		return new DataText(string.Empty, default(TaskType), null, null, null, false, false, null, null, null, text, tooltip, true);
	}

	private static DataText CreateErrorTag(string text, string tooltip)
	{
		return new DataText(string.Empty, default(TaskType), null, null, null, false, false, null, text, tooltip, null, null, true);
	}

	/// <summary>
	/// The checks run in order, so a report that is both reportable and retryable counts as Low.
	/// Only a report that is neither and whose inner exception is a cancellation counts as
	/// Critical; anything else is High.
	/// </summary>
	private static Level Classify(ErrorReport report)
	{
		if (report.IsReportable)
		{
			return Level.Low;
		}
		if (report.IsRetryable)
		{
			return Level.Medium;
		}
		if (report.InnerException is OperationCanceledException)
		{
			return Level.Critical;
		}
		return Level.High;
	}

	public override IItemProvider Resolve(ManageProgrammingKeysRouteParameters newParameters, ManageProgrammingKeysRouteParameters cachedParameters)
	{
		// Only cachedParameters is checked here, because it is dereferenced at once to compute the
		// first-key flag.
		ArgumentNullException.ThrowIfNull(cachedParameters, nameof(cachedParameters));
		// The flag is true only when no cached key is Programmed. It is passed by ref through the
		// added and then the reprogrammed queues, so at most one request gets it. For example,
		// with no programmed keys and two added keys, the first request gets true and every later
		// one gets false.
		bool firstKeyPending = !cachedParameters.ExistingProgrammingKeys.Exists(key => key.State == ProgrammingKeyState.Programmed);
		QueueAddedKeys(newParameters.AddedProgrammingKeys, ref firstKeyPending);
		QueueEditedKeys(newParameters.UpdatedProgrammingKeys, cachedParameters.ExistingProgrammingKeys, newParameters.ReprogrammingProgrammingKeys.Select(key => key.Id).ToHashSet());
		QueueReprogrammedKeys(newParameters.ReprogrammingProgrammingKeys, cachedParameters.ExistingProgrammingKeys, ref firstKeyPending);
		QueueDeletedKeys(newParameters.DeletedProgrammingKeys);
		return ProgressRoot;
	}

	private void QueueAddedKeys(List<ProgrammingKey> keys, ref bool firstKeyPending)
	{
		List<ProgrammingRequest> requests = new List<ProgrammingRequest>();
		foreach (ProgrammingKey key in keys)
		{
			// Each request captures the current flag value and then clears it for the requests
			// that follow.
			requests.Add(new ProgrammingRequest(key.Id, key, firstKeyPending, WorkType.Program));
			firstKeyPending = false;
		}
		if (requests.Count == 0)
		{
			return;
		}
		string title = requests.Count > 1 ? SharedStrings.AddingProgrammingKeys : SharedStrings.AddingProgrammingKey;
		PageLoaderBuilder group = ProgressRoot.AddPage(title, false);
		// All added keys share one loader, but the page limit equals the number of requests.
		group.AddLoader(() => ProgramKeysAsync(requests));
		group.Limit = requests.Count;
	}

	private void QueueEditedKeys(List<ProgrammingKey> keys, List<ProgrammingKey> existingKeys, IReadOnlySet<Guid> reprogrammedKeyIds)
	{
		List<Func<Task<List<ErrorReport>>>> loaders = new List<Func<Task<List<ErrorReport>>>>();
		foreach (ProgrammingKey key in keys)
		{
			// Updated keys with no cached counterpart are skipped because EditKeyAsync needs the
			// old key.
			ProgrammingKey oldKey = existingKeys.FirstOrDefault(existing => existing.Id == key.Id);
			if (oldKey == null)
			{
				continue;
			}
			// EditKeyAsync skips its change notification for keys that are also being
			// reprogrammed.
			bool isReprogram = reprogrammedKeyIds.Contains(key.Id);
			loaders.Add(() => EditKeyAsync(key, oldKey, isReprogram));
		}
		if (loaders.Count == 0)
		{
			return;
		}
		string title = loaders.Count > 1 ? SharedStrings.EditingProgrammingKeys : SharedStrings.EditingProgrammingKey;
		PageLoaderBuilder group = ProgressRoot.AddPage(title, true);
		loaders.ForEach(loader => group.AddLoader(loader));
		group.Limit = loaders.Count;
	}

	private void QueueReprogrammedKeys(List<ProgrammingKey> keys, List<ProgrammingKey> existingKeys, ref bool firstKeyPending)
	{
		List<Func<Task<List<ErrorReport>>>> loaders = new List<Func<Task<List<ErrorReport>>>>();
		List<ProgrammingRequest> requests = new List<ProgrammingRequest>();
		foreach (ProgrammingKey key in keys)
		{
			// When the first-key flag is still set and the connected device's serial number
			// matches the key, the key is only marked Programmed, with no programming operation
			// run. This branch runs before the cache lookup, so it applies even to keys that are
			// not cached.
			if (firstKeyPending && deviceSession.IsConnected() && deviceSession.SerialNumber == key.SerialNumber.ToString())
			{
				loaders.Add(() => MarkKeyProgrammedAsync(key.Id));
				firstKeyPending = false;
				continue;
			}
			ProgrammingKey oldKey = existingKeys.FirstOrDefault(existing => existing.Id == key.Id);
			if (oldKey == null)
			{
				continue;
			}
			ProgrammingKeyState state = oldKey.State;
			// This range test depends on the declared order of ProgrammingKeyState. Any state from
			// Programmed through Cleared, inclusive, is not reprogrammed.
			if (state >= ProgrammingKeyState.Programmed && state <= ProgrammingKeyState.Cleared)
			{
				continue;
			}
			requests.Add(new ProgrammingRequest(key.Id, key, firstKeyPending, WorkType.Program));
			firstKeyPending = false;
		}
		// The mark-as-programmed loaders get their own page, titled as an edit, ahead of the
		// reprogramming page.
		if (loaders.Count > 0)
		{
			string title = loaders.Count > 1 ? SharedStrings.EditingProgrammingKeys : SharedStrings.EditingProgrammingKey;
			PageLoaderBuilder group = ProgressRoot.AddPage(title, true);
			loaders.ForEach(loader => group.AddLoader(loader));
			group.Limit = loaders.Count;
		}
		if (requests.Count > 0)
		{
			string title = requests.Count > 1 ? SharedStrings.ReprogrammingProgrammingKeys : SharedStrings.ReprogrammingProgrammingKey;
			PageLoaderBuilder group = ProgressRoot.AddPage(title, true);
			group.AddLoader(() => ProgramKeysAsync(requests));
			group.Limit = requests.Count;
		}
	}

	private void QueueDeletedKeys(List<ProgrammingKey> keys)
	{
		if (keys.Count == 0)
		{
			return;
		}
		// All deleted keys share one loader, and the page limit equals the number of keys.
		PageLoaderBuilder group = ProgressRoot.AddPage((keys.Count > 1) ? SharedStrings.ClearingProgrammingKeys : SharedStrings.ClearingProgrammingKey, true);
		group.AddLoader(() => ClearKeysAsync(keys));
		group.Limit = keys.Count;
	}

	private async Task<List<ErrorReport>> ProgramKeysAsync(List<ProgrammingRequest> requests)
	{
		List<ErrorReport> reports = new List<ErrorReport>();
		IProgrammingOperation<ProgrammingRequest> operation = lockManager.GetActionLocks(ProgrammingAction.Program);
		// Every request must be submitted before ExecuteAsync runs them as a single batch.
		requests.ForEach(operation.Submit);
		await operation.ExecuteAsync();
		IReadOnlyList<ErrorReport> results = operation.GetOperationLocks;
		reports.AddRange(results);
		// Every result is returned to the page, but only results that carry a request id become
		// session states for the summary notes.
		foreach (ErrorReport report in results.Where(result => result.RequestId.HasValue))
		{
			SessionState state = new SessionState { Id = report.RequestId.Value, Owner = Toggle.Off, Target = Classify(report) };
			sessionStates.Add(state);
		}
		return reports;
	}

	private async Task<List<ErrorReport>> ClearKeysAsync(List<ProgrammingKey> keys)
	{
		List<ErrorReport> reports = new List<ErrorReport>();
		IProgrammingOperation<ProgrammingRequest> operation = lockManager.GetActionLocks(ProgrammingAction.Clear);
		// The first-key flag is always false for clear requests.
		keys.ForEach(key => operation.Submit(new ProgrammingRequest(key.Id, key, false, WorkType.Clear)));
		await operation.ExecuteAsync();
		IReadOnlyList<ErrorReport> results = operation.GetOperationLocks;
		reports.AddRange(results);
		foreach (ErrorReport report in results.Where(result => result.RequestId.HasValue))
		{
			SessionState state = new SessionState { Id = report.RequestId.Value, Owner = Toggle.On, Target = Classify(report) };
			sessionStates.Add(state);
		}
		return reports;
	}

	private async Task<List<ErrorReport>> MarkKeyProgrammedAsync(Guid keyId)
	{
		// The change notification is sent before the state update is awaited. The single empty
		// report stands in for the one loader's result.
		clientEvents.NotifyKeysChanged();
		await keyService.UpdateKeyState(ProgrammingKeyState.Programmed, keyId);
		return new List<ErrorReport>(1) { ErrorReport.Empty() };
	}

	private async Task<List<ErrorReport>> EditKeyAsync(ProgrammingKey key, ProgrammingKey oldKey, bool isReprogram)
	{
		if (!isReprogram)
		{
			clientEvents.NotifyKeysChanged();
		}
		await keyService.ReplaceProgrammingKey(key, oldKey);
		return new List<ErrorReport>(1) { ErrorReport.Empty() };
	}
}
