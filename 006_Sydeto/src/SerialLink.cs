/*
 * Wraps a System.IO.Ports.SerialPort together with connection flags, settings objects and many
 * event-handler fields whose delegate types come from EventSourceBase. Both constructors create
 * the RecordCache and CacheStats instances and attach OnDataReceived to the port's DataReceived
 * event, so incoming data reaches this class from construction onward. Most public members are
 * plain accessors over private fields. IsPortOpen and IsLineActive guard against the port field
 * being null after disposal. The port is released only by an explicit Dispose call, after which
 * the instance reports itself closed.
 */
using System;
using System.IO.Ports;
using System.Threading;

public partial class SerialLink : EventSourceBase, IDisposable
{
    private volatile Mutex portMutex = new Mutex(false);
    private volatile object syncRoot = new object();

    /// <summary>
    /// Created with default SerialPort settings and set to null in DisposeCore, so every reader of
    /// this field must check for null first, as IsPortOpen and IsLineActive do.
    /// </summary>
    private volatile SerialPort serialPort = new SerialPort();
    private volatile bool isConnected = false;
    private volatile string pendingCommand = "";

    private string lastError = null;
    private volatile bool isReady = false;

    private DisposableResource portLock = new DisposableResource();
    private DisposableResource syncHandle = new DisposableResource();
    private DisposableResource errorBuffer = new DisposableResource();
    private DisposableResource eventBuffer = new DisposableResource();
    private volatile bool isBusy = false;
    private volatile bool disposeRequested = false;
    private volatile bool isEnabled = true;
    private volatile string payload = "";
    private volatile string baudText = "";
    private volatile int retryLimit = 0;
    private volatile int retryAttempts = 0;

    private volatile string lastResponse = "";
    /// <summary>
    /// Bit field read by IsLineActive, which tests only bit 0; for example a value of 3 counts as
    /// active and 2 does not.
    /// </summary>
    private volatile int lineStatus = 0;
    private volatile int connectionState = 0;
    private volatile int depth = 0;
    private volatile int sequence = 0;
    private volatile int dataBits = 2;
    private volatile RecordCache acknowledger = null;
    public PageLoader Options = null;
    private volatile System.Collections.ArrayList items = new System.Collections.ArrayList();
    private volatile string[] keys = new string[4] { null, null, null, null };
    private volatile bool isDisposed = false;
    private volatile int lastStatusCode = 0;
    private volatile bool isOpen = false;
    /// <summary>
    /// Defaults to RTS/CTS hardware handshaking; the FlowControl setter only stores the value and
    /// does not itself change serialPort's Handshake setting.
    /// </summary>
    private Handshake flowControl = Handshake.RequestToSend;
    private FirmwareUpdater frameQueue;
    private volatile bool disposed = false;
    public CacheStats Notifier = null;

    private Thread workerThread = null;
    private DateTime lastActivity;

    /// <summary>
    /// Overwritten by the int constructor; only the parameterless constructor keeps this value.
    /// </summary>
    private volatile int baudRate = 115200;

    /// <summary>
    /// Handler slots typed by delegates nested in EventSourceBase, each starting null until a
    /// subscriber is stored.
    /// </summary>
    private EventSourceBase.ChangeHandler3 changeInfo;
    private EventSourceBase.ChangeArgs changeArgs;
    private EventSourceBase.CancelHandler errorRaised;
    private EventSourceBase.MessageHandler logSink;
    private EventSourceBase.CompletedHandler completed;
    private EventSourceBase.ChangedHandler3 changedHandler;
    private EventSourceBase.CloseHandler loadedHandler;
    private EventSourceBase.ResultHandler savedHandler;
    private EventSourceBase.CompleteHandler deletedHandler;
    private EventSourceBase.ClosedHandler closedHandler;
    private EventSourceBase.ChangeHandler openedHandler;
    private EventSourceBase.ClearedHandler2 errorHandler;
    private EventSourceBase.ErrorReply resetHandler;
    private EventSourceBase.StartedHandler updatedHandler;
    private EventSourceBase.CloseHandler2 stateChanged;
    private EventSourceBase.ChannelRequest messageReceived2;
    private EventSourceBase.ConfigRequest recordAdded;
    private EventSourceBase.ConfigReply sessionOpened;
    private EventSourceBase.BaudRequest pageLoaded;
    private EventSourceBase.BaudReply queryExecuted;
    private EventSourceBase.LoadingHandler transactionCommitted;
    private EventSourceBase.SavedHandler messageSent;
    private EventSourceBase.ClosedHandler3 notificationRaised;
    private EventSourceBase.BytesHandler valueChangedHandlers;
    private EventSourceBase.Callback statusChangedHandlers;
    private EventSourceBase.ErrorRaisedHandler errorRaisedHandlers;
    private EventSourceBase.BufferRequest dataLoadedHandlers;
    private EventSourceBase.BufferReply countChangedHandlers;
    private EventSourceBase.BufferStatus selectionChangedHandlers;
    private EventSourceBase.CacheClock closedHandlers;
    private EventSourceBase.ChangedHandler5 progressHandlers;
    private EventSourceBase.ChangedHandler refreshedHandlers;
    private EventSourceBase.ChangedHandler2 changed;
    private EventSourceBase.ClearedHandler updated;
    private EventSourceBase.DataNak refreshed;
    private EventSourceBase.ExpiredHandler expired;
    private EventSourceBase.ActivatedHandler evicted;
    private EventSourceBase.LoadedHandler deleted;
    private EventSourceBase.ChecksumRequest inserted;
    private EventSourceBase.ChecksumReply cleared;
    private EventSourceBase.FailedHandler failed;
    private EventSourceBase.ChangeHandler2 dataReceived;
    private EventSourceBase.ChangedHandler4 errorReceived;
    private EventSourceBase.CompletedHandler2 pinChanged;
    private EventSourceBase.RecordReceivedHandler signalChanged;
    private EventSourceBase.ClosingHandler breakChanged;
    private EventSourceBase.CacheConfig messageReceived;
    private EventSourceBase.DisposedHandler disposed2;
    private EventSourceBase.ErrorHandler readCompleted;
    private EventSourceBase.ClosedHandler2 writeCompleted;
    private EventSourceBase.StateChangedHandler stateChangedHandler;
    private EventSourceBase.LoadState progressChangedHandler;
    private EventSourceBase.CancelledHandler errorRaisedHandler;

    [NonSerialized]
    internal string sessionTag;

    public System.Action<string> TextOutput
    {
        get { return logger; }
        set { logger = value; }
    }

    System.Action<string> logger;

    public System.Action<string> StatusOutput
    {
        get { return statusOutput; }
        set { statusOutput = value; }
    }

    System.Action<string> statusOutput;

    /// <summary>
    /// Runs after the field initializers, so serialPort already exists when the DataReceived
    /// subscription is made.
    /// </summary>
    public SerialLink() {
        acknowledger = new RecordCache();
        Notifier = new CacheStats();

        // DisposeCore later removes this handler with a new delegate instance, which works because
        // delegates with the same target and method compare equal.
        serialPort.DataReceived += new SerialDataReceivedEventHandler(this.OnDataReceived);
    }

    /// <summary>
    /// initialBaudRate is the baud rate. The parameterless constructor keeps the 115200 default.
    /// </summary>
    public SerialLink(int initialBaudRate) {
        acknowledger = new RecordCache();
        Notifier = new CacheStats();
        // Stored without validation, so zero or negative values are kept as given.
        baudRate = initialBaudRate;

        serialPort.DataReceived += new SerialDataReceivedEventHandler(this.OnDataReceived);
    }

    public void Dispose()
    {
        DisposeCore(true);
        // Finalization adds nothing here, since DisposeCore(false) returns immediately.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Does nothing when disposing is false, so the port is released only through an explicit Dispose
    /// call and never from a finalizer path.
    /// </summary>
    protected void DisposeCore(bool disposing)
    {
        if (!disposing) {
            return;
        }
        // Set even when the port is already closed or null, so the request is recorded regardless
        // of port state.
        disposeRequested = true;
        // The port is detached and disposed only while it is open; a second Dispose call finds
        // serialPort null and skips this block.
        if (serialPort != null && IsPortOpen()) {
            serialPort.DataReceived -= new SerialDataReceivedEventHandler(this.OnDataReceived);
            serialPort.Dispose();
            // With the field null, IsPortOpen, CheckOpenResult and IsLineActive all report false
            // from here on.
            serialPort = null;
        }
        isConnected = false;
        // Blocks the calling thread for 100 ms on every Dispose, including repeated calls.
        WaitMilliseconds(100);
    }

    public static string GetVersion()
    {
        // Returns a constant string rather than reading assembly metadata.
        return "3.0.0.1";
    }

    private void WaitMilliseconds(int milliseconds)
    {
        Thread.Sleep(milliseconds);
    }

    public ValueErrorScope<bool> CheckOpenResult()
    {
        // Only Value is set; a null or closed port gives Value false.
        return new ValueErrorScope<bool>() { Value = IsPortOpen() };
    }

    public PageLoader Codec
    {
        get { return Options; }
        set { Options = value; }
    }

    public Handshake FlowControl
    {
        get { return flowControl; }
        set { flowControl = value; }
    }

    public bool IsPaused
    {
        // Backed by isDisposed2, which DisposeCore leaves unchanged, so disposing does not change
        // this property.
        get { return isDisposed2; }
        set { isDisposed2 = value; }
    }

    private bool isDisposed2 = false;

    public string Label
    {
        get { return label; }
        set { label = value; }
    }

    private string label = null;

    public bool IsPortOpen() {
        // Needed because DisposeCore sets serialPort to null; without this check, calls after
        // disposal would throw NullReferenceException.
        if (serialPort == null) {
            return false;
        }
        return serialPort.IsOpen;
    }

    public bool IsReady
    {
        get { return isReady; }
        set { isReady = value; }
    }

    public bool IsLineActive
    {
        get {
            if (serialPort == null) {
                return false;
            }
            // Masks bit 0: lineStatus 5 (binary 101) gives true, 4 (binary 100) gives false.
            return (lineStatus & 1) == 1;
        }
    }

    public RecordCache Settings
    {
        get { return acknowledger; }
        set { acknowledger = value; }
    }

    public int? Timeout
    {
        // Nullable with no initial value, so it reads null until a caller assigns one.
        get { return limit; }
        set { limit = value; }
    }

    private int? limit;

    public int RetryLimit
    {
        get { return retryLimit; }
        set { retryLimit = value; }
    }

    public int Counter
    {
        // Reads and writes connectionState directly, with no range check.
        get { return connectionState; }
        set { connectionState = value; }
    }

    public int Depth
    {
        // Read-only here; depth starts at 0 and this property offers no way to change it.
        get { return depth; }
    }
}
