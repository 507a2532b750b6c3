/*
 * Holds the state of a controller that talks to a fob device, either through its own SerialPort or
 * through a ClientMessage session. It also holds the constructors that wire that state up, and
 * simple accessors. The general constructor creates a RecordCache and subscribes OnDataReceived to
 * a given session's status events. It makes a fresh serial port when there is no ready session,
 * and for a non-child controller it routes the port's DataReceived and
 * UsbDeviceMonitor.PortsChanged into that same handler. The second constructor adopts a caller's
 * port, and the third binds the controller to an EventHub as its primary channel. SerialPort
 * raises DataReceived on a secondary thread, which is why most fields here are volatile.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;

public partial class FobController : EventSourceBase, IDisposable
{

    public volatile int Port;

    private volatile int pendingCount;

    /// <summary>
    /// Created unowned and unnamed, so the first WaitOne by any thread acquires it without
    /// blocking.
    /// </summary>
    private volatile Mutex portMutex = new Mutex(false);

    private const int ReadBufferSize = 20000;

    private volatile object syncRoot = new object();

    /// <summary>
    /// Starts as a default, unopened port, which the first constructor may replace with another new
    /// instance and the second constructor replaces with the caller's port.
    /// </summary>
    private volatile System.IO.Ports.SerialPort serialPort = new System.IO.Ports.SerialPort();

    private volatile bool isDisposed = false;

    private string pendingBuffer;

    private volatile bool isOpen = false;

    private DisposableResource sendQueue = new DisposableResource();

    private DisposableResource bufferLock = new DisposableResource();

    private volatile bool isReading = false;

    private volatile bool isEnabled = true;

    private volatile string authToken = "";

    private volatile string ownerId = "";

    private volatile int retryCount;

    /// <summary>
    /// Exposed read-only to callers as BytesReceived.
    /// </summary>
    private volatile int SubStatusCode;

    private volatile int portState;

    private volatile int RequestCounter = 2;

    /// <summary>
    /// Set to a new RecordCache only by the first constructor; the other two constructors leave it
    /// null.
    /// </summary>
    private volatile RecordCache currentSession;

    public PageLoader Settings;

    private string deviceId;

    private bool IsConnected2;

    private bool isChild;

    private FobController ParentSession;

    private FobController childLink;

    private int timeoutMs;

    private int writeCount;

    private int readCount;

    private int errorCount;

    private string firmwareVersion;

    private string serialNumber;

    private string model;

    private Sydeto.P10if.eFobType fobTypeValue;

    private Size descriptor;

    private EventHub context;

    private ClientMessage session;

    private Action<string> logger;

    private DateTime lastActivity;

    private volatile string label2 = "";

    private string label3;

    private int flags;

    private string data;

    private string feedName;

    /// <summary>
    /// Separate from fobTypeValue, which is the field the FobType property actually reads and
    /// writes.
    /// </summary>
    private Sydeto.P10if.eFobType fobType;

    private int level;

    private ExportStatus holder;

    private bool isActive;

    private string sourceUrl;

    private string label;

    private string code;


    private FobController parent;

    private int width;

    private int height;

    private int depth;

    private string description;

    private int total;

    private DateTime created;

    private string owner;

    private string notes;

    private DateTime updated;


    private int revision;

    private EventHandler<ErrorEventArgs> changed;

    private EventHandler<WarningEventArgs> stateChanged;

    private EventHandler<InfoEventArgs> completed;

    private EventHandler<DebugEventArgs> connected;

    private EventHandler<TraceEventArgs> disconnected;

    private EventHandler<AlertEventArgs> closed;

    public volatile string CommandName = "";

    public string Remark;

    private bool isActive2;

    private EventSourceBase.ChangeHandler3 changeHandler2;

    private EventSourceBase.ChangeArgs notifyHandler;

    private EventSourceBase.CancelHandler loadHandler2;

    private EventSourceBase.MessageHandler context2;

    private EventSourceBase.CompletedHandler resultHandler;

    private EventSourceBase.ChangedHandler3 StatusCallback;

    private FobController.ChangeHandler changeHandler3;

    private EventSourceBase.CloseHandler closeHandler;

    private EventSourceBase.ResultHandler openHandler;

    private EventSourceBase.CompleteHandler updateHandler;

    private EventSourceBase.ClosedHandler saveHandler2;

    private EventSourceBase.ChangeHandler changeHandler;

    private EventSourceBase.ClearedHandler2 loadHandler;

    private EventSourceBase.ErrorReply saveHandler;

    private EventSourceBase.StartedHandler startHandler;

    private EventSourceBase.CloseHandler2 stopHandler;

    private EventSourceBase.ChannelRequest resetHandler;

    private EventSourceBase.ConfigRequest errorHandler;

    private EventSourceBase.ConfigReply dataSink;

    private EventSourceBase.BaudRequest completeHandler;

    private EventSourceBase.BaudReply refreshHandler;

    private EventSourceBase.LoadingHandler loading;

    private EventSourceBase.SavedHandler saved;

    private EventSourceBase.ClosedHandler3 cleared;

    private EventSourceBase.BytesHandler flushed;

    private EventSourceBase.ErrorRaisedHandler expired;

    private EventSourceBase.Callback evicted;

    private EventSourceBase.BufferRequest refreshed;

    private EventSourceBase.BufferReply hit;

    private EventSourceBase.BufferStatus missed;

    private EventSourceBase.CacheClock closing;

    private EventSourceBase.ChangedHandler5 changed2;

    private EventSourceBase.ChangedHandler updated2;

    private EventSourceBase.ChangedHandler2 selected;

    private EventSourceBase.ClearedHandler closedHandler;

    private EventSourceBase.DataNak loaded;

    private EventSourceBase.ExpiredHandler failed;

    private EventSourceBase.ActivatedHandler activated;

    private EventSourceBase.LoadedHandler progressHandler;

    private EventSourceBase.ChecksumRequest validated;

    private EventSourceBase.ChecksumReply itemAdded;

    private EventSourceBase.FailedHandler statusChanged;

    private EventSourceBase.ChangeHandler2 errorRaised;

    private EventSourceBase.ChangedHandler4 progressUpdated;

    private EventSourceBase.CompletedHandler2 completed2;

    private EventSourceBase.RecordReceivedHandler recordReceived;

    private EventSourceBase.ClosingHandler closed2;

    private EventSourceBase.CacheConfig ConnectionSettings;

    private EventSourceBase.DisposedHandler reset;

    private EventSourceBase.ErrorHandler statusHandler;

    private EventSourceBase.ClosedHandler2 dataHandler;

    private EventSourceBase.StateChangedHandler errorHandler2;

    private EventSourceBase.LoadState messageHandler;

    private EventSourceBase.CancelledHandler closeHandler2;

    /// <summary>
    /// Formatters that honour NonSerializedAttribute skip this field, so it comes back null after
    /// deserialization.
    /// </summary>
    [NonSerialized]
    internal string transientText;

    /// <summary>
    /// With no arguments this builds a standalone controller that owns its serial port and listens
    /// for port changes. Passing isChild true skips all serial and USB event hooks, so such a
    /// controller receives data only through the session, if one is given.
    /// </summary>
    public FobController(bool isChild = false, FobController parentSession = null, ClientMessage clientSession = null)
    {
        IsConnected2 = true;
        currentSession = new RecordCache();
        Label = null;
        Code = null;
        DeviceId = null;
        this.isChild = isChild;
        ParentSession = parentSession;
        // Runs after the Label, Code and DeviceId assignments, so any state SetLabel touches is
        // initialised over the nulls set just above.
        SetLabel("");
        Session = clientSession;
        // The session's status notices feed the same OnDataReceived entry point as serial data, so
        // one handler serves both transports.
        if (Session != null)
        {
            Session.AddStatusHandler(new EventHandler<NoticeEventArgs>(OnDataReceived));
        }
        // A session that exists but reports not ready is treated like no session, and the
        // controller gets a new port of its own.
        if (Session == null || !Session.IsReady())
        {
            serialPort = new System.IO.Ports.SerialPort();
        }
        // The static UsbDeviceMonitor.PortsChanged event keeps a reference to this instance for as
        // long as the handler stays subscribed.
        if (!isChild && serialPort != null)
        {
            serialPort.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
            UsbDeviceMonitor.PortsChanged += new EventHandler<ChangeEventArgs>(OnDataReceived);
        }
    }

    /// <summary>
    /// The port is used at once to subscribe DataReceived, so a null argument throws
    /// NullReferenceException. This path sets no session and no RecordCache, and it does not
    /// subscribe to UsbDeviceMonitor.
    /// </summary>
    public FobController(System.IO.Ports.SerialPort port)
    {
        IsConnected2 = true;
        DeviceId = null;
        isChild = false;
        ParentSession = null;
        serialPort = port;
        serialPort.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
    }

    /// <summary>
    /// The hub must not be null, since its primaryChannel is assigned to this controller. The label
    /// comes from the size's width, so Size(64, 32) gives Label "64", and the whole size is kept in
    /// descriptor.
    /// </summary>
    public FobController(Size size, EventHub hub)
    {
        IsConnected2 = true;
        new ValueErrorScope<string>();
        SetLabel("");
        Label = size.Width.ToString();
        descriptor = size;
        context = hub;
        context.primaryChannel = this;
        isEnabled = true;
    }

    /// <summary>
    /// A plain get and set pair over isDisposed, which ProcessFobSession sets once the device
    /// answers the probe.
    /// </summary>
    public bool GetIsRunning()
    {
        return isDisposed;
    }

    public void SetIsRunning(bool value)
    {
        isDisposed = value;
    }

    /// <summary>
    /// Plain wrapper over the volatile portState; reads and writes are not combined atomically.
    /// </summary>
    public int PortState
    {
        get { return portState; }
        set { portState = value; }
    }

    public string DeviceId
    {
        get { return deviceId; }
        set { deviceId = value; }
    }

    private int TimeoutMs
    {
        get { return timeoutMs; }
        set { timeoutMs = value; }
    }

    private int WriteCount
    {
        get { return writeCount; }
        set { writeCount = value; }
    }

    private int ReadCount
    {
        get { return readCount; }
        set { readCount = value; }
    }

    private int ErrorCount
    {
        get { return errorCount; }
        set { errorCount = value; }
    }

    public string FirmwareVersion
    {
        get { return firmwareVersion; }
        set { firmwareVersion = value; }
    }

    public string SerialNumber
    {
        get { return serialNumber; }
        set { serialNumber = value; }
    }

    public string Model
    {
        get { return model; }
        set { model = value; }
    }

    /// <summary>
    /// Backed by fobTypeValue rather than the fobType field.
    /// </summary>
    private Sydeto.P10if.eFobType FobType
    {
        get { return fobTypeValue; }
        set { fobTypeValue = value; }
    }

    /// <summary>
    /// Read by the first constructor to decide whether a fresh serial port is needed.
    /// </summary>
    private ClientMessage Session
    {
        get { return session; }
        set { session = value; }
    }

    public Action<string> Logger
    {
        get { return logger; }
        set { logger = value; }
    }

    /// <summary>
    /// Reports SubStatusCode as stored, with no conversion.
    /// </summary>
    public int BytesReceived
    {
        get { return SubStatusCode; }
    }
}
