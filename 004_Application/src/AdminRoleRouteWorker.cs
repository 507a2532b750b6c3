/*
 * Compares two sets of administrator access profiles, the new set and the original set, and turns
 * the difference into a readable change summary and a queue of resource-store operations.
 * FindMatches and Resolve split the profiles the same way through the three Get*Parameters
 * helpers. A profile only in the new set is added, one only in the original set is removed, and
 * one in both sets whose content differs is edited. FindMatches renders each group into a block
 * from Primary, with nested items for description, premises and rights, while Resolve adds one
 * section per group to Secondary whose tasks call the resource store. Child rights never appear on
 * their own in the summary; they are nested under the parent right that maps to them in
 * AdminRoleChildRoles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Application.WizardRouteWorkers.Common;
using JaldaTra.Domain.Common;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Roles;
using JaldaTra.Shared.Users;
using JaldaTra.Application;

/// <summary>
/// Profiles are matched across the two sets by AccessProfile equality and hash code, which Except
/// and Intersect rely on. So a profile counts as the same role in both sets only when those agree,
/// while content differences are judged separately by AccessProfileComparison.
/// </summary>
public class AdminRoleRouteWorker : ScheduleMatcher<RouteParameters<AccessProfile>>
{
    /// <summary>
    /// Target of the create, update and delete calls that Resolve queues; the calls only happen
    /// when the queued lambdas are run.
    /// </summary>
    private readonly IResourceStore resourceStore_;
    /// <summary>
    /// Turns a right name into the display text used in every rights list of the summary.
    /// </summary>
    private readonly IUserRightCatalog userRightCatalog_;

    public AdminRoleRouteWorker(IResourceStore resourceStore, IUserRightCatalog userRightCatalog)
    {
        resourceStore_ = resourceStore;
        userRightCatalog_ = userRightCatalog;
    }

    /// <summary>
    /// A right is a child when it appears as a value in AdminRoleChildRoles, whose keys are the
    /// parent rights; e.g. if P maps to C, IsChildRight(C) is true and IsChildRight(P) is false
    /// unless P is also some other right's child.
    /// </summary>
    private static bool IsChildRight(string rightName)
    {
        return UserRightsWithChildRights.AdminRoleChildRoles.ContainsValue(rightName);
    }

    /// <summary>
    /// Set difference by AccessProfile equality, so duplicates collapse; the result is not
    /// materialized and is evaluated each time it is enumerated.
    /// </summary>
    private static IEnumerable<AccessProfile> GetRemovedParameters(RouteParameters<AccessProfile> newParameters, RouteParameters<AccessProfile> originalParameters)
    {
        return originalParameters.Parameters.Except(newParameters.Parameters);
    }

    private static IEnumerable<AccessProfile> GetAddedParameters(RouteParameters<AccessProfile> newParameters, RouteParameters<AccessProfile> originalParameters)
    {
        return newParameters.Parameters.Except(originalParameters.Parameters).ToList();
    }

    /// <summary>
    /// Intersect yields the new-side instances, and First then finds the equal original, which
    /// always exists because Intersect kept only profiles equal to some original. Pairs judged
    /// equivalent are dropped, so an unchanged role produces no edit entry. Pair.First is the new
    /// profile, Second the original.
    /// </summary>
    private IEnumerable<Pair<AccessProfile>> GetEditedParameters(RouteParameters<AccessProfile> newParameters, RouteParameters<AccessProfile> originalParameters)
    {
        return newParameters.Parameters.Intersect(originalParameters.Parameters)
            .Select(newParameter => new Pair<AccessProfile>(newParameter, originalParameters.Parameters.First(originalParameter => originalParameter.Equals(newParameter))))
            .Where(pair => !AccessProfileComparison.AreEquivalent(pair.First, pair.Second))
            .ToList();
    }

    /// <summary>
    /// Builds the change summary under one AdministratorRoles heading, appending added roles first,
    /// then removed, then edited, all to the same block; the result is whatever Primary has pending
    /// once the loops end.
    /// </summary>
    public override List<TextBlock> FindMatches(RouteParameters<AccessProfile> newParameters, RouteParameters<AccessProfile> originalParameters)
    {
        var block = Primary.AddBlock(SharedStrings.AdministratorRoles);

        foreach (var addedParameter in GetAddedParameters(newParameters, originalParameters))
        {
            AddChildAddDetails(addedParameter, ref block);
        }

        foreach (var removedParameter in GetRemovedParameters(newParameters, originalParameters))
        {
            AddChildDeleteDetails(removedParameter, ref block);
        }

        foreach (var editedPair in GetEditedParameters(newParameters, originalParameters))
        {
            AddChildEditDetails(editedPair, ref block);
        }

        return Primary.TakePendingBlocks();
    }

    public override IItemProvider Resolve(RouteParameters<AccessProfile> newParameters, RouteParameters<AccessProfile> originalParameters)
    {
        // With no original set there is nothing to diff, so Secondary is returned without any new
        // sections.
        if (originalParameters == null)
        {
            return Secondary;
        }

        var addedParameters = GetAddedParameters(newParameters, originalParameters).ToList();
        // Each section is added even when its list is empty. The title is plural only for more
        // than one entry, so 0 or 1 roles get the singular text and 2 get the plural.
        var addWorkflow = Secondary.AddSection(addedParameters.Count > 1 ? SharedStrings.AddingAdministratorRoles : SharedStrings.AddingAdministratorRole, false, false);
        foreach (var addedParameter in addedParameters)
        {
            // The foreach variable is fresh per iteration in C#, so each lambda captures its own
            // profile; the store call runs only when the section invokes the lambda.
            addWorkflow.Add(() => CreateRoleAsync(addedParameter), 0);
        }

        var editedPairs = GetEditedParameters(newParameters, originalParameters).ToList();
        var editWorkflow = Secondary.AddSection(editedPairs.Count > 1 ? SharedStrings.EditingAdministratorRoles : SharedStrings.EditingAdministratorRole, false, false);
        foreach (var editedPair in editedPairs)
        {
            // An update sends only the new-side profile; the original side is used only for the
            // summary.
            editWorkflow.Add(() => UpdateRoleAsync(editedPair.First), 0);
        }

        var removedParameters = GetRemovedParameters(newParameters, originalParameters).ToList();
        var removeWorkflow = Secondary.AddSection(removedParameters.Count > 1 ? SharedStrings.RemoveAdministratorRoles : SharedStrings.RemoveAdministratorRole, false, false);
        foreach (var removedParameter in removedParameters)
        {
            // Deletion needs only the original profile, from which DeleteRoleAsync takes the id.
            removeWorkflow.Add(() => DeleteRoleAsync(removedParameter), 0);
        }

        return Secondary;
    }

    /// <summary>
    /// Shows the premise changes of an edited role as one Premises item: a count, then added
    /// premises underlined, kept ones plain and removed ones struck through.
    /// </summary>
    private static void AddPremisePortalsDetails(AccessProfile newParameter, AccessProfile originalParameter, ref TextBlock step)
    {
        var removedPremiseIds = originalParameter.GetGroupIds().Except(newParameter.GetGroupIds()).ToList();
        var keptPremiseIds = originalParameter.GetGroupIds().Intersect(newParameter.GetGroupIds()).ToList();
        var addedPremiseIds = newParameter.GetGroupIds()?.Except(originalParameter.GetGroupIds()).ToList();

        // Returns early when no premise was added or removed, so an edit that only changes name or
        // rights adds no Premises item.
        if (addedPremiseIds != null && addedPremiseIds.Count == 0 && removedPremiseIds.Count == 0)
        {
            return;
        }

        var premisesItem = step.AddTextItem(SharedStrings.Premises ?? "", null, null, true, false, false);

        var newCount = newParameter.GetGroupIds()?.Count();
        var originalCount = originalParameter.GetGroupIds()?.Count();

        // Equal counts with different members, such as one premise swapped for another, show a
        // single count. Otherwise the new and original counts are shown as a labeled pair, e.g. 4
        // against 3.
        if (originalCount == newCount)
        {
            premisesItem.AddStyledRun(StyledTextFactory.CreateMedium(string.Format(SharedStrings.PremisesWithCount, newCount)));
        }
        else
        {
            premisesItem.AddLabeledText(string.Format(SharedStrings.PremisesWithCount, newCount), string.Format(SharedStrings.PremisesWithCount, originalCount), null);
        }

        if (addedPremiseIds != null)
        {
            foreach (var premiseId in addedPremiseIds)
            {
                // Added and kept premises are resolved against the new profile's devices, removed
                // ones against the original's. Each id must have a device with that Id in the
                // list, since First throws when none matches.
                var premise = newParameter.GetDevices().First(device => device.Id == premiseId);
                premisesItem.AddItem(string.Empty, TaskType.Edit, premise.Type.Icon, null, true, false, false, true, false)
                    .AddStyledRun(StyledTextFactory.CreateUnderlined(premise.Name));
            }
        }

        // With no original group ids, nothing is listed after the added premises.
        if (originalParameter.GetGroupIds() == null)
        {
            return;
        }

        foreach (var premiseId in keptPremiseIds)
        {
            var premise = newParameter.GetDevices().First(device => device.Id == premiseId);
            premisesItem.AddItem(premise.Name, TaskType.Default, premise.Type.Icon, null, true, false, false, true, false);
        }

        foreach (var premiseId in removedPremiseIds)
        {
            var premise = originalParameter.GetDevices().First(device => device.Id == premiseId);
            premisesItem.AddItem(string.Empty, TaskType.Delete, premise.Type.Icon, null, true, false, false, true, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(premise.Name));
        }
    }

    /// <summary>
    /// Nests the child of a parent right, if AdminRoleChildRoles maps one, under the parent's item,
    /// styled by the child's own state: underlined if added, struck through if removed, plain if
    /// kept. The child's state is independent of the parent's; e.g. a kept parent whose child was
    /// newly granted shows a plain parent over an underlined child.
    /// </summary>
    private void AddChildRightDetails(string rightName, List<string> addedRights, List<string> removedRights, List<string> keptRights, ref TextBlock step)
    {
        UserRightsWithChildRights.AdminRoleChildRoles.TryGetValue(rightName, out string childRightName);

        // TryGetValue leaves null for a parent with no mapped child, so such rights get nothing
        // nested.
        if (childRightName == null)
        {
            return;
        }

        if (addedRights.Where(IsChildRight).Contains(childRightName))
        {
            step.AddTextItem(string.Empty, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateUnderlined(userRightCatalog_.GetUserRightString(childRightName)));
        }

        if (removedRights.Where(IsChildRight).Contains(childRightName))
        {
            step.AddTextItem(string.Empty, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(userRightCatalog_.GetUserRightString(childRightName)));
        }

        if (keptRights.Where(IsChildRight).Contains(childRightName))
        {
            step.AddTextItem(userRightCatalog_.GetUserRightString(childRightName), null, null, true, false, false);
        }
    }

    /// <summary>
    /// Renders a role being created: a heading with its name, its description when set, its
    /// premises with a count and one item per premise, then its rights.
    /// </summary>
    private void AddChildAddDetails(AccessProfile newParameter, ref TextBlock step)
    {
        var roleItem = step.AddItem(newParameter.GetName(), TaskType.Add, null, null, true, false, true, false, false);

        if (!string.IsNullOrEmpty(newParameter.GetCode()))
        {
            roleItem.AddTextItem(SharedStrings.Description, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateMedium(newParameter.GetCode()));
        }

        // Null group ids are treated as none, so no Premises item is added.
        var premiseIds = newParameter.GetGroupIds()?.ToList() ?? new List<Guid>();
        if (premiseIds.Count != 0)
        {
            var premisesItem = roleItem.AddTextItem(SharedStrings.Premises ?? "", null, null, true, false, false);
            premisesItem.AddStyledRun(StyledTextFactory.CreateMedium(string.Format(SharedStrings.PremisesWithCount, premiseIds.Count)));

            foreach (var premiseId in premiseIds)
            {
                var premise = newParameter.GetDevices().First(device => device.Id == premiseId);
                premisesItem.AddItem(premise.Name, TaskType.Add, premise.Type.Icon, null, true, false, false, true, false);
            }
        }

        var rights = newParameter.GetRights()?.ToList() ?? new List<AdminRight>();
        if (rights.Count == 0)
        {
            return;
        }

        var rightsItem = roleItem.AddTextItem(SharedStrings.UserRights, null, null, true, false, false);
        // The count covers every right, child rights included, while only parent rights are listed
        // at top level. E.g. rights P and C, where P maps to C, give a count of 2 but one
        // top-level item P with C nested beneath it.
        rightsItem.AddStyledRun(StyledTextFactory.CreateMedium(string.Format(SharedStrings.UserRightsWithCount, rights.Count)));

        foreach (var rightName in rights.Select(right => right.Name).Where(name => !IsChildRight(name)))
        {
            var rightItem = rightsItem.AddItem(userRightCatalog_.GetUserRightString(rightName), TaskType.Add, null, null, false, false, false, false, false);
            UserRightsWithChildRights.AdminRoleChildRoles.TryGetValue(rightName, out string childRightName);

            // A child is nested only when this role actually holds it; a mapped child the role
            // lacks is not shown.
            if (childRightName != null && rights.Where(right => IsChildRight(right.Name)).Select(right => right.Name).Contains(childRightName))
            {
                rightItem.AddItem(userRightCatalog_.GetUserRightString(childRightName), TaskType.Add, null, null, true, false, false, false, false);
            }
        }
    }

    /// <summary>
    /// Mirrors AddChildAddDetails for a role being removed: every value is struck through, and
    /// premises are resolved from the original profile's devices.
    /// </summary>
    private void AddChildDeleteDetails(AccessProfile originalParameter, ref TextBlock step)
    {
        var roleItem = step.AddItem(originalParameter.GetName(), TaskType.Delete, null, null, true, false, true, false, false);

        if (!string.IsNullOrEmpty(originalParameter.GetCode()))
        {
            roleItem.AddTextItem(SharedStrings.Description, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(originalParameter.GetCode()));
        }

        var premiseIds = originalParameter.GetGroupIds()?.ToList() ?? new List<Guid>();
        if (premiseIds.Count != 0)
        {
            var premisesItem = roleItem.AddTextItem(SharedStrings.Premises ?? "", null, null, true, false, false);
            premisesItem.AddStyledRun(StyledTextFactory.CreateStrikethrough(string.Format(SharedStrings.PremisesWithCount, premiseIds.Count)));

            foreach (var premise in premiseIds.Select(premiseId => originalParameter.GetDevices().First(device => device.Id == premiseId)))
            {
                premisesItem.AddItem(string.Empty, TaskType.Delete, premise.Type.Icon, null, true, false, false, true, false)
                    .AddStyledRun(StyledTextFactory.CreateStrikethrough(premise.Name));
            }
        }

        var rights = originalParameter.GetRights()?.ToList() ?? new List<AdminRight>();
        if (rights.Count == 0)
        {
            return;
        }

        var rightsItem = roleItem.AddTextItem(SharedStrings.UserRights, null, null, true, false, false);
        rightsItem.AddStyledRun(StyledTextFactory.CreateStrikethrough(string.Format(SharedStrings.UserRightsWithCount, rights.Count)));

        foreach (var rightName in rights.Select(right => right.Name).Where(name => !IsChildRight(name)))
        {
            var rightItem = rightsItem.AddTextItem(string.Empty, null, null, false, false, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(userRightCatalog_.GetUserRightString(rightName)));
            UserRightsWithChildRights.AdminRoleChildRoles.TryGetValue(rightName, out string childRightName);

            if (childRightName != null && rights.Where(right => IsChildRight(right.Name)).Select(right => right.Name).Contains(childRightName))
            {
                rightItem.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateStrikethrough(userRightCatalog_.GetUserRightString(childRightName)));
            }
        }
    }

    /// <summary>
    /// Compares the right names of an edited role as sets, with a null name counted as an empty
    /// string.
    /// </summary>
    private void AddUserRightsDetails(AccessProfile newParameter, AccessProfile originalParameter, ref TextBlock step)
    {
        // Returns when neither side has a rights list.
        if (newParameter.GetRights() == null && originalParameter.GetRights() == null)
        {
            return;
        }

        var originalRights = originalParameter.GetRights().Select(right => right.Name ?? "").ToList();
        var newRights = newParameter.GetRights().Select(right => right.Name ?? "").ToList();

        var addedRights = newRights.Except(originalRights).ToList();
        var removedRights = originalRights.Except(newRights).ToList();
        var keptRights = originalRights.Intersect(newRights).ToList();

        // No item is added when both sides hold the same set of names, even if order or duplicates
        // differ, because Except ignores both.
        if (addedRights.Count == 0 && removedRights.Count == 0)
        {
            return;
        }

        var rightsItem = step.AddTextItem(SharedStrings.UserRights, null, null, true, false, false);
        // Both counts are of the full name lists, child rights and any duplicates included, so
        // they can differ from the number of items listed below.
        rightsItem.AddLabeledText(string.Format(SharedStrings.UserRightsWithCount, newRights.Count), string.Format(SharedStrings.UserRightsWithCount, originalRights.Count), null);

        // Parent rights are listed in three passes, added, then kept, then removed. Each parent
        // gets its child nested by AddChildRightDetails, which checks all three lists for that
        // child.
        foreach (var rightName in addedRights.Where(name => !IsChildRight(name)))
        {
            var rightItem = rightsItem.AddTextItem(string.Empty, null, null, false, false, false)
                .AddStyledRun(StyledTextFactory.CreateUnderlined(userRightCatalog_.GetUserRightString(rightName)));
            AddChildRightDetails(rightName, addedRights, removedRights, keptRights, ref rightItem);
        }

        foreach (var rightName in keptRights.Where(name => !IsChildRight(name)))
        {
            var rightItem = rightsItem.AddTextItem(string.Empty, null, null, false, false, false)
                .AddStyledRun(StyledTextFactory.CreateMedium(userRightCatalog_.GetUserRightString(rightName)));
            AddChildRightDetails(rightName, addedRights, removedRights, keptRights, ref rightItem);
        }

        foreach (var rightName in removedRights.Where(name => !IsChildRight(name)))
        {
            var rightItem = rightsItem.AddTextItem(string.Empty, null, null, false, false, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(userRightCatalog_.GetUserRightString(rightName)));
            AddChildRightDetails(rightName, addedRights, removedRights, keptRights, ref rightItem);
        }
    }

    /// <summary>
    /// Renders an edited role under its new name. A name line and a description line appear only
    /// when that value changed, each showing new against original, followed by the premise and
    /// rights diffs.
    /// </summary>
    private void AddChildEditDetails(Pair<AccessProfile> editedPair, ref TextBlock step)
    {
        var newParameter = editedPair.First;
        var originalParameter = editedPair.Second;

        var roleItem = step.AddItem(newParameter.GetName(), TaskType.Edit, null, null, true, false, true, false, false);

        if ((!string.IsNullOrEmpty(newParameter.GetName()) || !string.IsNullOrEmpty(originalParameter.GetName())) && !newParameter.GetName().Equals(originalParameter.GetName()))
        {
            roleItem.AddTextItem(SharedStrings.Name, null, null, true, false, false)
                .AddLabeledText(newParameter.GetName(), originalParameter.GetName(), null);
        }

        // string.Equals treats two nulls as equal, and the leading check skips the line when both
        // descriptions are null or empty; e.g. null against an empty string adds nothing.
        if ((!string.IsNullOrEmpty(newParameter.GetCode()) || !string.IsNullOrEmpty(originalParameter.GetCode())) && !string.Equals(newParameter.GetCode(), originalParameter.GetCode()))
        {
            roleItem.AddTextItem(SharedStrings.Description, null, null, true, false, false)
                .AddLabeledText(newParameter.GetCode(), originalParameter.GetCode(), null);
        }

        AddPremisePortalsDetails(newParameter, originalParameter, ref roleItem);
        AddUserRightsDetails(newParameter, originalParameter, ref roleItem);
    }

    /// <summary>
    /// A new role always gets AccessTimeType.Common and RoleType.Admin. A null code is
    /// sent as an empty string, and the remaining permission, lock-group, access-time and id
    /// collections are sent empty.
    /// </summary>
    private async Task CreateRoleAsync(AccessProfile newParameter)
    {
        // GetGroupIds and GetRights are enumerated directly here, so both must be non-null for a
        // new role; rights are sent by name only.
        await resourceStore_.CreateResource(
            newParameter.GetName(),
            newParameter.GetCode() ?? string.Empty,
            AccessTimeType.Common,
            RoleType.Admin,
            newParameter.GetGroupIds().ToList(),
            newParameter.GetRights().Select(right => right.Name).ToList(),
            new List<RolePermission>(),
            new List<LockGroupWithAccessTimes>(),
            new List<(Guid, List<AccessType>)>(),
            new List<AccessTime>(),
            new List<Guid>(),
            null,
            null);
    }

    private async Task DeleteRoleAsync(AccessProfile originalParameter)
    {
        // Only the id is used; the rest of the original profile is ignored.
        await resourceStore_.DeleteResource(originalParameter.GetId());
    }

    private async Task UpdateRoleAsync(AccessProfile newParameter)
    {
        // Unlike CreateRoleAsync, a null code is passed through unchanged here, and the fourth
        // argument is always null. Group ids and right names are enumerated, so both must be
        // non-null.
        await resourceStore_.UpdateResourceDetails(
            newParameter.GetId(),
            newParameter.GetName(),
            newParameter.GetCode(),
            null,
            newParameter.GetGroupIds().ToList(),
            newParameter.GetRights().Select(right => right.Name).ToList());
    }
}
