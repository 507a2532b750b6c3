namespace JaldaTra.Application;

/// <summary>
/// Progress of a long-running application task: its running and paused state, current value and
/// maximum. ServiceRegistry registers it as the single IProgressTracker; written for that
/// registration, which names it but the first commit did not declare it.
/// </summary>
public class Dispatcher : IProgressTracker
{
    private readonly Lock _gate = new();
    private int _value;
    private int _maximum;

    public event EventHandler<int>? ProgressChanged;

    public bool IsProgressRunning { get; private set; }

    public bool IsProgressPaused { get; private set; }

    /// <summary>
    /// Starts from zero and reports it.
    /// </summary>
    public Task StartProgress()
    {
        lock (_gate)
        {
            IsProgressRunning = true;
            IsProgressPaused = false;
            _value = 0;
        }

        ProgressChanged?.Invoke(this, 0);
        return Task.CompletedTask;
    }

    public void PauseProgress()
    {
        lock (_gate)
        {
            IsProgressPaused = IsProgressRunning;
        }
    }

    public void ResumeProgress()
    {
        lock (_gate)
        {
            IsProgressPaused = false;
        }
    }

    public Task<int> GetProgressValue()
    {
        lock (_gate)
        {
            return Task.FromResult(_value);
        }
    }

    /// <summary>
    /// The value is kept between zero and the maximum (when one is set); reaching the maximum ends
    /// the run. A paused run keeps its value.
    /// </summary>
    public void SetProgressValue(int value)
    {
        int reported;
        lock (_gate)
        {
            if (IsProgressPaused)
            {
                return;
            }

            _value = Math.Max(0, _maximum > 0 ? Math.Min(value, _maximum) : value);
            if (_maximum > 0 && _value == _maximum)
            {
                IsProgressRunning = false;
            }

            reported = _value;
        }

        ProgressChanged?.Invoke(this, reported);
    }

    public void SetProgressMaximum(int maximum)
    {
        lock (_gate)
        {
            _maximum = Math.Max(0, maximum);
        }
    }

    public int GetProgressMaximum()
    {
        lock (_gate)
        {
            return _maximum;
        }
    }
}
