/*
 * Turns the differences between a source and a target InvitationContext into sections of edit
 * tasks, and writes per-key detail into a TextBlock. Resolve builds one EditContext holding this
 * object and both contexts, then adds sections to Secondary in a fixed order: basic information,
 * premises and roles, keys, then signup invitation. Role and blocklist results are fetched in
 * pairs, each update call taking the first call's result. ApplyKeyChanges pairs source and target
 * invitees by id and lists linked records that were kept, added or removed, plus any programming
 * action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Domain.Users;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using JaldaTra.Application;

public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    /// <summary>
    /// Each section is added only when its own check passes, and each gets one task taken from the
    /// shared EditContext. Only the keys checks guard against a null target.
    /// </summary>
    public override IItemProvider Resolve(InvitationContext source, InvitationContext target)
    {
        var context = new EditContext();
        context.Manager = this;
        context.Context = source;
        context.Target = target;

        if (hasChanges)
        {
            Secondary.AddSection(SharedStrings.EditingBasicInformation, false, false).Add(context.SendInvite, 0);
        }

        // Collects every role from GetRule, but only those from UpdateRule that pass the enabled
        // predicates. The list drives the flags below and the validity schedules.
        var groupKeys = new List<GroupKey>();
        var roles = KeyQueryService.GetRule(source, target);
        groupKeys.AddRange(roles.UserRoles);
        groupKeys.AddRange(roles.AdministratorRoles);

        // UpdateRule takes the GetRule result, so the two calls must stay in this order.
        var assignedRoles = KeyQueryService.UpdateRule(source, target, roles);
        groupKeys.AddRange(assignedRoles.UserRoles.Where(PredicateCache.Instance.IsEnabled));
        groupKeys.AddRange(assignedRoles.AdministratorRoles.Where(PredicateCache.Instance.IsEnabledCheck));

        var sourceBuckets = KeyQueryService.GetBlocklist(source, target);
        // UpdateBlocklist likewise needs the source buckets computed first.
        var targetBuckets = KeyQueryService.UpdateBlocklist(source, target, sourceBuckets);

        // Primary-role predicates set premisesChanged and non-primary ones set rolesChanged.
        // Together they pick the section title.
        bool premisesChanged = false;
        bool rolesChanged = false;

        if (groupKeys.Any(PredicateCache.Instance.IsPrimaryRoleB))
        {
            premisesChanged = true;
        }

        if (groupKeys.Any(PredicateCache.Instance.IsNotPrimaryRoleE))
        {
            rolesChanged = true;
        }

        if (sourceBuckets.GetBackups().Any(PredicateCache.Instance.IsPrimaryRole))
        {
            premisesChanged = true;
        }

        if (sourceBuckets.GetBackups().Any(PredicateCache.Instance.IsNotPrimaryRole))
        {
            rolesChanged = true;
        }

        // Source entries or pending items count only as a role change, never as a premises change.
        if (sourceBuckets.GetEntries().Any() || sourceBuckets.GetPending().Any())
        {
            rolesChanged = true;
        }

        // Disabled user roles from UpdateRule were filtered out of groupKeys, so they are checked
        // here separately.
        var inactiveRoles = assignedRoles.UserRoles.Where(PredicateCache.Instance.IsDisabled).ToList();

        if (inactiveRoles.Any(PredicateCache.Instance.IsPrimaryRole))
        {
            premisesChanged = true;
        }

        if (inactiveRoles.Any(PredicateCache.Instance.IsNotPrimaryRole))
        {
            rolesChanged = true;
        }

        // A disabled administrator role marks only a role change.
        if (assignedRoles.AdministratorRoles.Any(PredicateCache.Instance.IsDisabled))
        {
            rolesChanged = true;
        }

        if (targetBuckets.GetBackups().Any(PredicateCache.Instance.IsPrimaryRole))
        {
            premisesChanged = true;
        }

        if (targetBuckets.GetBackups().Any(PredicateCache.Instance.IsNotPrimaryRole))
        {
            rolesChanged = true;
        }

        // For the target buckets only entries are checked, not pending items.
        if (targetBuckets.GetEntries().Any())
        {
            rolesChanged = true;
        }

        if (premisesChanged || rolesChanged)
        {
            string title;

            // Example: both flags true gives the premises-and-roles title; only premisesChanged
            // gives the premises title; otherwise only rolesChanged is set and the roles title is
            // used.
            if (premisesChanged && rolesChanged)
            {
                title = SharedStrings.EditingPrivatePremisesAndRoles;
            }
            else if (premisesChanged)
            {
                title = SharedStrings.EditingPrivatePremises;
            }
            else
            {
                title = SharedStrings.EditingRoles;
            }

            var workflow = Secondary.AddSection(title, false, false);
            workflow.Add(context.RevokeInvite, 0);

            // The revoke section is added even when the change came only from blocklist buckets;
            // schedules are applied only if some role keys were collected.
            if (groupKeys.Count > 0)
            {
                ApplyKeyValiditySchedules(source.GetRepository(), groupKeys, workflow);
            }
        }

        bool keysChanged = false;

        // Any options on the source count as a key change. Target options count only when their
        // BatchId is not the empty Guid.
        if (source.GetOptions() != null)
        {
            keysChanged = true;
        }
        else if (target?.GetOptions() != null && target.GetOptions().BatchId != Guid.Empty)
        {
            keysChanged = true;
        }

        // Source invitees count first; subscriptions for the pair are queried only when the source
        // has none and a target exists.
        if (source.GetInvitees().Count > 0)
        {
            keysChanged = true;
        }
        else if (target != null && KeyQueryService.ListSubscriptions(source, target).Any())
        {
            keysChanged = true;
        }

        if (keysChanged)
        {
            Secondary.AddSection(SharedStrings.EditingKeys, false, false).Add(context.ResendInvite, 0);
        }

        if (source.GetInvitationMethod() != RegistrationInvitationMethod.DoNotSend)
        {
            Secondary.AddSection(SharedStrings.SendingSignupInvitation, false, false).Add(context.InviteNewUser, 0);
        }

        return Secondary;
    }

    /// <summary>
    /// Source invitees with no id match in the target are skipped. The target is used without a
    /// null check.
    /// </summary>
    private void ApplyKeyChanges(InvitationContext source, InvitationContext target, TextBlock block)
    {
        foreach (var sourceKey in source.GetInvitees())
        {
            var state = new InviteState();
            state.Account = sourceKey;

            var targetKey = target.GetInvitees().FirstOrDefault(state.MatchesId);

            if (targetKey == null)
            {
                continue;
            }

            // Except gives set differences in both directions. Example: source records {A, B} and
            // target {B, C} give added {A} and removed {C}.
            var addedRecords = state.Account.LinkedRecords.Except(targetKey.LinkedRecords).ToList();
            var removedRecords = targetKey.LinkedRecords.Except(state.Account.LinkedRecords).ToList();

            string keyLabel = state.Account.KeyKind == KeyType.KeyFob ? SharedStrings.KeyFob : SharedStrings.K5Key;
            // The title is the key-kind label, followed by the description when there is one.
            string title = string.IsNullOrEmpty(state.Account.Description) ? keyLabel : keyLabel + " " + state.Account.Description;
            // The item is created lazily and at most once per key, then shared by the record diff
            // and the action parts.
            TextBlock item = null;

            if (addedRecords.Any() || removedRecords.Any())
            {
                item = block.AddItem(title, TaskType.Edit, null, null, true, false, true, false, false);

                // Shows the source count against the target count, each with its pluralised source
                // label.
                var sources = item.AddTextItem(SharedStrings.SourcesOnKey, null, null, true, false, false)
                    .AddLabeledText(
                        $"{state.Account.LinkedRecords.Count} {GetSourceLabel(state.Account.LinkedRecords.Count)}",
                        $"{targetKey.LinkedRecords.Count} {GetSourceLabel(targetKey.LinkedRecords.Count)}",
                        null);

                // Kept records (in the source but not added) are shown in medium style, added ones
                // as labeled text, and removed ones struck through. Each group is ordered by user
                // name.
                foreach (var record in state.Account.LinkedRecords.Except(addedRecords).OrderBy(PredicateCache.Instance.GetUserName))
                {
                    sources.AddTextItem(PageCache.RoleName(record.GetRole()), null, null, true, false, false)
                        .AddStyledRun(new StyledText(record.GetUserName(), "medium", null, null));
                }

                foreach (var record in addedRecords.OrderBy(PredicateCache.Instance.GetUserName))
                {
                    sources.AddTextItem(PageCache.RoleName(record.GetRole()), null, null, true, false, false)
                        .AddLabeledText(record.GetUserName(), string.Empty, null);
                }

                foreach (var record in removedRecords.OrderBy(PredicateCache.Instance.GetUserName))
                {
                    sources.AddTextItem(PageCache.RoleName(record.GetRole()), null, null, true, false, false)
                        .AddStyledRun(new StyledText(record.GetUserName(), "medium", "strikethrough", null));
                }

                // Pending records of both keys are compared and written by
                // PageCache.WriteItemList.
                PageCache.WriteItemList(item, state.Account.PendingRecords, targetKey.PendingRecords, false, false);
            }

            // An action line is written only for Program or ProgramOta, creating the item if no
            // record diff made one.
            if (state.Account.ProgramAction == KeyProgramActionType.Program || state.Account.ProgramAction == KeyProgramActionType.ProgramOta)
            {
                if (item == null)
                {
                    item = block.AddItem(title, TaskType.Edit, null, null, true, false, true, false, false);
                }

                var action = item.AddTextItem(SharedStrings.Action, null, null, true, false, false);
                string actionText;

                if (state.Account.ProgramAction == KeyProgramActionType.Program)
                {
                    actionText = state.Account.KeyKind == KeyType.KeyFob ? SharedStrings.ProgramKeyFob : SharedStrings.ProgramKey;
                }
                else
                {
                    actionText = state.Account.KeyKind == KeyType.KeyFob ? SharedStrings.ProgramKeyFobOta : SharedStrings.ProgramKeyOta;
                }

                action.AddLabeledText(actionText, string.Empty, null);
                // Attaches the task batch for this key's guid to the item.
                ApplyTaskBatch(item, state.Account.KeyGuid);
            }
        }
    }
}
