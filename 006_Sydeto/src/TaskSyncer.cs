/// <summary>
/// Carries one ports-changed notice to a thread of its own, so that UsbDeviceMonitor's watcher
/// does not wait for the listeners.
/// </summary>
internal sealed class TaskSyncer
{
    private readonly SortOrder order;
    private readonly ChangeEventArgs args;

    public TaskSyncer(SortOrder order, ChangeEventArgs args)
    {
        this.order = order;
        this.args = args;
    }

    public void Run()
    {
        UsbDeviceMonitor.RaisePortsChanged(order, args);
    }
}
