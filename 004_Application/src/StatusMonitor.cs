using System;
using System.Timers;

/// <summary>Checks periodically, if the connection is available.</summary>
public class StatusMonitor : IConnectionMonitor, IDisposable
{
    private readonly ICognitoAvailability _cognitoAvailability;
    private readonly System.Timers.Timer _timer;
    private bool _result;
    private bool _isStarted;
    private EventHandler<StatusChangedEventArgs>? connectionChanged;

    /// <summary>Creates the monitor.</summary>
    /// <param name="cognitoAvailability">Use this object to check, if the connection is available.</param>
    public StatusMonitor(ICognitoAvailability cognitoAvailability)
    {
        _cognitoAvailability = cognitoAvailability;
        _timer = new System.Timers.Timer();
        _timer.Elapsed += Timer_Elapsed;
        // The baseline is taken at construction, so the event only fires on a change from it,
        // never for the starting state.
        _result = IsConnected;
    }

    /// <summary>Event, that fires, if the connection status changed.</summary>
    public event EventHandler<StatusChangedEventArgs> ConnectionChanged
    {
        add
        {
            connectionChanged += value;
        }

        remove
        {
            connectionChanged -= value;
        }
    }

    /// <summary>Gets a value, indicating, if the connection is available.</summary>
    public bool IsConnected => _cognitoAvailability.IsCognitoAvailable();

    /// <summary>Dispose the timer.</summary>
    public void Dispose()
    {
        Disconnect();
        _timer.Dispose();
        GC.SuppressFinalize(this);
    }

    /// <summary>Starts the timer.</summary>
    /// <param name="intervallInSec">Event will be fired in this second intervall.</param>
    public void Reconnect(int intervallInSec = 5)
    {
        // Repeat calls are ignored, so the interval can't be changed while running.
        if (_isStarted)
        {
            return;
        }

        // Seconds to milliseconds, e.g. 5 gives 5000; the value must be positive.
        _timer.Interval = intervallInSec * 1000;
        _timer.Start();
        _isStarted = true;
        // Runs one check at once so listeners hear of a change without waiting a full interval;
        // the event args are null for this call.
        Timer_Elapsed(this, null);
    }

    /// <summary>Stops the Timer.</summary>
    public void Disconnect()
    {
        _timer.Stop();
        _isStarted = false;
    }

    private void Timer_Elapsed(object? sender, ElapsedEventArgs? e)
    {
        var currResult = IsConnected;
        if (currResult == _result)
        { // result did not change.
            return;
        }

        _result = currResult;
        // Timer ticks raise this on a pool thread.
        connectionChanged?.Invoke(this, new StatusChangedEventArgs(currResult));
    }
}
