namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// View model for an item of the
/// <see cref="SendSignupInvitationViewModel.TimeZones"/> list.
/// </summary>
public class TimeZoneListItemViewModel
{
    /// <summary>
    /// The system ID of the time zone.
    /// </summary>
    public string TimeZoneId { get; set; }

    /// <summary>
    /// The start time of the day in 'xx:xx' format.
    /// </summary>
    public string StartTime { get; set; }

    /// <summary>
    /// The end time of the day in 'xx:xx' format.
    /// </summary>
    public string EndTime { get; set; }
}
