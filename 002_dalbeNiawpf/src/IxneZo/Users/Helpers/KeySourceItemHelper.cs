using dalbeNia.wpf.IxneZo.Common;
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
        public ICollection<KeySourceItem> CreateKeySourceItems(IEnumerable<Role> roles, Dictionary<Guid, List<ValidityPeriod>>? overriddenValidityPeriods = null)
        {
            // Roles without codes are dropped before anything is counted, so header counts include
            // only roles that have codes. ToList stops the filter from being re-run on each later
            // query.
            roles = roles.Where(o => o.Pins.Count > 0).ToList();
            var keySourceItems = new List<KeySourceItem>();

            if (roles.Any(role => role.Type == RoleType.Private))
            {
                keySourceItems.Add(new KeySourceItem(Guid.Empty, $"{SharedStrings.PrivatePremises} ({roles.Count(r => r.Type == RoleType.Private)})", string.Empty, KeySourceItemType.Header, new List<string>(), RoleType.Both, "", null));
                keySourceItems.AddRange(roles.Where(role => role.Type == RoleType.Private).Select(privateRole => new KeySourceItem(privateRole.Id, SharedStrings.PrivatePremises, privateRole.Name, KeySourceItemType.PrivatePremise, privateRole.Pins.Select(o => o.DisplayName).ToList(), RoleType.Private, "", GetValidityPeriods(privateRole, overriddenValidityPeriods))));
            }

            // The method returns early when no later group exists, so the list never ends with a
            // separator.
            if (roles.All(role => !(role.Type == RoleType.MasterKey || role.Type == RoleType.KeyChange)))
            {
                return keySourceItems;
            }

            // A separator goes only between groups. For example, two private roles and one shared
            // role give header (2), two rows, separator, header (1), one row.
            if (keySourceItems.Any())
            {
                keySourceItems.Add(new KeySourceItem(Guid.Empty, string.Empty, string.Empty, KeySourceItemType.Separator, new List<string>(), RoleType.Both, "", null));
            }

            if (roles.Any(role => role.Type == RoleType.MasterKey))
            {
                var MasterKeyRoles = roles.Where(role => role.Type == RoleType.MasterKey).ToList();

                keySourceItems.Add(new KeySourceItem(Guid.Empty, $"{SharedStrings.UserRoles} ({MasterKeyRoles.Count(r => r.Type == RoleType.MasterKey)})", string.Empty, KeySourceItemType.Header, new List<string>(), RoleType.Both, "", null));
                keySourceItems.AddRange(MasterKeyRoles.Select(role => new KeySourceItem(role.Id, SharedStrings.UserRole, role.Name, KeySourceItemType.UserRole, role.Pins.Select(o => o.DisplayName).ToList(), RoleType.MasterKey, "", GetValidityPeriods(role, overriddenValidityPeriods))));
            }

            if (roles.All(role => role.Type != RoleType.KeyChange))
            {
                return keySourceItems;
            }

            if (keySourceItems.Any())
            {
                keySourceItems.Add(new KeySourceItem(Guid.Empty, string.Empty, string.Empty, KeySourceItemType.Separator, new List<string>(), RoleType.Both, "", null));
            }

            var KeySharingRoles = roles.Where(role => role.Type == RoleType.KeyChange).ToList();
            keySourceItems.Add(new KeySourceItem(Guid.Empty, $"{UsersStrings.KeySharingRoles} ({KeySharingRoles.Count(r => r.Type == RoleType.KeyChange)})", string.Empty, KeySourceItemType.Header, new List<string>(), RoleType.Both, "", null));
            // The shared-by name is empty for roles that are not HasKeyChangeRole.
            keySourceItems.AddRange(KeySharingRoles.Select(role => new KeySourceItem(role.Id, CommonStrings.SharedAccess, role.Name, KeySourceItemType.ShareAccessWith, role.Pins.Select(o => o.DisplayName).ToList(), RoleType.KeyChange, (role as HasKeyChangeRole)?.GetSharedByName() ?? "", GetValidityPeriods(role, overriddenValidityPeriods))));

            return keySourceItems;
        }

        private List<ValidityPeriod>? GetValidityPeriods(Role role, Dictionary<Guid, List<ValidityPeriod>>? overriddenValidityPeriods = null)
        {
            // An override for the role id replaces the role's own periods entirely, even when the
            // override list is empty.
            if (overriddenValidityPeriods != null && overriddenValidityPeriods.TryGetValue(role.Id, out List<ValidityPeriod>? periods))
            {
                return periods;
            }

            // Returns null for a role that is neither HasMasterKeyRole nor HasKeyChangeRole.
            return (role as HasMasterKeyRole)?.GetCurrentValidityPeriods()
                ?? (role as HasKeyChangeRole)?.GetCurrentValidityPeriods();
        }
    }
}
