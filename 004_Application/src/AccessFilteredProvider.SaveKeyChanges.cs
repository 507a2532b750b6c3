/*
 * Uses KeyQueryService to work out differences between a source invitation context and a target
 * context, which may be null, and applies them through the keys provider. It adds or removes roles
 * on the source batch key, or creates or soft-deletes a batch key. It then creates a key fob or K5
 * key per invitee, soft-deletes and blocks keys, and updates invitee roles. Each provider call is
 * awaited in turn, so every step runs after the previous one finished. Notifications are raised at
 * the end, and unless invitations are disabled, an invite step is queued on Secondary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Keys.Update;
using JaldaTra.Domain.Users;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    public async Task SaveKeyChangesAsync(InvitationContext source, InvitationContext target)
    {
        var sender = new InviteSender { Manager = this, Context = source };
        // This set is used to filter both the removed batch roles and the removed invitee groups
        // further down.
        var roleSet = KeyQueryService.GetBlocklist(source, target);

        if (source.GetOptions() != null)
        {
            var shareFilter = new InviteeShareFilter();

            // An empty BatchId means the source has no batch key, so roles are only removed when
            // one exists.
            if (source.GetOptions().BatchId != Guid.Empty)
            {
                var removedRoles = KeyQueryService.FindBlocklistItems(source, target);
                removedRoles = FilterRoles(removedRoles, roleSet);

                if (removedRoles.Count != 0)
                {
                    await keysProvider.ModifyKeyRoles(source.GetOptions().BatchId, removedRoles.Select(PredicateCache.Instance.GetRoleId), KeyModifyType.Remove);
                }
            }

            if (source.GetOptions().BatchId == Guid.Empty)
            {
                // With no source batch key, the outcome depends on the target. If the target also
                // has none, a phone key is created for the added roles. If the target has one,
                // that key is soft-deleted. When the target or its options are null, nothing
                // happens here.
                if (target?.GetOptions() != null && target.GetOptions().BatchId == Guid.Empty)
                {
                    var addedRoles = KeyQueryService.FindBlocklists(source, target);

                    if (addedRoles.Count != 0)
                    {
                        await KeysProvider.CreatePhoneKey(source.GetRepository().GetIdentifier(), addedRoles.Select(PredicateCache.Instance.GetRoleId));
                        // The ten-second pause runs only when a phone key was actually created.
                        await Task.Delay(TimeSpan.FromSeconds(10));
                    }
                }
                else if (target?.GetOptions() != null && target.GetOptions().BatchId != Guid.Empty)
                {
                    await keysProvider.SoftDeleteKey(target.GetOptions().BatchId);
                }
            }
            else
            {
                // The source already has a batch key, so added roles are applied to it directly
                // instead of creating a new key.
                var addedRoles = KeyQueryService.FindBlocklists(source, target);

                if (addedRoles.Count != 0)
                {
                    await keysProvider.ModifyKeyRoles(source.GetOptions().BatchId, addedRoles.Select(PredicateCache.Instance.GetRoleId), KeyModifyType.Add);
                }
            }

            var roles = KeyQueryService.GetRule(source, target);
            // The ids of the role records from the updated rule become the exclusion set, and
            // source locks matching it are collected.
            shareFilter.ExcludedIds = KeyQueryService.UpdateRule(source, target, roles).UserRoles.Select(PredicateCache.Instance.GetRecordId).ToHashSet();
            var keyIds = source.GetOptions().Locks.Where(shareFilter.IsExcluded).Select(PredicateCache.Instance.GetRoleId).ToList();

            if (keyIds.Count != 0)
            {
                await Task.Delay(TimeSpan.FromSeconds(2));
                // These roles are added to the source BatchId as it stands, which may be
                // Guid.Empty when no batch key existed.
                await keysProvider.ModifyKeyRoles(source.GetOptions().BatchId, keyIds, KeyModifyType.Add);
            }
        }

        if (source.GetInvitees().Count != 0)
        {
            // With no target, every source invitee gets a new key. Otherwise only those returned
            // by GetSubscriptions do.
            var invitees = (target == null ? source.GetInvitees() : KeyQueryService.GetSubscriptions(source, target)).ToList();

            if (invitees.Count != 0)
            {
                foreach (var invitee in invitees)
                {
                    var matcher = new AccountMatcher { Account = invitee };
                    var keyKind = matcher.Account.KeyKind;
                    PersistedEntity created;

                    if (keyKind == KeyType.KeyFob)
                    {
                        created = await KeysProvider.CreateKeyFob(source.GetRepository().GetIdentifier(), matcher.Account.LinkedRecords.Select(PredicateCache.Instance.GetRoleId), matcher.Account.Blocklist.Id, null, null, null, null);
                    }
                    else if (keyKind == KeyType.K5Key)
                    {
                        created = await KeysProvider.CreateK5Key(source.GetRepository().GetIdentifier(), matcher.Account.LinkedRecords.Select(PredicateCache.Instance.GetRoleId), matcher.Account.Blocklist.Id);
                    }
                    else
                    {
                        // Any key type other than KeyFob or K5Key aborts the whole save, after
                        // earlier provider calls have already run.
                        throw new InvalidOperationException($"Unsupported key type: {matcher.Account.KeyKind}");
                    }

                    // SingleOrDefault throws if more than one source invitee matches the same
                    // account.
                    var existing = source.GetInvitees().SingleOrDefault(matcher.SameAccount);

                    if (existing != null)
                    {
                        // The old KeyGuid is recorded against the new key id before it is
                        // overwritten, so the mapping keeps both.
                        RecordRoleMapping(existing.KeyGuid, created.KeyId);
                        existing.KeyGuid = created.KeyId;
                    }
                }
            }
        }

        // Passing a null target is allowed here as well.
        var removedInvitees = KeyQueryService.ListSubscriptions(source, target).ToList();

        foreach (var removed in removedInvitees)
        {
            await KeysProvider.SoftDeleteKey(removed.KeyGuid);
        }

        var blockedInvitees = KeyQueryService.GetPendingSubscriptions(source);

        foreach (var blocked in blockedInvitees)
        {
            // Passing false to BlockOrUnblockKey is applied to every key GetPendingSubscriptions
            // returns for the source.
            await KeysProvider.BlockOrUnblockKey(blocked.KeyGuid, false);
        }

        if (source.GetInvitees().Count != 0)
        {
            var changedInvitees = KeyQueryService.GroupSubscriptions(source, target);

            if (changedInvitees.Count != 0)
            {
                // Only the first element of each group returned by GroupSubscriptions is passed on
                // for blocklist updates.
                await UpdateKeyBlocklistsAsync(changedInvitees.Select(PredicateCache.Instance.GetFirst).ToList());
            }

            var removedGroups = KeyQueryService.ListEvents(source, target).ToList();
            removedGroups = FilterRoles(removedGroups, roleSet);

            if (removedGroups.Count != 0)
            {
                // Removals run before additions, and removed groups are filtered by the same role
                // set as the batch roles.
                await ModifyKeyRolesAsync(removedGroups, KeyModifyType.Remove);
            }

            var addedGroups = KeyQueryService.FindEvents(source, target).ToList();

            if (addedGroups.Count != 0)
            {
                await ModifyKeyRolesAsync(addedGroups, KeyModifyType.Add);
            }
        }

        // Both notifications run whether or not any invitees or options were present.
        NotifyProgramKeyFobs(source);
        NotifyK5KeyHolders(source);

        if (source.GetInvitationMethod() != RegistrationInvitationMethod.DoNotSend)
        {
            // The invite uses the sender built at the start, which holds the source context and
            // this provider.
            Secondary.AddSection(SharedStrings.SendInvitation, false, false).Add(sender.Invite, 0);
        }
    }
}
