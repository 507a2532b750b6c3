/*
 * Keeps a session's token fresh on a timer. Each tick of the timer runs RefreshAsync. RefreshAsync
 * skips the tick if another is still running, and LoadAsync then invokes TokenFactory when the
 * time left until ExpiresAt is shorter than DefaultLifetime. Open and Close start and stop the
 * timer, and Dispose stops it for good.
 */
using System.Timers;

public class CacheRefresher : IDeviceConnection, IDisposable
{
    private readonly JaldaTra.Infrastructure.AWS.SessionState session;
    private readonly System.Timers.Timer timer;
    private readonly SemaphoreSlim refreshLock = new(1, 1);
    private readonly SemaphoreSlim loadLock = new(1, 1);
    private volatile bool disposed;

    public CacheRefresher(JaldaTra.Infrastructure.AWS.SessionState sessionState)
    {
        session = sessionState;

        timer = new System.Timers.Timer();
        // The tick period equals the session Timeout, e.g. a 5-minute Timeout gives 300000 ms.
        timer.Interval = sessionState.Timeout.TotalMilliseconds;
        timer.AutoReset = true;
        timer.Elapsed += OnElapsed;
    }

    public void Dispose()
    {
        if (this.disposed) return;

        this.disposed = true;
        timer.Stop();
        timer.Dispose();

        // Waits up to five seconds for a running refresh, whose finally block skips Release once
        // disposed is set.
        refreshLock.Wait(TimeSpan.FromSeconds(5));
        refreshLock.Dispose();

        GC.SuppressFinalize(this);
    }

    public bool IsOpen()
    {
        // This is true only while LoadAsync holds loadLock, not while the timer is running.
        return this.loadLock.CurrentCount == 0;
    }

    public void Open()
    {
        if (this.disposed)
            return;

        timer.Start();
    }

    public void Close()
    {
        timer.Stop();
    }

    private bool ShouldRefresh()
    {
        // Example: with ExpiresAt 3 minutes ahead and a 5-minute DefaultLifetime, 3 < 5, so a
        // refresh runs.
        return session.ExpiresAt - DateTime.UtcNow < session.DefaultLifetime;
    }

    private async Task LoadAsync()
    {
        await loadLock.WaitAsync();
        try
        {
            if (ShouldRefresh() && session.TokenFactory is not null)
            {
                await session.TokenFactory.Invoke();
            }
        }
        finally
        {
            loadLock.Release();
        }
    }

    private async Task RefreshAsync()
    {
        if (this.disposed) return;

        // A zero timeout returns false at once if another tick holds the lock, so that tick is
        // dropped rather than queued.
        if (await refreshLock.WaitAsync(0))
        {
            try
            {
                if (this.timer.Enabled && !this.disposed)
                {
                    try
                    {
                        await LoadAsync();
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are written to the console so none escape the async void
                        // OnElapsed handler.
                        Console.WriteLine(ex);
                    }
                }
            }
            finally
            {
                if (!this.disposed)
                {
                    refreshLock.Release();
                }
            }
        }
    }

    private async void OnElapsed(object? sender, ElapsedEventArgs e)
    {
        await RefreshAsync();
    }
}
