/// <summary>
/// Publishes status messages through an event and lets callers read or clear them.
/// </summary>
public interface IStatusNotifier
{
    event EventHandler<string> StatusMessage;
    bool HasStatusMessage { get; }
    Task<string> GetStatusMessage();
    Task ClearStatusMessage(bool force = false);
}
