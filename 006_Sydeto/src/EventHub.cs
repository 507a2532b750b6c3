/*
 * Wraps a SerialPort whose DataReceived event is routed to OnDataReceived from construction until
 * ReleasePort unhooks and disposes the port. Most members are plain get/set accessors over private
 * fields. Token helpers build strings either from fixed text plus two counters or from a GUID
 * round-tripped through SetTicket and GetTicket. BuildTimeZoneData encodes up to four
 * daylight-saving transitions together with the current time as hex text and sends it with
 * SendFrame. The reply's error becomes the returned result.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Threading;
using Sydeto.P10if;

public partial class EventHub : EventSourceBase, IDisposable
{
	private volatile Mutex portMutex = new Mutex(false);

	private volatile object syncLock = new object();

	private volatile SerialPort port = new SerialPort();

	private volatile string deviceId = "";

	private volatile bool isReady = true;

	private volatile bool isStopping = false;

	private string buffer;

	private volatile bool isPolling;

	private volatile string deviceName = "";

	private volatile string deviceLabel = "";

	private volatile bool isBusy3 = false;

	public volatile bool IsBusy = false;

	private volatile int disposeFlag;

	private DisposableResource lockObject = new DisposableResource();

	private DisposableResource receiveQueue = new DisposableResource();

	private DisposableResource readLock = new DisposableResource();

	private DisposableResource ackQueue = new DisposableResource();

	private volatile int errorCount;

	private volatile int statusFlags;

	private volatile string deviceTag = "";

	private volatile int errorCode;

	private volatile int expectedCount = 2;

	private volatile RecordCache2 codec;

	private volatile ArrayList pendingItems = new ArrayList();

	public FobController primaryChannel;

	public FobController Channel;

	private volatile bool isBusy;

	private volatile string[] commandBuffer = new string[4];

	private volatile int disposed;

	private volatile bool isBusy2 = false;

	private Handshake handshakeMode = Handshake.RequestToSend;

	private FirmwareUpdater connection;

	private volatile bool isDirty = false;

	public CacheStats Codec;

	private Thread worker;

	private DateTime lastActivity;

	private Action<string> errorLog;

	private Action<string> errorHandler;

	private bool disposed2;

	private int? readTimeout;

	private EventSourceBase.ChangeHandler3 ValueChanging;

	private EventSourceBase.ChangeArgs MessageReceived;

	private EventSourceBase.CancelHandler ErrorRaised;

	private EventSourceBase.MessageHandler StateChanged;

	private EventSourceBase.CompletedHandler ProgressUpdated;

	private EventSourceBase.ClosedHandler Completed;

	private EventSourceBase.ChangedHandler3 Closed;

	private EventSourceBase.CloseHandler DataReceived;

	private EventSourceBase.ResultHandler ResultReady;

	private EventSourceBase.CompleteHandler TimedOut;

	private EventSourceBase.ChangeHandler changed;

	private EventSourceBase.ClearedHandler2 ConnectionState;

	private EventSourceBase.ErrorReply onPageError;

	private EventSourceBase.StartedHandler started;

	private EventSourceBase.CloseHandler2 stopped;

	private EventSourceBase.ChannelRequest faulted;

	private EventSourceBase.ConfigRequest finished;

	private EventSourceBase.ConfigReply onRawData;

	private EventSourceBase.BaudRequest onFileName;

	private EventSourceBase.BaudReply closed2;

	private EventSourceBase.LoadingHandler loading;

	private EventSourceBase.SavedHandler saved;

	private EventSourceBase.ClosedHandler3 onNumber;

	private EventSourceBase.BytesHandler deleted;

	private EventSourceBase.ErrorRaisedHandler onSimple;

	private EventSourceBase.Callback failed;

	private EventSourceBase.BufferRequest completed;

	private EventSourceBase.BufferReply loadingHandlers;

	private EventSourceBase.BufferStatus loadedHandlers;

	private EventSourceBase.CacheClock evictedHandlers;

	private EventSourceBase.ChangedHandler5 clearedHandlers;

	private EventSourceBase.ChangedHandler changedHandlers;

	private EventSourceBase.ChangedHandler2 storedHandlers;

	private EventSourceBase.ClearedHandler deletedHandlers;

	private EventSourceBase.DataNak expiredHandlers;

	private EventSourceBase.ExpiredHandler failedHandlers;

	private EventSourceBase.ActivatedHandler Opened;

	private EventSourceBase.LoadedHandler Loaded;

	private EventSourceBase.ChecksumRequest Saved;

	private EventSourceBase.ChecksumReply Validated;

	private EventSourceBase.FailedHandler Faulted;

	private EventSourceBase.ChangeHandler2 Changing;

	private EventSourceBase.ChangedHandler4 Changed;

	private EventSourceBase.CompletedHandler2 Resized;

	private EventSourceBase.RecordReceivedHandler Refreshed;

	private EventSourceBase.ClosingHandler Closing;

	private EventSourceBase.CacheConfig errorReceived;

	private EventSourceBase.DisposedHandler pinChanged;

	private EventSourceBase.ErrorHandler opened;

	private EventSourceBase.ClosedHandler2 closed;

	private EventSourceBase.StateChangedHandler breakStateChanged;

	private EventSourceBase.LoadState transmitCompleted;

	private EventSourceBase.CancelledHandler receiveStarted;

	[NonSerialized]
	internal string sessionKey;

	public Action<string> GetMessageHandler()
	{
		return errorLog;
	}

	public void SetMessageHandler(Action<string> value)
	{
		errorLog = value;
	}

	public Action<string> GetErrorHandler()
	{
		return errorHandler;
	}

	public void SetErrorHandler(Action<string> value)
	{
		errorHandler = value;
	}

	public EventHub()
	{
		codec = new RecordCache2();
		// Subscribed once per instance; ReleasePort removes this handler before it disposes the
		// port.
		port.DataReceived += OnDataReceived;
	}

	public void Dispose()
	{
		// Passes true because ReleasePort does nothing when disposing is false.
		ReleasePort(true);
		GC.SuppressFinalize(this);
	}

	protected void ReleasePort(bool disposing)
	{
		if (!disposing)
		{
			return;
		}
		IsBusy = true;
		// The handler is removed and the port disposed only when the port exists and is open;
		// otherwise the port object stays assigned.
		if (port != null && IsPortOpen())
		{
			port.DataReceived -= OnDataReceived;
			port.Dispose();
			// Once this is null, IsPortOpen and IsDataAvailable return false and BuildTimeZoneData
			// reports error 307.
			port = null;
		}
		isStopping = false;
		// Blocks the calling thread for 100 ms, including when no port was released.
		Pause(100);
	}

	public static string GetVersion()
	{
		return "3.0.0.1";
	}

	private void Pause(int milliseconds)
	{
		Thread.Sleep(milliseconds);
	}

	public ValueErrorScope<bool> CreateStatus()
	{
		return new ValueErrorScope<bool>
		{
			Value = IsPortOpen()
		};
	}

	public Handshake GetHandshake()
	{
		return handshakeMode;
	}

	public void SetHandshake(Handshake value)
	{
		handshakeMode = value;
	}

	/// <summary>
	/// Reads the disposed2 flag, which SetHandshakeEnabled is the only shown writer of.
	/// </summary>
	public bool IsHandshakeEnabled()
	{
		return disposed2;
	}

	public void SetHandshakeEnabled(bool value)
	{
		disposed2 = value;
	}

	public bool IsPortOpen()
	{
					    if (port != null)
	    {
	        return port.IsOpen;
	    }
	    else
	    {
	        return false;
	    }
	}

	public bool IsPolling()
	{
		return isPolling;
	}

	public void SetPolling(bool value)
	{
		isPolling = value;
	}

	public bool IsDataAvailable()
	{
					    if (port == null)
	    {
	        return false;
	    }
	    else
	    {
	        // Only bit 0 of statusFlags is tested, so statusFlags 3 gives true and 2 gives false.
	        return (statusFlags & 1) == 1;
	    }
	}

	public RecordCache2 GetConfig()
	{
		return codec;
	}

	public void SetConfig(RecordCache2 value)
	{
		codec = value;
	}

	public int? GetReadTimeout()
	{
		return readTimeout;
	}

	public void SetReadTimeout(int? value)
	{
		readTimeout = value;
	}

	public string BuildDeviceToken(string prefix)
	{
		string result = null;
		result = prefix;
		// The codes use uppercase hex with minimum widths. With prefix "A", errorCode 255 and
		// disposeFlag 1 this gives "Aef19000000FF0001". A disposeFlag above 0xFFFF prints more
		// than four digits.
		object obj = result + "ef19" + errorCode.ToString("X08") + disposeFlag.ToString("X04");
		// Eight zero characters are always appended, so the example becomes
		// "Aef19000000FF000100000000".
		result = string.Concat(obj, "00000000");
		return result;
	}

	public ValueErrorScope<string> CreateToken(string seed)
	{
		Guid guid = new Guid();
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		SetTicket(seed);
		// As SerialLink.RegisterDevice: new Guid throws unless the seed is a GUID string.
		guid = new Guid(GetTicket());
		// The token is the GUID in "N" form, 32 hex digits without hyphens, uppercased. It is
		// passed on through SetToken, and the returned scope is left as constructed.
		SetToken(guid.ToString("N").ToUpper());
		return result;
	}

	public ValueErrorScope<string> CreateTokenFromGuid(Guid seed)
	{
		Guid guid = new Guid();
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		// Guid.ToString gives the hyphenated form, which the Guid constructor parses back. The
		// token is therefore the seed's own 32 hex digits in uppercase.
		SetTicket(seed.ToString());
		guid = new Guid(GetTicket());
		SetToken(guid.ToString("N").ToUpper());
		return result;
	}

	public DefaultErrorScope BuildTimeZoneData(ArrayList changes)
	{
		string text = null;
		ValueErrorScope<string> reply = new ValueErrorScope<string>();
		DefaultErrorScope result = new DefaultErrorScope();
		DateTime dateTime = new DateTime(2007, 1, 1);

		int index = 0;
		// A null list throws here. Entries beyond the fourth are ignored.
		int count = changes.Count;
		if (count > 4)
		{
			count = 4;
		}

		text = "";
		index = 0;
		while (index < count)
		{
			ciDaylightChange change = (ciDaylightChange)changes[index];
			// Ticks divided by 10,000,000 gives whole seconds since 2007-01-01, truncated. A time
			// before 2007 is negative and formats as 16 hex digits instead of 8.
			long start = (change.StartTimeUTC - dateTime).Ticks / 10000000L;
			long end = (change.EndTimeUTC - dateTime).Ticks / 10000000L;
			// Each transition adds 16 lowercase hex characters, start first and then end.
			text = text + start.ToString("X8").ToLower();
			text = text + end.ToString("X8").ToLower();
			index++;
		}

		// With at least one transition, unused slots are padded with "ffffffff" pairs, so the text
		// is 128 characters. With none, the text stays empty.
		if (index > 0)
		{
			while (index < 4)
			{
				text = text + "ffffffff";
				text = text + "ffffffff";
				index++;
			}
		}

		// The transitions are encoded before this check, so a bad element still throws its cast
		// exception even when the port is closed.
		if (!IsPortOpen())
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}

		// Whole seconds since 2007 as eight lowercase hex digits. The cast truncates any fraction.
		string arg = ((long)(DateTime.UtcNow - new DateTime(2007, 1, 1, 0, 0, 0)).TotalSeconds).ToString("X8").ToLower();
		// The four two-digit pairs are reversed, so "1a2b3c4d" is sent as "4d3c2b1a" after the
		// "0c" prefix, followed by the transition text.
		reply = this.SendFrame(this, "03", "0c" + arg.Substring(6, 2) + arg.Substring(4, 2) + arg.Substring(2, 2) + arg.Substring(0, 2) + text, 25);
		// Only the reply's error is kept; its value is discarded.
		result.Error = reply.Error;
		return result;
	}
}
