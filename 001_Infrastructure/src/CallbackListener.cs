using System;

/// <summary>
/// Receives the commands (SSO callback addresses) that a second instance of the program hands
/// on; implemented by PipeNotifier.
/// </summary>
public interface CallbackListener
{
    void AddMessageHandler(EventHandler<string> handler);

    void Start();

    bool TrySend(string command);
}
