/*
 * Turns the differences between a current and a previous invitation context into entries on a text
 * block: changed sources on the phone key, key fobs that are gone, and a phone key that is gone.
 * Each method asks KeyQueryService for the differing records and returns early when there is
 * nothing to show. Otherwise it adds an Edit or Delete item with a source count and one line per
 * record, striking out removed ones. It then finishes the item with PageCache.WriteItemList.
 */
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application;

public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    private void AddPremiseSourceChanges(
        InvitationContext current,
        InvitationContext previous,
        TextBlock block)
    {
        // Both contexts need options, because the count line and the key list compare current
        // against previous.
        if (current.GetOptions() is null || previous.GetOptions() is null)
            return;

        var added = KeyQueryService.FindBlocklists(current, previous);
        var removed = KeyQueryService.FindBlocklistItems(current, previous);
        // With no added or removed sources, no phone item is written, even if the keys differ.
        if (!added.Any() && !removed.Any())
            return;

        var phone = block.AddItem(SharedStrings.PhoneKey, TaskType.Edit, null, null, true, false, true, false, false);
        var sources = phone
            .AddTextItem(SharedStrings.SourcesOnKey, null, null, true, false, false)
            .AddLabeledText(
                $"{current.GetOptions().Locks.Count} {GetSourceLabel(current.GetOptions().Locks.Count)}",
                $"{previous.GetOptions().Locks.Count} {GetSourceLabel(previous.GetOptions().Locks.Count)}",
                null);

        // Sources that were already there
        foreach (var assignment in current.GetOptions().Locks.Except(added).OrderBy(x => x.GetUserName()))
        {
            sources
                .AddTextItem(PageCache.RoleName(assignment.GetRole()), null, null, true, false, false)
                .AddStyledRun(new StyledText(assignment.GetUserName(), "medium", null, null));
        }

        // Sources that were added
        foreach (var assignment in added.OrderBy(x => x.GetUserName()))
        {
            // Added sources use a labeled pair with an empty second text, matching the count line,
            // whose first text is current and second is previous.
            sources
                .AddTextItem(PageCache.RoleName(assignment.GetRole()), null, null, true, false, false)
                .AddLabeledText(assignment.GetUserName(), string.Empty, null);
        }

        // Sources that were removed
        foreach (var assignment in removed.OrderBy(x => x.GetUserName()))
        {
            sources
                .AddTextItem(PageCache.RoleName(assignment.GetRole()), null, null, true, false, false)
                .AddStyledRun(new StyledText(assignment.GetUserName(), "medium", "strikethrough", null));
        }

        // Key lists are passed as current then previous; the removal methods pass an empty list
        // first and a true last flag instead.
        PageCache.WriteItemList(phone, current.GetOptions().Keys, previous.GetOptions().Keys, false, false);
    }

    private void AddKeyFobChanges(
        InvitationContext current,
        InvitationContext previous,
        TextBlock block = null)
    {
        var removedKeys = KeyQueryService.ListSubscriptions(current, previous).ToList();
        if (!removedKeys.Any())
            return;

        // The KeyFobs block is created only once at least one key is found, so no empty block is
        // ever added to Primary.
        var parent = block ?? Primary.AddBlock(SharedStrings.KeyFobs);
        foreach (var key in removedKeys)
        {
            // Keys of kind K5Key get their own label; every other kind shows as a generic key fob.
            var label = key.KeyKind == KeyType.K5Key ? SharedStrings.K5Key : SharedStrings.KeyFob;
            var item = parent.AddItem(label, TaskType.Delete, null, null, true, false, true, false, false);
            var sources = item
                .AddTextItem(SharedStrings.SourcesOnKey, null, null, true, false, false)
                .AddStyledRun(new StyledText(
                    $"{key.LinkedRecords.Count} {GetSourceLabel(key.LinkedRecords.Count)}",
                    "medium",
                    "strikethrough",
                    null));

            foreach (var assignment in key.LinkedRecords)
            {
                sources
                    .AddTextItem(PageCache.RoleName(assignment.GetRole()), null, null, true, false, false)
                    .AddStyledRun(new StyledText(assignment.GetUserName(), "medium", "strikethrough", null));
            }

            PageCache.WriteItemList(item, new List<IIdentifiedItem>(), key.PendingRecords, false, true);
        }
    }

    private void AddPhoneChanges(
        InvitationContext current,
        InvitationContext previous,
        TextBlock block)
    {
        // Only the previous context must be non-null here; the current one may be null, and block
        // is used without a null check.
        var options = previous?.GetOptions();
        if (options == null || !options.Locks.Any())
            return;

        var batchId = options.BatchId;
        if (batchId.Equals(Guid.Empty))
            return;

        var currentOptions = current?.GetOptions();
        // With the same BatchId on both sides, for example X and X, nothing is written; a null
        // current context or a different BatchId leads on to a Delete item.
        if (currentOptions != null && batchId.Equals(currentOptions.BatchId))
            return;

        var removed = KeyQueryService.FindBlocklistItems(current, previous);
        var phone = block.AddItem(SharedStrings.PhoneKey, TaskType.Delete, null, null, true, false, true, false, false);
        var sources = phone
            .AddTextItem(SharedStrings.SourcesOnKey, null, null, true, false, false)
            .AddStyledRun(new StyledText(
                $"{options.Locks.Count} {GetSourceLabel(options.Locks.Count)}",
                "medium",
                "strikethrough",
                null));

        foreach (var assignment in removed)
        {
            // This method labels each line with the plural role name, while the other methods use
            // the singular role name.
            sources
                .AddTextItem(PageCache.RolePluralName(assignment.GetRole()), null, null, true, false, false)
                .AddStyledRun(new StyledText(assignment.GetUserName(), "medium", "strikethrough", null));
        }

        PageCache.WriteItemList(phone, new List<IIdentifiedItem>(), options.Keys, false, true);
    }
}
