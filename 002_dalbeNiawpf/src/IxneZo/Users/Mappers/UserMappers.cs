/*
 * Turns user records into flat grid rows of display text. ToUserGridItems projects each record
 * through a deferred Select. It builds a "Last, First" name, sums up roles and premises via
 * GetRoleNames and GetPrivatePremises, and maps the state to status text.
 */
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Shared;
using JaldaTra.Shared.Users;
namespace dalbeNia.wpf.IxneZo.Users.Mappers;
internal static class UserMappers
{
    internal static IEnumerable<UserGridItem> ToUserGridItems(this IEnumerable<UserData> userData)
    {
        return userData.Select(delegate(UserData userDataItem)
        {
            List<string> rolesNames = userDataItem.RoleNames.ToList();
            List<string> premiseNames = userDataItem.PremiseNames.ToList();
            // The name is "Last, First" only when both parts are non-blank, so FirstName "Ann"
            // with a blank LastName gives "".
            return new UserGridItem(userDataItem.User.Id, (!string.IsNullOrWhiteSpace(userDataItem.User.LastName) && !string.IsNullOrWhiteSpace(userDataItem.User.FirstName)) ? (userDataItem.User.LastName + ", " + userDataItem.User.FirstName) : "", userDataItem.User.Email, GetRoleNames(rolesNames), GetPrivatePremises(premiseNames), ParseRegistrationStatus(userDataItem.User.State), userDataItem.User.PhoneNumber, userDataItem.User.Title, userDataItem.User.Company, userDataItem.IsAdmin);
        });
    }
    private static string GetRoleNames(List<string> rolesNames)
    {
        // Two or more names become a count, so three roles give "3 " plus the lowercased roles
        // label. Zero or one name falls through to ParseStringList.
        if (rolesNames.Count > 1)
        {
            return $"{rolesNames.Count} {JaldaTra.Shared.SharedStrings.UserRoles.ToLower()}";
        }
        return ParseStringList(rolesNames, ";");
    }
    private static string GetPrivatePremises(List<string> premiseNames)
    {
        if (premiseNames.Count > 1)
        {
            return $"{premiseNames.Count} {JaldaTra.Shared.SharedStrings.Premises.ToLower()}";
        }
        return ParseStringList(premiseNames, ";");
    }
    private static string ParseRegistrationStatus(UserState state)
    {
        // Any state other than Created, Invited or Active maps to the disabled text.
        return state switch
        {
            UserState.Created => UsersStrings.NotInvited, 
            UserState.Invited => UsersStrings.Invited, 
            UserState.Active => UsersStrings.Registered, 
            _ => UsersStrings.Disabled, 
        };
    }
    private static string ParseStringList(IEnumerable<string> list, string separator)
    {
        // An empty list yields "-" instead of an empty string.
        if (list.Any())
        {
            return string.Join(separator, list);
        }
        return "-";
    }
}
