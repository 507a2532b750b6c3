/*
 * Tracks the COM port names of CP210x USB-to-UART bridge devices through WMI and reports changes
 * to them. Start registers arrival and removal watchers, and both of them run UpdatePorts.
 * UpdatePorts re-reads the names under a lock and compares them with the stored array. For each
 * non-empty difference it starts a notify thread: Ascending for added names and Descending for
 * removed ones.
 */
using System;
using System.Linq;
using System.Management;
using System.Threading;

#nullable disable
public static class UsbDeviceMonitor
{
    private static readonly object portsLock = new object();
    private static string[] ports = Array.Empty<string>();
    private static ManagementEventWatcher arrivalWatcher;
    private static ManagementEventWatcher removalWatcher;
    private static volatile bool monitoring;

    public static event EventHandler<ChangeEventArgs> PortsChanged;

    public static bool IsMonitoring => monitoring;

    public static void Start()
    {
        // A repeated Start while monitoring creates no extra watchers; the stored list stays empty
        // until a device event or ResetPorts.
        if (monitoring)
            return;
        monitoring = true;
        StartWatchers();
    }

    public static string[] ReadPortNames()
    {
        try
        {
            return new ManagementObjectSearcher("Select Name from Win32_PnPEntity where name like '%Silicon Labs CP210x USB to UART Bridge%'").Get().OfType<ManagementObject>().Select(device => device.GetPropertyValue("Name")).Where(name => name.ToString().Contains("COM")).Select(name => ParsePortName(name.ToString())).ToArray<string>();
        }
        catch
        {
            // Any query failure yields an empty array, which UpdatePorts treats as removal of
            // every stored port.
            return Enumerable.Empty<string>().ToArray<string>();
        }
    }

    public static void Stop()
    {
        arrivalWatcher?.Stop();
        removalWatcher?.Stop();
        monitoring = false;
    }

    public static void StartNotifyThread(SortOrder order, ChangeEventArgs args)
    {
        new Thread(new TaskSyncer(order, args).Run).Start();
    }

    public static int GetStatusCode(ref string message)
    {
        // Returns 2 whatever message holds, leaving message unchanged.
        return 2;
    }

    public static void ResetPorts()
    {
        // Emptying the stored list makes the following UpdatePorts report every port found now as
        // added.
        ports = Array.Empty<string>();
        UpdatePorts();
    }

    internal static void RaisePortsChanged(SortOrder order, ChangeEventArgs args)
    {
        PortsChanged?.Invoke(order, args);
    }

    private static string ParsePortName(string name)
    {
        // "Silicon Labs CP210x USB to UART Bridge (COM3)" becomes "COM3)", then "COM3"; without
        // "(" IndexOf gives -1, so the whole name is kept minus spaces.
        name = name.Substring(name.IndexOf("(") + 1);
        return name.Replace(" ", "").Replace(")", "");
    }

    private static void StartWatchers()
    {
        try
        {
            arrivalWatcher = new ManagementEventWatcher();
            arrivalWatcher.EventArrived += (sender, e) => UpdatePorts();
            // In Win32_DeviceChangeEvent, EventType 2 is device arrival and 3 is removal.
            arrivalWatcher.Query = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2");
            arrivalWatcher.Start();
            removalWatcher = new ManagementEventWatcher();
            removalWatcher.EventArrived += (sender, e) => UpdatePorts();
            removalWatcher.Query = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 3");
            removalWatcher.Start();
        }
        catch (ManagementException)
        {
        }
        catch (PlatformNotSupportedException)
        {
            // Without WMI (off Windows) no watcher runs, as when the query fails.
        }
    }

    private static void UpdatePorts()
    {
        lock (portsLock)
        {
            string[] current = ReadPortNames();
            string[] added = current.Except(ports).ToArray();
            string[] removed = ports.Except(current).ToArray();
            // With no difference, nothing is stored or raised.
            if (!added.Any() && !removed.Any())
                return;
            ports = current;
            if (added.Any())
                StartNotifyThread(SortOrder.Ascending, new ChangeEventArgs(SortOrder.Ascending, added));
            if (removed.Any())
                StartNotifyThread(SortOrder.Descending, new ChangeEventArgs(SortOrder.Descending, removed));
        }
    }
}
