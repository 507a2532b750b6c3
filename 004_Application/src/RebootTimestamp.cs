/// <summary>
/// Holds a settable reboot time, which may be null.
/// </summary>
public class RebootTimestamp
{
    public RebootTimestamp(DateTime? time)
    {
        Time = time;
    }

    public DateTime? Time { get; set; }
}
