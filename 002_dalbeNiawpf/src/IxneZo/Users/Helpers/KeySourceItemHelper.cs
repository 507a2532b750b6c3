/*
 * Builds a flat, display-ordered list of key source items from roles. Private premises come first,
 * then user roles (Basic), then shared-access roles. Each non-empty group starts with a header
 * showing its count, and a separator item sits between groups. Each role item carries its lock
 * names and validity periods, taken from GetValidityPeriods.
 */
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Application.Common;
using JaldaTra.Application.Roles;
using JaldaTra.Presentation.NodeEditor.Helpers;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Users.Helpers
{
    public class KeySourceItemHelper : IKeySourceItemHelper
    {
        public ICollection<KeySourceItem> CreateKeySourceItems(IEnumerable<RoleWithValidityPeriod> roles, Dictionary<Guid, List<ValidityPeriod>>? overriddenValidityPeriods = null)
        {
            // Roles without locks are dropped before any check runs, so counts and group decisions
            // see only lock-bearing roles. Empty input yields an empty list, because the All check
            // below is true for no roles.
            roles = roles.Where(o => o.AllLocks.Count > 0).ToList();
            var keySourceItems = new List<KeySourceItem>();

            if (roles.Any(role => role.Type == RoleType.Private))
            {
                keySourceItems.Add(new KeySourceItem(Guid.Empty, $"{SharedStrings.PrivatePremises} ({roles.Count(r => r.Type == RoleType.Private)})", string.Empty, KeySourceItemType.Header, new List<string>(), RoleType.Unknown, "", null));
                keySourceItems.AddRange(roles.Where(role => role.Type == RoleType.Private).Select(privateRole => new KeySourceItem(privateRole.Id, SharedStrings.PrivatePremises, privateRole.Name, KeySourceItemType.PrivatePremise, privateRole.AllLocks.Select(o => o.Name).ToList(), RoleType.Private, "", GetValidityPeriods(privateRole, overriddenValidityPeriods))));
            }

            // Returning here, when neither user nor shared roles exist, keeps a separator from
            // trailing the private group.
            if (roles.All(role => !(role.Type == RoleType.Basic || role.Type == RoleType.SharedAccess)))
            {
                return keySourceItems;
            }

            // A separator goes in only when an earlier group was added, so the list never starts
            // with one.
            if (keySourceItems.Any())
            {
                keySourceItems.Add(new KeySourceItem(Guid.Empty, string.Empty, string.Empty, KeySourceItemType.Separator, new List<string>(), RoleType.Unknown, "", null));
            }

            if (roles.Any(role => role.Type == RoleType.Basic))
            {
                var MasterKeyRoles = roles.Where(role => role.Type == RoleType.Basic).ToList();

                // The list is already filtered to Basic, so this count equals
                // MasterKeyRoles.Count. For example, two user roles give the header "UserRoles
                // (2)".
                keySourceItems.Add(new KeySourceItem(Guid.Empty, $"{SharedStrings.UserRoles} ({MasterKeyRoles.Count(r => r.Type == RoleType.Basic)})", string.Empty, KeySourceItemType.Header, new List<string>(), RoleType.Unknown, "", null));
                keySourceItems.AddRange(MasterKeyRoles.Select(role => new KeySourceItem(role.Id, SharedStrings.UserRole, role.Name, KeySourceItemType.UserRole, role.AllLocks.Select(o => o.Name).ToList(), RoleType.Basic, "", GetValidityPeriods(role, overriddenValidityPeriods))));
            }

            // This returns before the separator when no shared-access roles exist, for the same
            // reason as the earlier early return.
            if (roles.All(role => role.Type != RoleType.SharedAccess))
            {
                return keySourceItems;
            }

            if (keySourceItems.Any())
            {
                keySourceItems.Add(new KeySourceItem(Guid.Empty, string.Empty, string.Empty, KeySourceItemType.Separator, new List<string>(), RoleType.Unknown, "", null));
            }

            var KeySharingRoles = roles.Where(role => role.Type == RoleType.SharedAccess).ToList();
            keySourceItems.Add(new KeySourceItem(Guid.Empty, $"{UsersStrings.KeySharingRoles} ({KeySharingRoles.Count(r => r.Type == RoleType.SharedAccess)})", string.Empty, KeySourceItemType.Header, new List<string>(), RoleType.Unknown, "", null));
            // The shared-by name is empty for roles that are not SharedRoleWithValidityPeriod.
            keySourceItems.AddRange(KeySharingRoles.Select(role => new KeySourceItem(role.Id, CommonStrings.SharedAccess, role.Name, KeySourceItemType.SharedRole, role.AllLocks.Select(o => o.Name).ToList(), RoleType.SharedAccess, (role as IDataEntity as SharedRoleWithValidityPeriod)?.SharedBy ?? "", GetValidityPeriods(role, overriddenValidityPeriods))));

            return keySourceItems;
        }

        private List<ValidityPeriod>? GetValidityPeriods(RoleWithValidityPeriod role, Dictionary<Guid, List<ValidityPeriod>>? overriddenValidityPeriods = null)
        {
            // An override entry for the role id wins even when its list is empty. That empty list
            // is returned as is, rather than falling back to the role's own periods. Private roles
            // get periods only through an override.
            if (overriddenValidityPeriods != null && overriddenValidityPeriods.TryGetValue(role.Id, out List<ValidityPeriod>? periods))
            {
                return periods;
            }

            // The current (unexpired) periods of user and shared roles; null for any other role.
            return role.Type is RoleType.Basic or RoleType.SharedAccess
                ? role.ValidityPeriods.Where(period => !period.HasExpired).ToList()
                : null;
        }
    }
}
