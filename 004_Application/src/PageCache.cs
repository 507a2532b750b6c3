using JaldaTra.Application;
using JaldaTra.Application.Common;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using JaldaTra.Shared.Users;

/// <summary>
/// Summary helpers of the user wizards (UserKeyOrchestrator, AccessFilteredProvider): role labels,
/// the changed items of a key, and the instructions sent with an invitation. Written for those
/// callers, which use it but did not declare it (001's PageCache is an unrelated class).
/// </summary>
public class PageCache(IBlocklistService keyQueryService)
{
    private readonly IBlocklistService _keyQueryService = keyQueryService;

    /// <summary>
    /// The label a role source is listed under: administrator roles apart, every role is a user
    /// role.
    /// </summary>
    public static string RoleName(RoleType role) => role == RoleType.Admin ? SharedStrings.AdministratorRole : SharedStrings.UserRole;

    public static string RolePluralName(RoleType role) => role == RoleType.Admin ? SharedStrings.AdministratorRoles : SharedStrings.UserRoles;

    /// <summary>
    /// Lists the items of a key under a Locks line: kept items plainly, added ones as new, dropped
    /// ones struck through. With onlyChanges the kept items are left out; with allRemoved every
    /// previous item is shown struck through (the key goes away).
    /// </summary>
    public static void WriteItemList(TextBlock block, IList<IIdentifiedItem> current, IList<IIdentifiedItem> previous, bool onlyChanges, bool allRemoved)
    {
        var currentIds = allRemoved ? [] : current.Select(item => item.Id).ToHashSet();
        var previousIds = previous.Select(item => item.Id).ToHashSet();
        var kept = allRemoved ? [] : current.Where(item => previousIds.Contains(item.Id)).ToList();
        var added = allRemoved ? [] : current.Where(item => !previousIds.Contains(item.Id)).ToList();
        var removed = previous.Where(item => !currentIds.Contains(item.Id)).ToList();

        if (kept.Count + added.Count + removed.Count == 0)
        {
            return;
        }

        TextBlock locks = block.AddTextItem(SharedStrings.Locks, null, null, true, false, false);
        if (!onlyChanges)
        {
            foreach (var item in kept)
            {
                locks.AddTextItem(string.Empty, null, null, true, false, false).AddStyledRun(new StyledText(item.Name, "medium", null, null));
            }
        }

        foreach (var item in added)
        {
            locks.AddTextItem(string.Empty, null, null, true, false, false).AddLabeledText(item.Name, string.Empty, null);
        }

        foreach (var item in removed)
        {
            locks.AddTextItem(string.Empty, null, null, true, false, false).AddStyledRun(new StyledText(item.Name, "medium", "strikethrough", null));
        }
    }

    /// <summary>
    /// What the invitation explains: the manager application and web portal to a user holding
    /// administrator roles, the mobile application to a user holding user roles.
    /// </summary>
    public static IEnumerable<Instructions> BuildInstructions(RecordBuckets? sender)
    {
        var instructions = new List<Instructions>();
        if (sender?.GetEntries().Count > 0)
        {
            instructions.Add(Instructions.Manager);
            instructions.Add(Instructions.WebPortal);
        }

        if (sender?.GetBackups().Count > 0)
        {
            instructions.Add(Instructions.Mobile);
        }

        return instructions;
    }
}
