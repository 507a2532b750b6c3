/// <summary>
///     Provides conversions between dates and times of day.
/// </summary>
public sealed class TimeConverter : ITimeConverter
{
    /// <summary>
    ///     Rounds the specified DateTime value to the nearest multiple of the provided timeSpan.
    /// </summary>
    public DateTime AddTimeOffset(DateTime dateTime, TimeSpan timeSpan)
    {
        if (timeSpan == TimeSpan.Zero)
            return dateTime;

        var modTicks = dateTime.Ticks % timeSpan.Ticks;
        // A remainder of exactly half rounds up. Example: with 15 minutes, 10:07 gives 10:00 and
        // 10:08 gives 10:15.
        var delta = modTicks < timeSpan.Ticks / 2
            ? -modTicks // round down
            : timeSpan.Ticks - modTicks; // round up

        return new DateTime(dateTime.Ticks + delta, dateTime.Kind);
    }

    /// <summary>
    /// Converts a TimeOnly value to DateTime placed on the current date; 00:00:00 and 23:59:59 give no value
    /// </summary>
    public DateTime? ToDateTime(TimeOnly time)
    {
        // Sub-second parts are ignored, so 23:59:59.5 also gives null.
        if (time is { Hour: 0, Minute: 0, Second: 0 } or { Hour: 23, Minute: 59, Second: 59 })
            return default;

        // Uses the local current date.
        return DateTime.Today.Add(time.ToTimeSpan());
    }

    /// <summary>
    /// Takes the time of day from a DateTime value, or the default time when there is none
    /// </summary>
    public TimeOnly ToTimeOnly(DateTime? dateTime)
    {
        // Null becomes 00:00, which ToDateTime maps back to null.
        return dateTime.HasValue
            ? TimeOnly.FromDateTime(dateTime.Value)
            : default;
    }
}
