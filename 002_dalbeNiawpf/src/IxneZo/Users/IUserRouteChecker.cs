namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// The time-zone checks of the edit-user wizard: which roles and keys the edit adds or changes,
/// and so must carry a time zone. Registered by IoCConfig as UserRouteChecker.
/// </summary>
public interface IUserRouteChecker
{
    /// <summary>
    /// The roles the current parameters add to the cached ones.
    /// </summary>
    RecordBuckets TimeZoneValidation(InvitationContext parameters, InvitationContext cachedParameters);

    /// <summary>
    /// The validity entries to check: the added roles of <paramref name="timeZoneValidation"/>
    /// with the changed periods of roles already held, and the entries of the roles on added or
    /// changed keys.
    /// </summary>
    UserRouteTimeZones GetTimeZonesToValidate(InvitationContext parameters, InvitationContext cachedParameters, RecordBuckets timeZoneValidation);
}
