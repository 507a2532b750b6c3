/*
 * Builds queued work for adding a user and their roles, keys and invitation, and records how key
 * programming turned out. BuildUserSetupPlan adds sections to Secondary in order: create user,
 * assign roles, create keys, send invitation, then program key fobs and K5 keys. When a
 * key-creation task completes, its callback rewrites the invitee's KeyGuid and records a
 * session-to-parent mapping in operationIds. The programming loaders then classify each lock
 * report into AccessResults. ApplyTaskBatch reads both dictionaries, resolving an operation id
 * through the mapping, and attaches a status note to a block.
 */
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Domain.Keys.Update;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Users;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Roles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application;

public abstract class UserKeyOrchestrator<T> : ScheduleMatcher<T>
{
    protected readonly IUsersProvider UsersProvider;
    protected readonly IRolesProvider RolesProvider;
    protected readonly IKeysProvider KeysProvider;
    protected readonly IBlocklistService KeyQueryService;
    protected readonly IResourceStore ClientContext;
    protected readonly PageCache OperationScheduler;

    /// <summary>
    /// Keyed by each report's RequestId. Both programming methods write here, so a later report for
    /// the same id overwrites the earlier level.
    /// </summary>
    protected readonly Dictionary<Guid, Level> AccessResults = new Dictionary<Guid, Level>();
    /// <summary>
    /// Maps a key-creation session id to the parent id returned on completion, letting
    /// ApplyTaskBatch look up results under either id.
    /// </summary>
    private readonly Dictionary<Guid, Guid> operationIds = new Dictionary<Guid, Guid>();
    private readonly ILockManager lockManager;

    protected UserKeyOrchestrator(IUsersProvider usersProvider, IRolesProvider rolesProvider, IKeysProvider keysProvider, IBlocklistService keyQueryService, ILockManager lockManager, IResourceStore clientContext)
    {
        UsersProvider = usersProvider;
        RolesProvider = rolesProvider;
        ClientContext = clientContext;
        KeysProvider = keysProvider;
        KeyQueryService = keyQueryService;
        this.lockManager = lockManager;
        // The scheduler shares the same blocklist service that ApplyKeyChanges uses.
        OperationScheduler = new PageCache(KeyQueryService);
    }

    /// <summary>
    /// The order of checks decides the level: a reportable report is Low even if it is also
    /// retryable. Cancellation is tested only when neither flag is set. For example, a report with
    /// both flags false and an inner OperationCanceledException gives Critical, and any other inner
    /// exception gives High.
    /// </summary>
    protected static Level ClassifyTaskOutcome(ErrorReport report)
    {
        if (report.IsReportable)
        {
            return Level.Low;
        }
        else if (report.IsRetryable)
        {
            return Level.Medium;
        }
        else if (report.InnerException is OperationCanceledException)
        {
            return Level.Critical;
        }
        return Level.High;
    }

    /// <summary>
    /// Recording the same sessionId again replaces its earlier parent id.
    /// </summary>
    protected void RecordRoleMapping(Guid sessionId, Guid parentId)
    {
        operationIds[sessionId] = parentId;
    }

    protected void ApplyTaskBatch(TextBlock block, Guid operationId)
    {
        Level level;
        Guid id;

        // Uses the mapped parent id if one was recorded, otherwise the operation id itself.
        if (operationIds.TryGetValue(operationId, out Guid mappedId))
        {
            id = mappedId;
        }
        else
        {
            id = operationId;
        }

        // A missing result or a Low level adds no note, so reportable outcomes leave the block
        // unchanged.
        if (!AccessResults.TryGetValue(id, out level) || level == Level.Low)
        {
            return;
        }

        DataText note = null;
        // Medium and High put their string in the same two argument positions. Critical places
        // Aborted two positions later and leaves those earlier ones null.
        switch (level)
        {
            case Level.Medium:
                note = new DataText(string.Empty, TaskType.Default, null, null, null, false, false, null, SharedStrings.ProgrammingSkipped, SharedStrings.ProgrammingSkipped, null, null, true);
                break;

            case Level.High:
                note = new DataText(string.Empty, TaskType.Default, null, null, null, false, false, null, SharedStrings.Failed, SharedStrings.Failed, null, null, true);
                break;

            case Level.Critical:
                note = new DataText(string.Empty, TaskType.Default, null, null, null, false, false, null, null, null, SharedStrings.Aborted, SharedStrings.Aborted, true);
                break;

            default:
                note = null;
                break;
        }
        if (note == null)
        {
            return;
        }
        block.Notes.Add(note);
    }

    protected void ApplyKeyValiditySchedules(UserProfile profile, List<GroupKey> grants, Workflow workflow)
    {
        // Grants that share the UTC-converted start, the UTC-converted end and the Description
        // (used as the time zone) fall into one group. For example, three grants where two share a
        // window produce two AssignMultipleRoles tasks.
        foreach (var assignmentGroup in grants.GroupBy(t => new ValidityKey<DateTime?, DateTime?, string>(
            TimeZoneHelper.ConvertToUtc(t.StartDate, t.Description),
            TimeZoneHelper.ConvertToUtc(t.EndDate, t.Description),
            t.Description)))
        {
            //We've grouped it by validFrom and validTo and timezone.
            var grantedIds = assignmentGroup.Select(t => t.Id).ToList();
            // These per-group values are captured by the lambda, which runs only after the loop
            // has finished.
            var validFrom = assignmentGroup.Key.ValidFrom;
            var validTo = assignmentGroup.Key.ValidTo;
            var timeZone = assignmentGroup.Key.TimeZone;

            workflow.Add(() =>
            {
                // GetIdentifier is called when the task runs, not when it is queued. This matters
                // because BuildUserSetupPlan sets the identifier only in the CreateUser completion
                // callback.
                return RolesProvider.AssignMultipleRoles(profile.GetIdentifier(), grantedIds, validFrom, validTo, timeZone);
            }, 0);
        }
    }

    protected void QueuePhoneKeyCreation(UserProfile profile, IEnumerable<Guid> roleIds, Workflow workflow = null)
    {
        // If no workflow is passed, a new section is created for this single task.
        workflow = workflow ?? Secondary.AddSection(SharedStrings.AddPhoneKey, false, false);
        workflow.Add(() => KeysProvider.CreatePhoneKey(profile.GetIdentifier(), roleIds), 10);
    }

    protected async Task UpdateKeyBlocklistsAsync(List<BlocklistKey> keys)
    {
        // The updates are awaited one at a time, so an exception stops the remaining keys.
        foreach (var assignment in keys)
        {
            await KeysProvider.UpdateKeyFobBlocklist(assignment.KeyGuid, assignment.Blocklist.Id);
        }
    }

    /// <summary>
    /// Picks the provider call by key kind. Both calls link the key to the user ids of its
    /// LinkedRecords, and any other kind throws.
    /// </summary>
    private async Task<PersistedEntity> CreateKeyAsync(UserProfile profile, BlocklistKey key)
    {
        switch (key.KeyKind)
        {
            case KeyType.KeyFob:
                return await KeysProvider.CreateKeyFob(profile.GetIdentifier(), key.LinkedRecords.Select(t => t.GetUserId()), key.Blocklist.Id, null, null, null, null);

            case KeyType.K5Key:
                return await KeysProvider.CreateK5Key(profile.GetIdentifier(), key.LinkedRecords.Select(t => t.GetUserId()), key.Blocklist.Id);

            default:
                throw new InvalidOperationException($"Unsupported key type: {key.KeyKind}");
        }
    }

    protected async Task ModifyKeyRolesAsync(ICollection<KeyGroup> groups, KeyModifyType modifyType)
    {
        foreach (var group in groups)
        {
            // Makes one provider call per group, each with the user ids of that group's items.
            await KeysProvider.ModifyKeyRoles(group.GetGroupId(), group.GetItems().Select(t => t.GetUserId()), modifyType);
        }
    }

    protected void ApplyKeyChanges(InvitationContext context, InvitationContext previous, Workflow workflow = null)
    {
        // With no invitees, nothing is queued, not even an empty section.
        if (context.GetInvitees().Count == 0)
        {
            return;
        }
        // If there is no previous context, every invitee is created. Otherwise the blocklist
        // service compares both contexts and decides which keys to create.
        var res = (previous != null ? KeyQueryService.GetSubscriptions(context, previous) : context.GetInvitees()).ToList();
        if (res.Count == 0)
        {
            return;
        }
        // The section title is plural only when more than one key will be created.
        Workflow s = workflow ?? Secondary.AddSection(res.Count > 1
          ? SharedStrings.CreateKeys
          : SharedStrings.CreateKey, false, false);

        foreach (var key in res)
        {
            // On completion, the callback finds the one invitee whose KeyGuid equals the result's
            // SessionId and replaces it with ParentId. Single throws if zero or several invitees
            // match. The mapping is also recorded for ApplyTaskBatch.
            s.Add(() => CreateKeyAsync(context.GetRepository(), key), Guid.Empty, key.KeyGuid, t =>
            {
                context.GetInvitees().Single(k => k.KeyGuid == t.SessionId).KeyGuid = t.ParentId;
                RecordRoleMapping(t.SessionId, t.ParentId);
            }, 0);
        }
    }

    protected void NotifyProgramKeyFobs(InvitationContext context)
    {
        // Only key fobs marked for programming are included.
        var regulars = context.GetInvitees().Where(t => t.KeyKind == KeyType.KeyFob && t.ProgramAction == KeyProgramActionType.Program).ToList();

        if (regulars.Count == 0)
        {
            return;
        }
        var operation = Secondary.AddPage(SharedStrings.ProgramKeyFob, false);

        operation.AddLoader(() => ProgramKeyFobsAsync(regulars, context.GetRepository().GetIdentifier()));

        // The page limit equals the number of fobs to program.
        operation.Limit = regulars.Count;
    }

    protected void NotifyK5KeyHolders(InvitationContext context)
    {
        var k5Keys = context.GetInvitees().Where(t => t.KeyKind == KeyType.K5Key && t.ProgramAction == KeyProgramActionType.Program).ToList();

        if (k5Keys.Count == 0)
        {
            return;
        }
        // The flag is true exactly when NotifyProgramKeyFobs added its page, using the same
        // condition.
        var operation = Secondary.AddPage(SharedStrings.ProgramK5Key,
            context.GetInvitees().Any(t => t.KeyKind == KeyType.KeyFob && t.ProgramAction == KeyProgramActionType.Program));

        operation.AddLoader(() => ProgramK5KeysAsync(k5Keys, context.GetRepository().GetIdentifier()));

        operation.Limit = k5Keys.Count;
    }

    protected IItemProvider BuildUserSetupPlan(InvitationContext context)
    {
        // The completion callback stores the new user's TraceId as the profile identifier. The
        // role, key, invitation and programming tasks queued below read that identifier.
        Secondary.AddSection(SharedStrings.AddingUser, false, false).Add(
            () => UsersProvider.CreateUser(
                context.GetRepository().GetReference(),
                context.GetRepository().GetCity(),
                context.GetRepository().GetDescription(),
                context.GetRepository().GetPreferredLanguage()?.LanguageCode ?? string.Empty,
                context.GetRepository().GetStreet(),
                context.GetRepository().GetTitle(),
                context.GetRepository().GetName(),
                context.GetRepository().GetExpiresAt(),
                context.GetRepository().GetEmail(),
                context.GetRepository().GetPhone()),
            Guid.NewGuid(),
            Guid.Empty,
            t => context.GetRepository().SetIdentifier(t.TraceId),
            5);

        // Backups come before entries, and both are assigned in the same role section.
        var grants = new List<GroupKey>();
        grants.AddRange(context.GetSender().GetBackups());
        grants.AddRange(context.GetSender().GetEntries());

        if (grants.Count > 0)
        {
            bool hasPrivatePremises = grants.Any(t => t.Role == RoleType.Private);
            bool hasOtherRoles = grants.Any(t => t.Role != RoleType.Private);
            string title;
            // The title follows the mix of roles: Private plus any other role uses the
            // linked-roles title, only Private uses the private-premises title, and anything else
            // uses the generic one.
            if (hasPrivatePremises & hasOtherRoles)
            {
                title = SharedStrings.AssigningPrivatePremisesWithLinkedRoles;
            }
            else if (hasPrivatePremises)
            {
                title = SharedStrings.AssigningPrivatePremises;
            }
            else
            {
                title = SharedStrings.AssigningRoles;
            }
            var roleWorkflow = Secondary.AddSection(title, false, false);
            ApplyKeyValiditySchedules(context.GetRepository(), grants, roleWorkflow);
        }

        var keyWorkflow = Secondary.AddSection(SharedStrings.AddingKeys, false, false);
        // A phone key is queued only when options are present, linked to the user ids of its
        // Locks.
        if (context.GetOptions() != null)
        {
            QueuePhoneKeyCreation(context.GetRepository(), context.GetOptions().Locks.Select(t => t.GetUserId()), keyWorkflow);
        }
        // Passing no previous context queues a create task for every invitee.
        ApplyKeyChanges(context, null, keyWorkflow);

        // The invitation section is skipped only for DoNotSend.
        if (context.GetInvitationMethod() != RegistrationInvitationMethod.DoNotSend)
        {
            Secondary.AddSection(SharedStrings.SendingSignupInvitation, false, false).Add(
                () => UsersProvider.InviteUser(context.GetRepository().GetIdentifier(), PageCache.BuildInstructions(context.GetSender())), 0);
        }

        NotifyProgramKeyFobs(context);
        NotifyK5KeyHolders(context);
        return Secondary;
    }

    protected BlockBuilder ScheduleUserTasks(InvitationContext context, bool isReadOnly = false, Action<TextBlock, Guid> onBlock = null)
    {
        // Delegates to the scheduler, passing Primary and any block callback.
        return OperationScheduler.BuildUserDetails(Primary, context, isReadOnly, onBlock);
    }

    private async Task<List<ErrorReport>> ProgramKeyFobsAsync(ICollection<BlocklistKey> keys, Guid? userId)
    {
        // With null keys or no user id, the method returns an empty list and records no results.
        if (keys == null || !userId.HasValue)
        {
            return new List<ErrorReport>();
        }

        // The user's keys are fetched once. Each assignment is then matched by KeyGuid, and a
        // missing key throws before ExecuteAsync, so nothing submitted is run.
        var result = (await KeysProvider.GetUserKeys(userId.Value)).Keys;
        var keyLock = lockManager.GetKeyLock(ProgrammingAction.Program, KeyType.KeyFob);

        foreach (var assignment in keys)
        {
            var key = result.FirstOrDefault(t => t.KeyId == assignment.KeyGuid);
            if (key == null)
            {
                throw new ProgrammingException(SharedStrings.KeyFobNotFound);
            }

            // Each record is submitted as unblocked, with its stored label, serial number,
            // blocklist, state and active flag.
            keyLock.Submit(new KeyRecord(assignment.KeyGuid, key.Label,
                    key.SerialNumber, key.BlocklistId, KeyType.KeyFob, key.ProgrammingState, key.IsActive, BlockingState.Unblocked));
        }

        await keyLock.ExecuteAsync();

        var reports = keyLock.GetOperationLocks;

        // Reports without a RequestId are still returned but are not classified.
        foreach (var report in reports.Where(t => t.RequestId.HasValue))
        {
            AccessResults[report.RequestId.Value] = ClassifyTaskOutcome(report);
        }
        return reports.ToList();
    }

    private async Task<List<ErrorReport>> ProgramK5KeysAsync(ICollection<BlocklistKey> keys, Guid? userId)
    {
        // Same steps as the fob method, but for K5 keys, and a missing key also throws with the
        // KeyFobNotFound message.
        if (keys == null || !userId.HasValue)
        {
            return new List<ErrorReport>();
        }

        var result = (await KeysProvider.GetUserKeys(userId.Value)).Keys;
        var keyLock = lockManager.GetKeyLock(ProgrammingAction.Program, KeyType.K5Key);

        foreach (var key in keys)
        {
            var si = result.FirstOrDefault(k => k.KeyId == key.KeyGuid);
            if (si == null)
            {
                throw new ProgrammingException(SharedStrings.KeyFobNotFound);
            }

            keyLock.Submit(new KeyRecord(key.KeyGuid, si.Label, si.SerialNumber, si.BlocklistId, KeyType.K5Key, si.ProgrammingState, si.IsActive, BlockingState.Unblocked));
        }

        await keyLock.ExecuteAsync();

        var reports = keyLock.GetOperationLocks;

        // Classified levels go into the same AccessResults as fob results.
        foreach (var report in reports.Where(t => t.RequestId.HasValue))
        {
            AccessResults[report.RequestId.Value] = ClassifyTaskOutcome(report);
        }

        return reports.ToList();
    }
}
