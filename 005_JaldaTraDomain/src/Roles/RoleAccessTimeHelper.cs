namespace JaldaTra.Domain.Roles;

public class RoleAccessTimeHelper
{
    /// <summary>
    /// Converts an End time to a DTO
    /// </summary>
    /// <remarks>
    /// This works because there should be no EndTime of 00:00:00
    /// </remarks>
    public static TimeOnly ConvertToDtoEndTime(TimeOnly value)
    {
        // Whole-minute end times become inclusive last seconds, e.g. 17:00:00 to 16:59:59, and
        // 17:30:00 to 17:29:59.
        if (value.Second == 0)
            return value.Add(TimeSpan.FromSeconds(-1));

        return value;
    }

    /// <summary>
    /// Converts from a DTO to a friendly end time 
    /// </summary>
    /// <remarks>
    /// This works because there should be no EndTime of 00:00:00
    /// </remarks>
    public static TimeOnly ConvertFromDtoToUserFriendlyTime(TimeOnly value)
    {
        // Undoes the shift above, e.g. 16:59:59 to 17:00:00; 23:59:59 wraps to 00:00:00.
        if (value.Second == 59)
            return value.Add(TimeSpan.FromSeconds(1));

        return value;
    }
}
