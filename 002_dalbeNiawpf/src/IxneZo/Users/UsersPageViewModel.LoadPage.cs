/*
 * Reloads the user grid for one page. It clears the bound Users collection on the UI dispatcher
 * and fetches a page of users. For each user it builds a UserData with sorted role names, an admin
 * flag and premise names. Users holding a SharedAccess role cost two more awaited queries. The
 * finished list is added to the grid on the dispatcher, then the overflow button bar state is
 * refreshed.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Users.Mappers;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Domain.Users.Update;
using JaldaTra.Shared.Roles;
using JaldaTra.Shared.Users;
using System.Collections.Concurrent;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{

    private async Task LoadPage(UserQueryParameters paginationParameters)
    {
        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
        {
            Users.Clear();
        });


        var response = await _usersProvider.GetUsersByPagination(paginationParameters);
        TotalCount = response.TotalCount;
        // The list is replaced before the loop, so it holds only this page's users.
        _currentPageUserDataList = [];
        foreach (var user in response.Data)
        {
            var roles = user.Roles.ToList();
            var userRights = roles.SelectMany(o => o.UserRights).Distinct().ToList();
            var userData = new UserData() { User = user };
            // SharedAccess, Private and unnamed roles are dropped; roles named "B" and "A" plus a
            // Private role yield ["A", "B"].
            userData.RoleNames = roles.Where(role => (role.Type == RoleType.SharedAccess || role.Type == RoleType.Private)
                    ? false
                    : !String.IsNullOrEmpty(role.Name))
                .Select(role => role.Name)
                .OrderBy(name => name)
                .ToList();
            userData.IsAdmin = UserRights.IsAdmin([.. userRights]);

            List<string> premiseNames = roles
                .Where(o => o.PrivatePremise != null)
                .Select(role => role.PrivatePremise?.Name)
                .OrderBy(name => name)
                .ToList();

            // Runs only when at least one role is SharedAccess.
            if (!roles.All(o => o.Type != RoleType.SharedAccess))
            {
                var keys = await _roleQueries.GetByUserId(user.Id);

                var sharedRoleIds = keys
                    .Where(o => o.Type == RoleType.SharedAccess)
                    .Select(o => o.Premises.First())
                    .Distinct()
                    .ToList();

                var sharedRoles = await _sharedRolesQueries.GetTagsByIds(sharedRoleIds, user.Email);
                var sharedRolesNames = sharedRoles
                    .Select(sharedRole => sharedRole.Name)
                    .OrderBy(sharedFromRoleName => sharedFromRoleName);
                // Shared names are appended after the private ones, so each group is sorted but
                // the combined list may not be.
                premiseNames.AddRange(sharedRolesNames);
            }

            userData.PremiseNames = premiseNames;

            _currentPageUserDataList.Add(userData);
        }

        _dispatcherHelper.InvokeIfRequired(
            Application.Current.Dispatcher, () =>
            {
                foreach (var user in _currentPageUserDataList.ToUserGridItems())
                {
                    Users.Add(user);
                }
            });

        await UpdateOverflowButtonBarIsEnabled();
    }
}
