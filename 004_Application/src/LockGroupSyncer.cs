/*
 * Builds a text preview of lock group changes and then queues the persistence steps that carry
 * them out. FindMatches writes the created, modified and deleted groups, in that order, under one
 * LockGroups block in Primary and returns its pending blocks. Resolve adds three progress sections
 * to Secondary, one per kind of change, each holding one async step per group, and returns
 * Secondary. Both methods compare an updated group with the entry of the same Id in
 * Original.ExistingLockGroups, or in Incoming.ExistingLockGroups when Original is null, and both
 * match locks by Id. Primary and Secondary are inherited members.
 */
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application;

/// <summary>
/// PersistenceService performs every write queued in Resolve, and ConflictResolver lays out the
/// added and removed locks of edited groups in the preview.
/// </summary>
public sealed class LockGroupSyncer(IPersistenceService PersistenceService, IConflictResolver ConflictResolver)
    : ScheduleMatcher<ManageLockGroupsRouteParameters>
{
    /// <summary>
    /// The one section is passed by ref to each helper, so all three append their items under the
    /// same LockGroups block before TakePendingBlocks hands them back.
    /// </summary>
    public override List<TextBlock> FindMatches(ManageLockGroupsRouteParameters Incoming, ManageLockGroupsRouteParameters Original)
    {
        TextBlock section = Primary.AddBlock(SharedStrings.LockGroups);
        DescribeCreatedGroups(Incoming, ref section);
        DescribeModifiedGroups(Incoming, Original, ref section);
        DescribeDeletedGroups(Incoming, ref section);
        return Primary.TakePendingBlocks();
    }

    public override IItemProvider Resolve(ManageLockGroupsRouteParameters Incoming, ManageLockGroupsRouteParameters Original)
    {
        // The singular heading is used only for a count of exactly 1, so an empty list gets the
        // plural heading, and the section is added even when it has no steps.
        var addProgress = Secondary.AddSection(Incoming.AddedLockGroups.Count == 1 ? SharedStrings.AddingLockGroup : SharedStrings.AddingLockGroups, false, false);
        Incoming.AddedLockGroups.ForEach(group => addProgress.Add(async () =>
        {
            // The Id of the returned entity is written into the group before any link is made,
            // because the links below use group.Id.
            var entity = await PersistenceService.FindEntity(group.Name, group.GetDescription());
            group.SetId(entity.Id);
            foreach (var placement in group.GetItems())
            {
                // Locks are linked one at a time, each call awaited before the next.
                await PersistenceService.LinkEntities(placement.Id, group.Id);
            }
        }, 0));

        var updateProgress = Secondary.AddSection(Incoming.UpdatedLockGroups.Count == 1 ? SharedStrings.UpdatingLockGroup : SharedStrings.UpdatingLockGroups, false, false);
        Incoming.UpdatedLockGroups.ForEach(group =>
        {
            // The lock diff is worked out now, when the step is queued, not when it runs. With no
            // Original, the group is matched against its own entry in Incoming.ExistingLockGroups, so both
            // lists come out empty and only the name and description are written.
            var (locksToAdd, locksToRemove) = GetLocksFollowingChanges(group, Original != null ? Original.ExistingLockGroups : Incoming.ExistingLockGroups);
            // The step captures the two lists computed above rather than recomputing them when it
            // runs.
            updateProgress.Add(async () =>
            {
                // Name and description are written first, then new locks are linked, then dropped
                // locks are unlinked.
                await PersistenceService.UpdateEntity(group.Id, group.Name, group.GetDescription());
                foreach (var placement in locksToAdd)
                {
                    await PersistenceService.LinkEntities(placement.Id, group.Id);
                }
                foreach (var placement in locksToRemove)
                {
                    await PersistenceService.UnlinkEntities(placement.Id, group.Id);
                }
            }, 0);
        });

        var deleteProgress = Secondary.AddSection(Incoming.DeletedLockGroups.Count == 1 ? SharedStrings.DeletingLockGroup : SharedStrings.DeletingLockGroups, false, false);
        // Every lock placement of the group is unlinked before the group entity itself is deleted.
        Incoming.DeletedLockGroups.ForEach(group => deleteProgress.Add(async () =>
        {
            foreach (var placement in group.GetItems())
            {
                await PersistenceService.UnlinkEntities(placement.Id, group.Id);
            }
            await PersistenceService.DeleteEntity(group.Id);
        }, 0));

        return Secondary;
    }

    /// <summary>
    /// Single throws when the source Id is missing from PersistedGroups or occurs there more than
    /// once, whereas DescribeModifiedGroups skips a missing match. Example: source locks with Ids
    /// {A, B} against persisted {B, C} give locksToAdd [A] and locksToRemove [C].
    /// </summary>
    private static (List<LockPlacement>, List<LockPlacement>) GetLocksFollowingChanges(Document SourceGroup, List<Document> PersistedGroups)
    {
        var targetGroup = PersistedGroups.Single(group => group.Id == SourceGroup.Id);
        var locksToAdd = SourceGroup.GetItems()
            .Where(placement => targetGroup.GetItems().All(other => other.Id != placement.Id))
            .ToList();
        var locksToRemove = targetGroup.GetItems()
            .Where(placement => SourceGroup.GetItems().All(other => other.Id != placement.Id))
            .ToList();
        return (locksToAdd, locksToRemove);
    }

    private static void DescribeCreatedGroups(ManageLockGroupsRouteParameters Incoming, ref TextBlock Container)
    {
        foreach (var group in Incoming.AddedLockGroups)
        {
            // The group's name is the item title even when empty, while the Name and Description
            // sub-items appear only for non-empty values.
            var groupItem = Container.AddItem(group.Name, TaskType.Add, null, null, true, false, true, false, false);
            if (!string.IsNullOrEmpty(group.Name))
            {
                groupItem.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddStyledRun(StyledTextFactory.CreateMedium(group.Name));
            }
            if (!string.IsNullOrEmpty(group.GetDescription()))
            {
                groupItem.AddTextItem(SharedStrings.Description, null, null, true, false, false).AddStyledRun(StyledTextFactory.CreateMedium(group.GetDescription()));
            }

            var locks = group.GetItems();
            // A created group with no locks gets no Locks sub-item at all.
            if (locks.Count == 0)
            {
                continue;
            }

            var locksItem = groupItem.AddTextItem(SharedStrings.Locks, null, null, true, false, false);
            // The count text picks the singular label only for one lock, so 1 gives "1 " plus Lock
            // and 3 gives "3 " plus Locks.
            locksItem.AddStyledRun(StyledTextFactory.CreateMedium($"{locks.Count} {(locks.Count == 1 ? SharedStrings.Lock : SharedStrings.Locks)}"));
            foreach (var placement in locks)
            {
                locksItem.AddItem(placement.GetDisplayString(), TaskType.Add, null, null, true, false, false, false, false);
            }
        }
    }

    private static void DescribeDeletedGroups(ManageLockGroupsRouteParameters Incoming, ref TextBlock Container)
    {
        foreach (var group in Incoming.DeletedLockGroups)
        {
            var groupItem = Container.AddItem(group.Name, TaskType.Delete, null, null, true, false, true, false, false);
            if (!string.IsNullOrEmpty(group.Name))
            {
                groupItem.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddStyledRun(StyledTextFactory.CreateStrikethrough(group.Name));
            }
            if (!string.IsNullOrEmpty(group.GetDescription()))
            {
                groupItem.AddTextItem(SharedStrings.Description, null, null, true, false, false).AddStyledRun(StyledTextFactory.CreateStrikethrough(group.GetDescription()));
            }

            // Unlike created groups, a deleted group always gets a Locks line, so zero locks shows
            // a struck-through "0 " followed by the plural label.
            var locksItem = groupItem.AddTextItem(string.Empty, null, null, true, false, false);
            // The label run is plain text, the Locks string followed by ": ", so only the count
            // after it is struck through.
            locksItem.AddStyledRun(new StyledText(string.Concat(SharedStrings.Locks, ": "), null, null, null));
            locksItem.AddStyledRun(StyledTextFactory.CreateStrikethrough($"{group.GetItems().Count} {(group.GetItems().Count == 1 ? SharedStrings.Lock : SharedStrings.Locks)}"));
            foreach (var placement in group.GetItems())
            {
                // Locks of a deleted group are listed by Name, whereas created groups use
                // GetDisplayString.
                locksItem.AddTextItem(string.Empty, null, null, true, false, false).AddStyledRun(StyledTextFactory.CreateStrikethrough(placement.Name));
            }
        }
    }

    /// <summary>
    /// As in Resolve, with no Original the updated groups are matched against Incoming.ExistingLockGroups.
    /// </summary>
    private void DescribeModifiedGroups(ManageLockGroupsRouteParameters Incoming, ManageLockGroupsRouteParameters Original, ref TextBlock Container)
    {
        foreach (var group in Incoming.UpdatedLockGroups)
        {
            // Updated groups with no match by Id in the compared list are left out of the preview.
            var match = (Original != null ? Original.ExistingLockGroups : Incoming.ExistingLockGroups).FirstOrDefault(other => other.Id == group.Id);
            if (match == null)
            {
                continue;
            }

            TextBlock groupItem;
            // The name is compared with Equals on the edited value, so it must be non-null.
            if (group.Name.Equals(match.Name))
            {
                // An unchanged name becomes the item title; a changed name is shown under a Name
                // title with the new value first and the old value second.
                groupItem = Container.AddItem(group.Name, TaskType.Edit, null, null, true, false, true, false, false);
            }
            else
            {
                groupItem = Container.AddItem(SharedStrings.Name, TaskType.Edit, null, null, true, false, true, false, false);
                groupItem.AddLabeledText(group.Name, match.Name, null);
            }

            // The static string.Equals also compares null descriptions without throwing, and the
            // Description line is added only when the two differ.
            if (!string.Equals(group.GetDescription(), match.GetDescription()))
            {
                groupItem.AddTextItem(SharedStrings.Description, null, null, true, false, false).AddLabeledText(group.GetDescription(), match.GetDescription(), null);
            }

            FormatLockList(group, match, ref groupItem);
        }
    }

    private void FormatLockList(Document ModifiedGroup, Document OriginalGroup, ref TextBlock Container)
    {
        var originalLocks = OriginalGroup.GetItems();
        var modifiedLocks = ModifiedGroup.GetItems();
        // Added locks are those in the edited group whose Id is absent from the original;
        // removedLocks below is the reverse check. Both lists, a list copy of all original locks,
        // the singular and plural labels and a Name selector are passed to ConflictResolver, which
        // writes them under the group item.
        var addedLocks = modifiedLocks.Where(placement => originalLocks.All(other => other.Id != placement.Id)).ToList();
        var removedLocks = originalLocks.Where(placement => modifiedLocks.All(other => other.Id != placement.Id)).ToList();
        var allOriginalLocks = originalLocks.ToList();
        ConflictResolver.ResolveConflicts(Container, addedLocks, removedLocks, allOriginalLocks, SharedStrings.Lock, SharedStrings.Locks, placement => placement.Name);
    }
}
