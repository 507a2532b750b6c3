/*
 * Turns the user-edit view models into role data for saving: a RecordBuckets of role entries with
 * their validity periods, and a list of RoleDefinition for the selected private premises. The
 * public GetRolesInformation chooses a path by which view models are present and throws when
 * neither is. The private builders produce one GroupKey per role and validity period.
 * RemoveOverlappingRoles lets ids that occur once pass through and hands repeated ids to
 * RangeMerger. Both public methods also gather locks from the selected key roles.
 */
using dalbeNia.wpf.IxneZo.Users.Private;
using JaldaTra.Application.Roles;
using JaldaTra.Shared.Roles;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Users.Helpers;

internal static class UserRouteRoleHelper
{
    /// <summary>
    /// At least one of userRoles and privatePremiseViewModel must be non-null. When both are
    /// present, the userRoles path is taken.
    /// </summary>
    public static RecordBuckets GetRolesInformation(EditUserKeysViewModel userKeys, EditUserRolesViewModel? userRoles, EditUserPrivatePremisesViewModel? privatePremiseViewModel)
    {
        RecordBuckets rolesInformation;

        if (userRoles != null)
        {
            rolesInformation = GetRolesInformation(userRoles);
            // GetPrivateRoles returns an empty list for a null premises model, so nothing is
            // appended in that case.
            rolesInformation.GetBackups().AddRange(GetPrivateRoles(privatePremiseViewModel));
        }
        else if (privatePremiseViewModel != null)
        {
            rolesInformation = new RecordBuckets();
            rolesInformation.GetBackups().AddRange(GetPrivateRoles(privatePremiseViewModel));
            // Linked roles reach the user roles only on this path. When role editing is present, only
            // the private roles themselves are added.
            rolesInformation.GetBackups().AddRange(RemoveOverlappingRoles(privatePremiseViewModel.PrivatePremises.Where(x => x.IsSelected).SelectMany(GetLinkedRoles).ToList()));
        }
        else
        {
            // Reached only when both userRoles and privatePremiseViewModel are null.
            throw new InvalidOperationException("Not supported scenario");
        }

        // Locks of every selected key role are collected, and DistinctBy keeps the first lock per
        // Id. For example, two roles that both hold lock 7 yield one entry for lock 7.
        rolesInformation.SetArchived(userKeys.AllSelectedRoles
            .SelectMany(x => x.AllLocks)
            .DistinctBy(x => x.Id)
            .ToList());

        return rolesInformation;
    }

    public static List<RoleDefinition> GetPrivatePremisesList(EditUserPrivatePremisesViewModel privatePremisesViewModel, EditUserKeysViewModel editUserKeys)
    {
        // Only selected premises are mapped. Each period is converted to UTC with its own
        // SelectedTimeZoneId, while the definition carries the premise's SelectedTimeZone.
        return privatePremisesViewModel.PrivatePremises.Where(x => x.IsSelected)
            .Select(x => new RoleDefinition(
                x.PrivateRole.Id,
                x.Name,
                x.ValidityPeriods.Select(validityPeriod => new ValidityPeriod(
                    validityPeriod.Id,
                    global::TimeZoneHelper.ConvertToUtc(validityPeriod.ConstructValidFromDateTime(), validityPeriod.SelectedTimeZoneId),
                    global::TimeZoneHelper.ConvertToUtc(validityPeriod.ConstructValidToDateTime(), validityPeriod.SelectedTimeZoneId),
                    x.SelectedTimeZone
                )),
                GetRelatedLocks(x, editUserKeys.AllSelectedRoles),
                GetLinkedRoles(x)
            ))
            .ToList();
    }

    /// <summary>
    /// Builds the backups, entries and pending buckets from the selected user, administrator and
    /// shared roles, then adds the combined shares. A null argument yields empty buckets.
    /// </summary>
    private static RecordBuckets GetRolesInformation(EditUserRolesViewModel userRoles)
    {
        var returnList = new RecordBuckets();

        if (userRoles != null)
        {
            // Each selected user role gives one key per non-ended period. For example, a role with
            // three periods, one of them ended, gives two keys. Because of the filter, the IsEnded
            // value passed is always false.
            returnList.GetBackups().AddRange(
                userRoles.UserRoles.Where(x => x.IsSelected).SelectMany(userRoleControlViewModel =>
                    userRoleControlViewModel.GetValidityPeriods().Where(p => !p.IsEnded),
                    (userRoleControlViewModel, validityPeriod) => new GroupKey(
                        userRoleControlViewModel.Id,
                        validityPeriod.Id,
                        userRoleControlViewModel.Name,
                        validityPeriod.ConstructValidFromDateTime(),
                        validityPeriod.ConstructValidToDateTime(),
                        validityPeriod.IsEnded,
                        userRoleControlViewModel.IsSelected,
                        RoleType.Basic,
                        userRoleControlViewModel.SelectedTimeZone,
                        validityPeriod.IsNew))
            );

            // Administrator roles go into the entries, yet they are tagged RoleType.Basic like
            // ordinary user roles.
            returnList.GetEntries().AddRange(
                userRoles.AdministratorRoles.Where(x => x.IsSelected)
                    .SelectMany(userRoleControlViewModel =>
                            userRoleControlViewModel.GetValidityPeriods()
                                .Where(p => !p.IsEnded),
                        (userRoleControlViewModel, validityPeriod) => new GroupKey(
                            userRoleControlViewModel.Id,
                            validityPeriod.Id,
                            userRoleControlViewModel.Name,
                            validityPeriod.ConstructValidFromDateTime(),
                            validityPeriod.ConstructValidToDateTime(),
                            validityPeriod.IsEnded,
                            userRoleControlViewModel.IsSelected,
                            RoleType.Basic,
                            userRoleControlViewModel.SelectedTimeZone,
                            validityPeriod.IsNew))
            );

            // Shared roles follow the same per-period expansion but are tagged
            // RoleType.SharedAccess and go to the pending bucket.
            returnList.GetPending().AddRange(
                userRoles.SharedRoles.Where(x => x.IsSelected)
                    .SelectMany(userRoleControlViewModel => userRoleControlViewModel
                            .GetValidityPeriods().Where(p => !p.IsEnded),
                            (userRoleControlViewModel, validityPeriod) => new GroupKey(
                                userRoleControlViewModel.Id,
                                validityPeriod.Id,
                                userRoleControlViewModel.Name,
                                validityPeriod.ConstructValidFromDateTime(),
                                validityPeriod.ConstructValidToDateTime(),
                                validityPeriod.IsEnded,
                                userRoleControlViewModel.IsSelected,
                                RoleType.SharedAccess,
                                userRoleControlViewModel.SelectedTimeZone,
                                validityPeriod.IsNew)
                    )
            );

            // CombinedShares are added as they are, with no IsSelected or period filter.
            returnList.GetCompleted().AddRange(userRoles.CombinedShares);
        }

        return returnList;
    }

    /// <summary>
    /// Produces RoleType.Private keys for the selected premises. The key's id is the premise's
    /// PrivateRole.Id, and periods that have ended are dropped.
    /// </summary>
    private static List<GroupKey> GetPrivateRoles(EditUserPrivatePremisesViewModel? privatePremiseViewModel)
    {
        if (privatePremiseViewModel == null)
        {
            return new List<GroupKey>();
        }

        return privatePremiseViewModel.PrivatePremises.Where(x => x.IsSelected).SelectMany(privatePremise => privatePremise.ValidityPeriods.Where(x => !x.IsEnded), (privatePremise, validityPeriod) => new GroupKey(
            privatePremise.PrivateRole.Id,
            validityPeriod.Id,
            privatePremise.Name,
            validityPeriod.ConstructValidFromDateTime(),
            validityPeriod.ConstructValidToDateTime(),
            validityPeriod.IsEnded,
            privatePremise.IsSelected,
            RoleType.Private,
            privatePremise.SelectedTimeZone,
            validityPeriod.IsNew)).ToList();
    }

    /// <summary>
    /// Pairs every selected linked role with every validity period of the premise, ended ones
    /// included. Each key is marked not ended, selected and new. For example, 2 linked roles and 3
    /// periods give 6 keys, with each role id occurring 3 times.
    /// </summary>
    private static List<GroupKey> GetLinkedRoles(UserEditPrivatePremiseItemViewModel userEditPrivatePremiseItemViewModel)
    {
        List<GroupKey> addedRolesUserRoles = userEditPrivatePremiseItemViewModel.SelectedLinkedRoles.SelectMany(
            selectedRole => userEditPrivatePremiseItemViewModel.ValidityPeriods,
            (selectedRole, validityPeriod) => new GroupKey(
                selectedRole.Id,
                validityPeriod.Id,
                selectedRole.Name,
                validityPeriod.ConstructValidFromDateTime(),
                validityPeriod.ConstructValidToDateTime(),
                false,
                true,
                RoleType.Basic,
                userEditPrivatePremiseItemViewModel.SelectedTimeZone,
                true)).ToList();

        // Because each linked role id repeats once per period, the keys of a premise with more
        // than one period all go to the merge step.
        return RemoveOverlappingRoles(addedRolesUserRoles);
    }

    private static List<IIdentifiedItem> GetRelatedLocks(UserEditPrivatePremiseItemViewModel privatePremise,
        IEnumerable<RoleWithValidityPeriod> allRoles)
    {
        // Matches roles by the premise's private role id or any id in LinkedRoles, not only
        // SelectedLinkedRoles. Their locks are then de-duplicated by Id.
        return allRoles.Where(x => x.Id == privatePremise.PrivateRole.Id || privatePremise.LinkedRoles.Select(y => y.Id).Contains(x.Id))
            .SelectMany(x => x.AllLocks)
            .DistinctBy(x => x.Id).ToList();
    }

    /// <summary>
    /// The output order differs from the input: keys with a unique id come first, then the merged
    /// keys.
    /// </summary>
    private static List<GroupKey> RemoveOverlappingRoles(List<GroupKey> addedRolesUserRoles)
    {
        // For ids A, B, A this yields [A].
        var duplicateRoleIds = addedRolesUserRoles.GroupBy(x => x.Id).Where(g => g.Count() > 1).Select(y => y.Key).ToList();

        // In the same example, B's key is kept in its original position.
        var result = addedRolesUserRoles.Where(x => !duplicateRoleIds.Contains(x.Id)).ToList();
        // Both A entries are passed together to RangeMerger.MergeOverlapping, and its result is
        // appended after the unique keys.
        result.AddRange(RangeMerger.MergeOverlapping(addedRolesUserRoles.Where(x => duplicateRoleIds.Contains(x.Id))));
        return result;
    }
}
