/*
 * Builds a change summary between two invitation contexts as a list of text blocks. After
 * CompareRecords, KeyQueryService supplies role and assignment buckets for the two contexts.
 * Entries from those buckets become Delete, Add, AddWithType and Edit items under three blocks
 * created on Primary, in this order: private premises, roles, then keys. The result comes from
 * Primary.TakePendingBlocks, both on the early return and at the end.
 */
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Application;

public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    /// <summary>
    /// Source and target go into every query. Whatever blocks have been added to Primary by the
    /// point of return make up the result.
    /// </summary>
    public override List<TextBlock> FindMatches(InvitationContext source, InvitationContext target)
    {
        CompareRecords(source, target);
        var roleBuckets = KeyQueryService.GetBlocklist(source, target);
        var roles = KeyQueryService.GetRule(source, target);
        // UpdateBlocklist takes roleBuckets and UpdateRule takes roles, so these four queries must
        // keep this order.
        var assignmentBuckets = KeyQueryService.UpdateBlocklist(source, target, roleBuckets);
        var assignments = KeyQueryService.UpdateRule(source, target, roles);
        var privatesItem = Primary.AddBlock(SharedStrings.PrivatePremises);
        // ToList materialises the query once, so the Count check and the loop read the same
        // entries.
        var removedRoles = KeyQueryService.SearchEntries(source, target).ToList();
        if (removedRoles.Count > 0)
        {
            // Every removed role shares this one Delete item, each shown as a strikethrough pair
            // with an empty first part.
            var removedRolesItem = privatesItem.AddItem(SharedStrings.PrivatePremises, TaskType.Delete, null, null, true, false, true, false, false);
            foreach (var role in removedRoles)
            {
                removedRolesItem.AddStrikethroughPair(string.Empty, role.Name);
            }
        }
        var addedRoles = KeyQueryService.GetEntries(source, target).ToList();
        if (addedRoles.Count > 0)
        {
            foreach (var role in addedRoles)
            {
                // Unlike removals, each added role gets its own AddWithType item. Its name goes in
                // a "Medium" styled run, and its children are the backups of the blocklist looked
                // up by RoleId.
                var viewItem = privatesItem.AddItem(SharedStrings.PrivatePremises, TaskType.AddWithType, null, null, true, false, true, false, false);
                viewItem.AddStyledRun(new StyledText(role.Name, "Medium", null, null));
                var records = KeyQueryService.GetBlocklistById(source, target, role.RoleId);
                KeyQueryService.AddEntries(records.GetBackups(), viewItem);
            }
        }
        // Only the primary-role subset of assignment backups and assignments is passed here, and
        // the result goes under the private premises block.
        KeyQueryService.ReplaceEntries(
            assignmentBuckets.GetBackups().Where(PredicateCache.Instance.IsPrimaryRole).ToList(),
            assignments.UserRoles.Where(PredicateCache.Instance.IsPrimaryRoleCheck).ToList(),
            privatesItem,
            SharedStrings.PrivatePremises,
            target);
        var rolesItem = Primary.AddBlock(SharedStrings.Roles);
        if (roleBuckets.GetBackups().Any(PredicateCache.Instance.IsNotSecondaryRole))
        {
            var userRolesItem = rolesItem.AddItem(SharedStrings.UserRoles, TaskType.Delete, null, null, true, false, true, false, false);
            // GroupBy team id followed by PickFirstRecord emits one strikethrough line per team
            // rather than one per record.
            foreach (var group in roleBuckets.GetBackups().Where(PredicateCache.Instance.IsNotSecondaryRole).GroupBy(PredicateCache.Instance.GetTeamId).Select(PredicateCache.Instance.PickFirstRecord))
            {
                userRolesItem.AddStrikethroughPair(string.Empty, group.Title);
            }
        }
        // The Any test uses IsSecondaryRole but the loop filters with IsSecondaryRoleCheck; the
        // grouping here is by department id.
        if (roleBuckets.GetPending().Any(PredicateCache.Instance.IsSecondaryRole))
        {
            var roleSharesItem = rolesItem.AddItem(SharedStrings.RoleShares, TaskType.Delete, null, null, true, false, true, false, false);
            foreach (var group in roleBuckets.GetPending().Where(PredicateCache.Instance.IsSecondaryRoleCheck).GroupBy(PredicateCache.Instance.GetDepartmentId).Select(PredicateCache.Instance.PickFirstRecordB))
            {
                roleSharesItem.AddStrikethroughPair(string.Empty, group.Title);
            }
        }
        // Administrator role removals come from GetEntries and are grouped by location id.
        if (roleBuckets.GetEntries().Count > 0)
        {
            var administratorRolesItem = rolesItem.AddItem(SharedStrings.AdministratorRoles, TaskType.Delete, null, null, true, false, true, false, false);
            foreach (var group in roleBuckets.GetEntries().GroupBy(PredicateCache.Instance.GetLocationId).Select(PredicateCache.Instance.PickFirstRecordC))
            {
                administratorRolesItem.AddStrikethroughPair(string.Empty, group.Title);
            }
        }
        // This loop has no enclosing parent item: each non-primary group becomes its own
        // AddWithType item directly under the roles block.
        foreach (var group in roles.UserRoles.Where(PredicateCache.Instance.IsNotPrimaryRole).GroupBy(PredicateCache.Instance.GetGroupId).Select(PredicateCache.Instance.PickFirstRecordD))
        {
            var viewItem = rolesItem.AddItem(SharedStrings.UserRole, TaskType.AddWithType, null, null, true, false, true, false, false);
            viewItem.AddStyledRun(new StyledText(group.Title, "Medium", null, null));
            var records = KeyQueryService.GetBlocklistById(source, target, group.Id);
            KeyQueryService.AddEntries(records.GetBackups(), viewItem);
        }
        if (roles.AdministratorRoles.Count > 0)
        {
            var addedAdministratorRolesItem = rolesItem.AddItem(SharedStrings.AdministratorRoles, TaskType.AddWithType, null, null, true, false, true, false, false);
            // One AdministratorRoles parent item holds a child Add item per unit group. Each child
            // is filled from GetEntries of its blocklist, where the other additions use
            // GetBackups.
            foreach (var group in roles.AdministratorRoles.GroupBy(PredicateCache.Instance.GetUnitId).Select(PredicateCache.Instance.PickFirstRecordE))
            {
                var viewItem = addedAdministratorRolesItem.AddItem(group.Title, TaskType.Add, null, null, true, false, false, false, false);
                var records = KeyQueryService.GetBlocklistById(source, target, group.Id);
                KeyQueryService.AddEntries(records.GetEntries(), viewItem);
            }
        }
        // Non-primary user-role backups are matched here and administrator entries in the next
        // call; both go under the roles block.
        KeyQueryService.ReplaceEntries(
            assignmentBuckets.GetBackups().Where(PredicateCache.Instance.IsNotPrimaryRoleB).ToList(),
            assignments.UserRoles.Where(PredicateCache.Instance.IsNotPrimaryRoleC).ToList(),
            rolesItem,
            SharedStrings.UserRole,
            target);
        KeyQueryService.ReplaceEntries(
            assignmentBuckets.GetEntries(),
            assignments.AdministratorRoles.Where(PredicateCache.Instance.IsNotPrimaryRoleD).ToList(),
            rolesItem,
            SharedStrings.AdministratorRole,
            target);
        // Items are appended in call order, so the order of these calls sets the order of the key
        // changes in the block.
        var keysItem = Primary.AddBlock(SharedStrings.Keys);
        AddPhoneChanges(source, target, keysItem);
        OperationScheduler.AddOperations(source, target, keysItem);
        AddPremiseSourceChanges(source, target, keysItem);
        // This AddOperations overload also receives Primary and the ApplyTaskBatch callback.
        OperationScheduler.AddOperations(source, target, Primary, keysItem, ApplyTaskBatch);
        AddKeyFobChanges(source, target, keysItem);
        // When the source has no invitees, the summary is returned without key changes, the
        // unblock item or the replacement pairs. Blocks built so far are still returned.
        if (source.GetInvitees().Count == 0)
        {
            return Primary.TakePendingBlocks();
        }
        ApplyKeyChanges(source, target, keysItem);
        var selectedKeys = KeyQueryService.GetPendingSubscriptions(source);
        if (selectedKeys.Count > 0)
        {
            // For example, a count of 3 formats UnblockKeyFobs with 3, while a count of 1 uses the
            // singular UnblockKeyFob text.
            var selectedItemsText = selectedKeys.Count > 1
                ? string.Format(SharedStrings.UnblockKeyFobs, selectedKeys.Count)
                : SharedStrings.UnblockKeyFob;
            keysItem.AddItem(selectedItemsText, TaskType.Edit, null, null, true, false, false, false, false);
        }
        var replacedKeys = KeyQueryService.GroupSubscriptions(source, target);
        if (replacedKeys.Count > 0)
        {
            foreach (var pair in replacedKeys)
            {
                // Each pair passes the First blocklist name and then the Second one to a single
                // strikethrough entry.
                keysItem.AddStrikethroughPair(pair.First.Blocklist.Name, pair.Second.Blocklist.Name);
            }
        }
        return Primary.TakePendingBlocks();
    }
}
