using System;
using System.Threading.Tasks;

/// <summary>
///   Keeps a timestamp of the latest activity and clears it once it is
///   older than a specified number of seconds.
/// </summary>
/// <remarks>
///   Call <see cref="Touch"/> to record the current time. Call
///   <see cref="WatchExpiryAsync"/> to wait until the timestamp expires.
/// </remarks>
public class ExpiryTracker(int seconds = 20)
{
    private DateTime? timestamp;
    private readonly int              timeoutSeconds = seconds;

    internal bool HasTimestamp() => this.GetTimestamp() != null;

    private DateTime? GetTimestamp() => timestamp;

    private void SetTimestamp(DateTime? value) => timestamp = value;

    private int GetTimeoutSeconds() => timeoutSeconds;

    internal bool TryExpire()
    {
        if (this.HasTimestamp())
        {
            this.SetTimestamp(null);
            return true;
        }

        return false;
    }

    internal void Touch() => this.SetTimestamp(DateTime.Now);

    internal async Task WatchExpiryAsync()
    {
        while (this.GetTimestamp() != null)
        {
            var value = this.GetTimestamp();
            // Still fresh while newer than now minus the timeout: with 20 seconds, a touch at
            // 10:00:00 expires at 10:00:20. A Touch during the wait extends it.
            if (value > DateTime.Now.AddSeconds(this.GetTimeoutSeconds() * -1))
            {
                await Task.Delay(1);
            }
            else
            {
                break;
            }
        }

        // Reached on expiry or when nothing was set, so the timestamp is null on return.
        this.SetTimestamp(null);
    }
}
