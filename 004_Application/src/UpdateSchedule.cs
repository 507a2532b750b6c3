/// <summary>
/// Read-only update settings set once by the constructor: start time in seconds after midnight, an
/// enabled flag and a retry limit.
/// </summary>
public class UpdateSchedule
{
    public UpdateSchedule(int updateTimeFromMidnightInSeconds, bool isEnabled, int retryLimit)
    {
        UpdateTimeFromMidnightInSeconds = updateTimeFromMidnightInSeconds;
        IsEnabled = isEnabled;
        RetryLimit = retryLimit;
    }

    public int UpdateTimeFromMidnightInSeconds { get; }

    public bool IsEnabled { get; }

    public int RetryLimit { get; }
}
