using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
///   Records the time of day on the first check and always reports success.
/// </summary>
internal sealed class TimeOfDayExpiry(TimeSpan? value) : IConnectionChecker
{
    private TimeSpan? time = value;

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        // A time given to the constructor, or recorded earlier, is kept.
        if (time == null)
        {
            var today = DateTime.Now;
            time = today.TimeOfDay;
        }

        // The result ignores both the time and the token.
        return true;
    }
}
