namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Finds what an edit of a user adds or changes through the user change calculator
/// (IBlocklistService), so that only those roles and keys are held to having a time zone.
/// </summary>
public class UserRouteChecker(IBlocklistService changeCalculator) : IUserRouteChecker
{
    /// <summary>
    /// GetBlocklist gives the entries of its second context whose roles the first lacks.
    /// </summary>
    public RecordBuckets TimeZoneValidation(InvitationContext parameters, InvitationContext cachedParameters) =>
        changeCalculator.GetBlocklist(cachedParameters, parameters);

    public UserRouteTimeZones GetTimeZonesToValidate(InvitationContext parameters, InvitationContext cachedParameters, RecordBuckets timeZoneValidation)
    {
        // Periods added to or changed on roles the user already held; the added roles are left
        // out here since timeZoneValidation holds them.
        var changed = changeCalculator.UpdateBlocklist(cachedParameters, parameters, timeZoneValidation);

        var roleTimeZones = timeZoneValidation.GetBackups()
            .Concat(timeZoneValidation.GetPending())
            .Concat(timeZoneValidation.GetEntries())
            .Concat(changed.GetBackups())
            .Concat(changed.GetEntries())
            .ToList();

        // The roles on the keys that the edit adds, and the roles it adds to kept keys, as the
        // current entries of those roles. GetSubscriptions lists the keys of its first context
        // that the second lacks; ListEvents the roles of the second's keys that the first's lack.
        var keyRoleIds = changeCalculator.GetSubscriptions(parameters, cachedParameters)
            .SelectMany(key => key.LinkedRecords)
            .Concat(changeCalculator.ListEvents(cachedParameters, parameters).SelectMany(group => group.GetItems()))
            .Select(role => role.GetUserId())
            .ToHashSet();
        var sender = parameters.GetSender();
        var keyTimeZones = (sender?.GetBackups() ?? [])
            .Concat(sender?.GetPending() ?? [])
            .Where(entry => keyRoleIds.Contains(entry.Id))
            .ToList();

        return new UserRouteTimeZones(roleTimeZones, keyTimeZones);
    }
}
