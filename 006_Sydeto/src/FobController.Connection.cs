/*
 * Manages one serial connection to a device and the event subscriptions around it. Each handler
 * add or remove method updates its delegate field with a compare-and-swap retry loop, so
 * concurrent callers do not overwrite each other's changes. Text from the serial port or from a
 * session notice is passed to ProcessBuffer, while port change notices from UsbDeviceMonitor lead
 * to Open or Close for matching names. Create and ScanPorts probe port names through Open, which
 * keeps a port open only when the device answers. Close clears the open and running state, and
 * Disconnect wraps it.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

public partial class FobController : EventSourceBase, IDisposable
{
    public void RemoveStatusHandler(EventSourceBase.ErrorHandler value)
    {
        // The field is read once, and each pass builds a delegate without value. That delegate is
        // stored only if the field still holds the snapshot; otherwise CompareExchange returns the
        // newer value and the loop retries on it. Removing a handler that is not subscribed leaves
        // the list unchanged.
        EventSourceBase.ErrorHandler current = statusHandler;
        EventSourceBase.ErrorHandler previous;
        do
        {
            previous = current;
            EventSourceBase.ErrorHandler updated = (EventSourceBase.ErrorHandler)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref statusHandler, updated, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same retry loop, but Combine appends value, so subscribing one handler twice makes it run
    /// twice per raise.
    /// </summary>
    public void AddDataHandler(EventSourceBase.ClosedHandler2 value)
    {
        EventSourceBase.ClosedHandler2 current = dataHandler;
        EventSourceBase.ClosedHandler2 previous;
        do
        {
            previous = current;
            EventSourceBase.ClosedHandler2 updated = (EventSourceBase.ClosedHandler2)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref dataHandler, updated, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Removing the last subscribed handler sets the field to null.
    /// </summary>
    public void RemoveDataHandler(EventSourceBase.ClosedHandler2 value)
    {
        EventSourceBase.ClosedHandler2 current = dataHandler;
        EventSourceBase.ClosedHandler2 previous;
        do
        {
            previous = current;
            EventSourceBase.ClosedHandler2 updated = (EventSourceBase.ClosedHandler2)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref dataHandler, updated, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same pattern applied to errorHandler2.
    /// </summary>
    public void AddErrorHandler(EventSourceBase.StateChangedHandler value)
    {
        EventSourceBase.StateChangedHandler current = errorHandler2;
        EventSourceBase.StateChangedHandler previous;
        do
        {
            previous = current;
            EventSourceBase.StateChangedHandler updated = (EventSourceBase.StateChangedHandler)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref errorHandler2, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveErrorHandler(EventSourceBase.StateChangedHandler value)
    {
        EventSourceBase.StateChangedHandler current = errorHandler2;
        EventSourceBase.StateChangedHandler previous;
        do
        {
            previous = current;
            EventSourceBase.StateChangedHandler updated = (EventSourceBase.StateChangedHandler)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref errorHandler2, updated, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same pattern applied to messageHandler.
    /// </summary>
    public void AddMessageHandler(EventSourceBase.LoadState value)
    {
        EventSourceBase.LoadState current = messageHandler;
        EventSourceBase.LoadState previous;
        do
        {
            previous = current;
            EventSourceBase.LoadState updated = (EventSourceBase.LoadState)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref messageHandler, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveMessageHandler(EventSourceBase.LoadState value)
    {
        EventSourceBase.LoadState current = messageHandler;
        EventSourceBase.LoadState previous;
        do
        {
            previous = current;
            EventSourceBase.LoadState updated = (EventSourceBase.LoadState)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref messageHandler, updated, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same pattern applied to closeHandler2.
    /// </summary>
    public void AddCloseHandler(EventSourceBase.CancelledHandler value)
    {
        EventSourceBase.CancelledHandler current = closeHandler2;
        EventSourceBase.CancelledHandler previous;
        do
        {
            previous = current;
            EventSourceBase.CancelledHandler updated = (EventSourceBase.CancelledHandler)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref closeHandler2, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveCloseHandler(EventSourceBase.CancelledHandler value)
    {
        EventSourceBase.CancelledHandler current = closeHandler2;
        EventSourceBase.CancelledHandler previous;
        do
        {
            previous = current;
            EventSourceBase.CancelledHandler updated = (EventSourceBase.CancelledHandler)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref closeHandler2, updated, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Unhooks the handlers the first constructor attached and releases the port, as EventHub and
    /// SerialLink do with theirs.
    /// </summary>
    public void Dispose()
    {
        // A new delegate over the same method and target compares equal, so this removes the
        // earlier subscription.
        UsbDeviceMonitor.PortsChanged -= new EventHandler<ChangeEventArgs>(OnDataReceived);
        if (serialPort != null)
        {
            serialPort.DataReceived -= new SerialDataReceivedEventHandler(OnDataReceived);
            // Disposing a SerialPort also closes it if it is open.
            serialPort.Dispose();
        }
        GC.SuppressFinalize(this);
    }

    // Serial data goes through ProcessBuffer, which cuts the STX/ETX frames out of it.
    private void OnDataReceived(object sender, SerialDataReceivedEventArgs args)
    {
        // ReadExisting returns only what is buffered at this moment, so one frame can arrive
        // spread over several events. This handler runs on the port's worker thread, not the
        // caller's.
        ProcessBuffer(serialPort.ReadExisting());
    }

    // A client session's status notice carries its frames as text, handled like serial data.
    private void OnDataReceived(object sender, NoticeEventArgs args)
    {
        ProcessBuffer(args.Message);
    }

    // Reagerar när USB-portar ansluts eller tas bort.
    private void OnDataReceived(object sender, ChangeEventArgs args)
    {
        // An Ascending value from Owner() leads to an open attempt for each listed name. A
        // Descending value closes the connection when a listed name equals CommandName. Any other
        // value leaves everything unchanged.
        string[] portNames = args.Names();
        for (int i = 0; i < portNames.Length; i++)
        {
            string portName = portNames[i];
            if (args.Owner() == SortOrder.Ascending)
            {
                // Nothing is tried without a port object or while the port is already open.
                if (serialPort == null || serialPort.IsOpen)
                    continue;
                // A name is tried only when GetStatusCode yields 2. The name is passed by ref, so
                // Open may receive a changed value.
                if (UsbDeviceMonitor.GetStatusCode(ref portName) != 2)
                    continue;
                Open(portName, "");
                if (!IsConnected())
                    continue;
                // The first name that connects ends the loop, and later names in the same notice
                // are not examined.
                return;
            }

            if (args.Owner() != SortOrder.Descending)
                continue;
            // CommandName is set by every Open call, even a failed one, so it holds the last name
            // tried.
            if (CommandName != portName)
                continue;
            Close();
        }
    }

    public bool IsConnected()
    {
        // Any session or descriptor counts as connected before the port is checked, so true does
        // not imply that serialPort is open.
        if ( ParentSession != null )
        {
            return true;
        }

        if ( Session != null && Session.IsReady() )
        {
            return true;
        }

        if ( descriptor != null )
        {
            return true;
        }

        if ( serialPort == null )
        {
            return false;
        }

        return serialPort.IsOpen;

    }

    public static FobController Create(Action<string> action = null)
    {
        // Scannar systemet efter portnamn och skapar en TERMINAL.
        EntryCollector collector = new EntryCollector();
        // Owner starts null. If nothing sets it while the entries are processed, a new controller
        // is built below.
        collector.Owner = null;

        List<string> serialPortNameList = new List<string>(UsbDeviceMonitor.ReadPortNames());
        collector.Entries = new List<Tuple<string, FobController>>();

        serialPortNameList.ForEach(collector.AddEntry);

        // Entries are processed concurrently, so ProcessEntry can run on several threads at once.
        Parallel.ForEach(collector.Entries, collector.ProcessEntry);

        // The monitor is started only if it is not already running.
        if (UsbDeviceMonitor.IsMonitoring == false)
            UsbDeviceMonitor.Start();

        FobController controller = collector.Owner;
        if (controller == null)
            controller = new FobController(false, null, null); // Skapa enhetsobjekt för denna perifertinet-anslutning

        // The logger is assigned to whichever controller is returned, found or new.
        controller.Logger = action;
        return controller;
    }

    // Går igenom portarna och försöker ansluta tills en enhet svarar.
    public ValueErrorScope<string> ScanPorts()
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        string[] serialPortNameArray = UsbDeviceMonitor.ReadPortNames();

        string serialPortNameTmp = null;
        for (int i = 0; i < serialPortNameArray.Length; i++)
        {
            serialPortNameTmp = serialPortNameArray[i];
            // If a connection already exists before the loop, every name is skipped, Value stays
            // null, and the error below is reported.
            if (IsConnected())
                continue;

            Open(serialPortNameTmp, "");
            if (IsConnected() == false)
                continue;

            result.Value = serialPortNameTmp;
            break;
        }

        // Value is null only when no port answered the probe.
        if (result.Value == null)
            result.Error.Report(-1, "TODO: Add Error Here");

        return result;
    }

    /// <summary>
    /// As SerialLink.Connect and EventHub.OpenPort: keeps the port name, and unless another open
    /// is running, configures and opens a closed port, then closes it again if the device does
    /// not answer the probe (ProcessFobSession, command 10). No error is reported; callers check
    /// IsConnected.
    /// </summary>
    public ValueErrorScope<string> Open(string portName, string settings)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        // The name is stored before the guard, so a skipped or failed attempt still changes
        // CommandName.
        CommandName = portName;
        // isReading blocks nested or overlapping calls, and such a call returns an empty result.
        if (isReading || serialPort == null)
        {
            return result;
        }
        isReading = true;
        try
        {
            if (!serialPort.IsOpen)
            {
                serialPort.PortName = portName;
                // The port is set to 115200 baud, 8 data bits, one stop bit, no parity and RTS/CTS
                // flow control. Writes give up after 500 ms.
                serialPort.BaudRate = 115200;
                serialPort.DataBits = 8;
                serialPort.StopBits = StopBits.One;
                serialPort.Parity = Parity.None;
                serialPort.Handshake = Handshake.RequestToSend;
                serialPort.ReadBufferSize = ReadBufferSize;
                serialPort.WriteTimeout = 500;
                // When isEnabled is false, the port is configured but not opened, so isOpen ends
                // false.
                if (isEnabled)
                {
                    try
                    {
                        // A failed open is ignored here and shows up only as IsOpen staying false.
                        serialPort.Open();
                    }
                    catch (Exception)
                    {
                    }
                }
                // The port is closed again if the device does not answer.
                if (serialPort.IsOpen && ProcessFobSession().HasError())
                {
                    serialPort.Close();
                }
            }
            // isOpen reflects the port's real state after the probe.
            isOpen = serialPort.IsOpen;
        }
        catch (Exception)
        {
            // A failure from a property setter or the probe also counts as not open.
            isOpen = false;
        }
        finally
        {
            // Cleared even after an exception, or every later Open would return at the check.
            isReading = false;
        }
        return result;
    }

    /// <summary>
    /// As SerialLink.Disconnect and EventHub.CloseConnection: always succeeds.
    /// </summary>
    public ValueErrorScope<bool> Close()
    {
        // Value is true on every path, and no error is set.
        ValueErrorScope<bool> result = new ValueErrorScope<bool>();
        result.Value = true;
        if (serialPort != null && serialPort.IsOpen)
        {
            serialPort.Close();
        }
        isOpen = false;
        // The running flag is cleared even when the port was already closed.
        SetIsRunning(false);
        return result;
    }

    public ValueErrorScope<string> Disconnect()
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        ValueErrorScope<bool> closed = Close();
        // Value stays null, and only an error from Close would be carried over.
        if (closed.HasError())
        {
            result.Error.CopyFrom(closed.Error);
        }
        return result;
    }
}
