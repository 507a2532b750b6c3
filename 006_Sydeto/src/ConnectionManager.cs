using System;

/// <summary>
/// The poller whose worker thread PageLoader stops and joins (PageLoader.Close), with the members
/// PageLoader calls. Nothing creates one or starts its thread, so nothing
/// raises its state-changed handlers (PageLoader.Dispatch).
/// </summary>
public class ConnectionManager
{
    public delegate void StateChangedHandler(object sender, MessageEventArgs e);

    private StateChangedHandler stateChanged;

    private volatile bool running = true;

    public void RemoveStateChanged(StateChangedHandler handler)
    {
        stateChanged = (StateChangedHandler)Delegate.Remove(stateChanged, handler);
    }

    public void Stop()
    {
        running = false;
    }

    public bool IsConnected()
    {
        return running;
    }

    /// <summary>
    /// Stops polling; with keepHandlers false the handlers are dropped too. True once released.
    /// </summary>
    public bool TryRelease(bool keepHandlers)
    {
        running = false;
        if (!keepHandlers)
        {
            stateChanged = null;
        }
        return true;
    }
}
