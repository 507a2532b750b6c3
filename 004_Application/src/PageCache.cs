using JaldaTra.Application;
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Roles;
using JaldaTra.Shared.Users;

/// <summary>
/// Summary helpers of the user wizards (UserKeyOrchestrator, AccessFilteredProvider): role labels,
/// the changed items of a key, the added phone key and keys of an edit, the summary of a new user,
/// and the instructions sent with an invitation. Written for those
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
    /// <summary>
    /// A phone key the user did not have before: listed with its sources and locks when the
    /// current state has one with sources and the previous state had no phone key options.
    /// </summary>
    public void AddOperations(InvitationContext current, InvitationContext previous, TextBlock block)
    {
        var options = current?.GetOptions();
        if (options == null || options.Locks.Count == 0 || previous?.GetOptions() != null)
        {
            return;
        }

        WritePhoneKey(block, options);
    }

    /// <summary>
    /// Keys added by an edit (every key when there is no previous state), each with its sources,
    /// locks and program action; onBlock then adds the key's programming result. Without a block
    /// a key fob block is opened, and only when a key was added.
    /// </summary>
    public void AddOperations(InvitationContext current, InvitationContext previous, BlockBuilder primary, TextBlock block, Action<TextBlock, Guid> onBlock)
    {
        var added = (previous != null ? _keyQueryService.GetSubscriptions(current, previous) : current.GetInvitees()).ToList();
        if (added.Count == 0)
        {
            return;
        }

        block ??= primary.AddBlock(SharedStrings.KeyFobs);
        foreach (var key in added)
        {
            string label = key.KeyKind == KeyType.K5Key ? SharedStrings.K5Key : SharedStrings.KeyFob;
            var item = block.AddItem(string.IsNullOrEmpty(key.Description) ? label : label + " " + key.Description, TaskType.Add, null, null, true, false, true, false, false);
            var sources = item.AddTextItem(SharedStrings.SourcesOnKey, null, null, true, false, false)
                .AddLabeledText($"{key.LinkedRecords.Count} {SourceLabel(key.LinkedRecords.Count)}", string.Empty, null);
            foreach (var record in key.LinkedRecords.OrderBy(record => record.GetUserName()))
            {
                sources.AddTextItem(RoleName(record.GetRole()), null, null, true, false, false).AddLabeledText(record.GetUserName(), string.Empty, null);
            }

            WriteItemList(item, key.PendingRecords, [], false, false);
            if (key.ProgramAction == KeyProgramActionType.Program || key.ProgramAction == KeyProgramActionType.ProgramOta)
            {
                string action = key.ProgramAction == KeyProgramActionType.Program
                    ? key.KeyKind == KeyType.K5Key ? SharedStrings.ProgramKey : SharedStrings.ProgramKeyFob
                    : key.KeyKind == KeyType.K5Key ? SharedStrings.ProgramKeyOta : SharedStrings.ProgramKeyFobOta;
                item.AddTextItem(SharedStrings.Action, null, null, true, false, false).AddLabeledText(action, string.Empty, null);
            }

            onBlock?.Invoke(item, key.KeyGuid);
        }
    }

    /// <summary>
    /// The summary of a user being added: basic information, private premises, roles with their
    /// validity periods, then the phone key and the keys. The summary reads the same with or
    /// without isReadOnly; onBlock adds each key's programming result.
    /// </summary>
    public BlockBuilder BuildUserDetails(BlockBuilder primary, InvitationContext context, bool isReadOnly, Action<TextBlock, Guid> onBlock)
    {
        var profile = context.GetRepository();
        var basic = primary.AddBlock(SharedStrings.BasicInformation);
        _keyQueryService.IsDuplicate(basic, profile.GetReference() ?? string.Empty, string.Empty, SharedStrings.FirstName);
        _keyQueryService.IsDuplicate(basic, profile.GetCity() ?? string.Empty, string.Empty, SharedStrings.LastName);
        _keyQueryService.IsDuplicate(basic, profile.GetDescription() ?? string.Empty, string.Empty, SharedStrings.Email);
        _keyQueryService.IsDuplicate(basic, profile.GetStreet() ?? string.Empty, string.Empty, SharedStrings.PhoneNumber);
        _keyQueryService.IsDuplicate(basic, profile.GetTitle() ?? string.Empty, string.Empty, SharedStrings.Company);
        _keyQueryService.IsDuplicate(basic, profile.GetName() ?? string.Empty, string.Empty, SharedStrings.Title);
        _keyQueryService.IsDuplicate(basic, profile.GetEmail() ?? string.Empty, string.Empty, SharedStrings.Info1);
        _keyQueryService.IsDuplicate(basic, profile.GetPhone() ?? string.Empty, string.Empty, SharedStrings.Info2);
        _keyQueryService.IsDuplicate(basic, profile.GetPreferredLanguage()?.DisplayName ?? string.Empty, string.Empty, SharedStrings.Language);
        _keyQueryService.IsWithinPeriod(basic, profile.GetExpiresAt(), null, SharedStrings.EndDateOfEmployment);

        var userRoles = context.GetSender()?.GetBackups() ?? [];
        var adminRoles = context.GetSender()?.GetEntries() ?? [];
        WriteRoles(primary.AddBlock(SharedStrings.PrivatePremises), userRoles.Where(role => role.Role == RoleType.Private), SharedStrings.PrivatePremises);
        var roles = primary.AddBlock(SharedStrings.Roles);
        WriteRoles(roles, userRoles.Where(role => role.Role != RoleType.Private), SharedStrings.UserRole);
        WriteRoles(roles, adminRoles, SharedStrings.AdministratorRole);

        var keys = primary.AddBlock(SharedStrings.Keys);
        if (context.GetOptions() != null && context.GetOptions().Locks.Count > 0)
        {
            WritePhoneKey(keys, context.GetOptions());
        }

        AddOperations(context, null, primary, keys, onBlock);
        return primary;
    }

    /// <summary>
    /// One item a role (its periods grouped by role id), named in medium type, with its periods.
    /// </summary>
    private void WriteRoles(TextBlock block, IEnumerable<GroupKey> periods, string title)
    {
        foreach (var role in periods.GroupBy(period => period.Id))
        {
            var item = block.AddItem(title, TaskType.AddWithType, null, null, true, false, true, false, false);
            item.AddStyledRun(new StyledText(role.First().Title, "Medium", null, null));
            _keyQueryService.AddEntries(role.ToList(), item);
        }
    }

    private static void WritePhoneKey(TextBlock block, LockBatch options)
    {
        var phone = block.AddItem(SharedStrings.PhoneKey, TaskType.Add, null, null, true, false, true, false, false);
        var sources = phone.AddTextItem(SharedStrings.SourcesOnKey, null, null, true, false, false)
            .AddLabeledText($"{options.Locks.Count} {SourceLabel(options.Locks.Count)}", string.Empty, null);
        foreach (var assignment in options.Locks.OrderBy(assignment => assignment.GetUserName()))
        {
            sources.AddTextItem(RoleName(assignment.GetRole()), null, null, true, false, false).AddLabeledText(assignment.GetUserName(), string.Empty, null);
        }

        WriteItemList(phone, options.Keys, [], false, false);
    }

    private static string SourceLabel(int count) => count == 1 ? SharedStrings.Source : SharedStrings.Sources;
}
