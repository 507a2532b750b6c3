/*
 * Turns user-right identifier strings into display text: a localized name, a list of descriptions
 * and an optional info line. The constructor fills three read-only lookups once, and the three
 * getters only read them. Unknown identifiers never throw. The name falls back to the identifier
 * itself, descriptions to an empty list, and info to an empty string.
 */
using System.Collections.ObjectModel;
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Common;

public class UserRightStringsHelper : IUserRightStringsHelper, IUserRightCatalog
{
    /// <summary>
    /// Keyed by the right identifier and holds eight entries, so any other key gets the fallback in
    /// GetUserRightString.
    /// </summary>
    private readonly ReadOnlyDictionary<string, string> _userRightStrings;
    private readonly ReadOnlyDictionary<string, List<UserRightDescription>> _userRightDescriptions;
    private readonly ReadOnlyDictionary<string, string> _userRightInfo;

    /// <summary>
    /// For an unknown key such as "ExportData", the method returns "ExportData" unchanged, so the
    /// caller still has something to display.
    /// </summary>
    public string GetUserRightString(string userRight)
        => _userRightStrings.GetValueOrDefault(userRight, userRight);

    /// <summary>
    /// Known rights return the list instance stored at construction. Unknown rights, including
    /// ViewAllAuditTrails and ViewAllLogs, get a fresh empty list on each call.
    /// </summary>
    public List<UserRightDescription> GetUserRightDescriptions(string userRight)
        => _userRightDescriptions.TryGetValue(userRight, out var value) ? value : [];

    /// <summary>
    /// Only the two "ViewAll" rights have info text, so every other right yields an empty string.
    /// </summary>
    public string GetUserRightInfo(string userRight)
        => _userRightInfo.TryGetValue(userRight, out var v) ? v : string.Empty;

    // New user rights should be added to UserRightDescriptions as well as a translation file in SharedStrings.
    public UserRightStringsHelper()
    {
        _userRightStrings = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>
        {
            { "ManagePremises", SharedStrings.UserRight_ManagePremises },
            { "ManageProgrammingKeys", SharedStrings.UserRight_ManageProgrammingKeys },
            { "ManageRoles", SharedStrings.UserRight_ManageRoles },
            { "ManageUsers", SharedStrings.UserRight_ManageUsers },
            { "ViewAuditTrails", SharedStrings.UserRight_ViewAuditTrail },
            { "ViewAllAuditTrails", SharedStrings.UserRight_ViewAllAuditTrails },
            { "ViewLogs", SharedStrings.UserRight_ViewLog },
            { "ViewAllLogs", SharedStrings.UserRight_ViewAllLogs },
        });

        // Built as a mutable dictionary first because entries are added one by one. Add throws on
        // a duplicate key, so each right can appear only once.
        var userRightDescriptions = new Dictionary<string, List<UserRightDescription>>();
        // The first description also carries styled inline runs: a medium-weight note label, the
        // plain note text and the medium-weight ManageRoles name. Each run ends with a trailing
        // space so the runs read as one sentence.
        userRightDescriptions.Add("ManagePremises", [
            new UserRightDescription(UserRightStrings.UserRightDescription_ManagePremises,
                [
                    StyledTextItem.CreateMedium(CommonStrings.NoteWithExclamationMark + " "),
                    StyledTextItem.CreatePlain(UserRightStrings.UserRightDescription_ManagePremises_Note + " "),
                    StyledTextItem.CreateMedium(SharedStrings.UserRight_ManageRoles)
                ],
                null),
            new UserRightDescription(UserRightStrings.UserRightDescription_ManageDevices),
            new UserRightDescription(dalbeNia.wpf.IxneZo.Devices.LockGroups.LockGroupsStrings.ManageLockGroups),
            new UserRightDescription(UserRightStrings.ManageKeyBlockingGroups),
        ]);
        userRightDescriptions.Add("ManageRoles", [
            new UserRightDescription(dalbeNia.wpf.IxneZo.AdministratorRoles.AdministratorRolesStrings.ManageAdministratorRoles),
            new UserRightDescription(dalbeNia.wpf.IxneZo.UserRoles.UserRoleStrings.ManageUserRoles),
            new UserRightDescription(UserRightStrings.UserRightDescription_ManageAccessTimesForRoles),
        ]);
        userRightDescriptions.Add("ManageUsers", [
            new UserRightDescription(UserRightStrings.UserRightDescription_ManageUsers),
            new UserRightDescription(UserRightStrings.UserRightDescription_ManageKeys),
        ]);
        userRightDescriptions.Add("ManageProgrammingKeys", [
            new UserRightDescription(dalbeNia.wpf.IxneZo.ProgrammingKeys.ProgrammingKeysStrings.ManageProgrammingKeys),
            new UserRightDescription(UserRightStrings.UserRightDescription_LinkAdminToKey),
        ]);
        userRightDescriptions.Add("ViewAuditTrails", [
            new UserRightDescription(UserRightStrings.UserRightDescription_ViewAuditTrail),
        ]);
        userRightDescriptions.Add("ViewLogs", [
            new UserRightDescription(UserRightStrings.UserRightDescription_ViewLog),
        ]);
        // Wrapping it in a ReadOnlyDictionary blocks adding or removing entries through this
        // field. The lists inside it remain the same instances.
        _userRightDescriptions = new ReadOnlyDictionary<string, List<UserRightDescription>>(userRightDescriptions);

        // Holds extra info only for the broader "ViewAll" variants of the audit-trail and log
        // rights.
        _userRightInfo = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>
        {
            { "ViewAllAuditTrails", UserRightStrings.UserRightInfo_ViewAllAuditTrails },
            { "ViewAllLogs", UserRightStrings.UserRightInfo_ViewAllLogs },
        });
    }
}
