/// <summary>
/// Tracks an int progress value against a maximum, starts asynchronously, can pause and resume, and
/// raises ProgressChanged.
/// </summary>
public interface IProgressTracker
{
    event EventHandler<int> ProgressChanged;
    bool IsProgressRunning { get; }
    bool IsProgressPaused { get; }
    Task StartProgress();
    void PauseProgress();
    void ResumeProgress();
    Task<int> GetProgressValue();
    void SetProgressValue(int value);
    void SetProgressMaximum(int maximum);
    int GetProgressMaximum();
}
