using System;

/// <summary>
/// Base class of the device classes (FobController, SerialLink, EventHub, PageLoader): the handler
/// types their events use and the 2007-01-01 time stamp rule of the device frames. Written from
/// its callers: the handler signatures come from the places that raise them
/// (EventHub.DispatchCommand, FobController.HandleMessage, PageLoader's Raise methods); the types
/// that nothing raises take the frame text.
/// </summary>
public abstract class EventSourceBase
{
	public delegate void ChangeHandler3(int entryId, int bit);

	public delegate void ChangeArgs(int entryId, int flag);

	public delegate void CancelHandler(string deviceId, string disposeFlag, string errorCode, bool flag, string value, int count);

	public delegate void MessageHandler(string message);

	public delegate void CompletedHandler(string data);

	public delegate void ClosedHandler(string deviceId, string deviceTag, int errorCode, int disposeFlag, bool isBusy, string errorCount, string statusFlags);

	public delegate void ChangedHandler3(string commandName, int portState, int level, Sydeto.P10if.eFobType kind, ExportStatus holder, bool isActive, int version, string title, int port, int subStatusCode, int retryCount, int width, int height, int depth, Sydeto.P10if.eFobType fobType, int timeoutMs, int writeCount, string description, DateTime created, int total, int readCount, int errorCount, int flags, string serial, string label, string owner, string notes);

	public delegate void CloseHandler(string data);

	public delegate void ResultHandler(string data);

	public delegate void CompleteHandler(string data);

	public delegate void ChangeHandler(string state);

	public delegate void ClearedHandler2(string state);

	public delegate void ErrorReply(string state);

	public delegate void StartedHandler(string data);

	public delegate void CloseHandler2(string data);

	public delegate void ChannelRequest(int faultId, int faultCode, string data);

	public delegate void ConfigRequest(string name, int id);

	public delegate void ConfigReply(string data);

	public delegate void BaudRequest(string fileName, int fileSize);

	public delegate void BaudReply(string data);

	public delegate void LoadingHandler(string number, string name, int count);

	public delegate void SavedHandler(string data);

	public delegate void ClosedHandler3(int number);

	public delegate void BytesHandler(string data);

	public delegate void ErrorRaisedHandler(string data);

	public delegate void Callback(string data);

	public delegate void BufferRequest(int stage, string text);

	public delegate void BufferReply(int id, int kind, string text);

	public delegate void BufferStatus(int kind, int count);

	public delegate void CacheClock(string data);

	public delegate void ChangedHandler5(string data);

	public delegate void ChangedHandler(string data);

	public delegate void ChangedHandler2(string data);

	public delegate void ClearedHandler(object sender);

	public delegate void DataNak();

	public delegate void ExpiredHandler(string data);

	public delegate void ActivatedHandler(string data);

	public delegate void LoadedHandler(string data);

	public delegate void ChecksumRequest(string data);

	public delegate void ChecksumReply(LookupMode mode, string name, ref bool accessAllowed, string actionType, ChangeDetails monitoringLevel);

	public delegate void FailedHandler(string data);

	public delegate void ChangeHandler2(string data);

	public delegate void ChangedHandler4(string data);

	public delegate void CompletedHandler2(string data);

	public delegate void RecordReceivedHandler(string data);

	public delegate void ClosingHandler(string data);

	public delegate void CacheConfig(string data);

	public delegate void DisposedHandler();

	public delegate void ErrorHandler(string data);

	public delegate void ClosedHandler2(string data);

	public delegate void StateChangedHandler(string data);

	public delegate void LoadState(string data);

	public delegate void CancelledHandler(string data);

	private string ticket;

	/// <summary>
	/// The ticket a link registers with (SetTicket sets it, GetTicket reads it back); a fob's child takes its
	/// parent's.
	/// </summary>
	public string GetTicket()
	{
		return ticket;
	}

	public void SetTicket(string value)
	{
		ticket = value;
	}

	private string token;

	/// <summary>
	/// The token a link keeps once it is registered (SetToken stores it, GetToken reads it back), beside the
	/// ticket it registered with.
	/// </summary>
	public string GetToken()
	{
		return token;
	}

	public void SetToken(string value)
	{
		token = value;
	}

	private static readonly DateTime Epoch = new DateTime(2007, 1, 1);

	/// <summary>
	/// Eight hex digits are seconds since 2007-01-01, read as a signed 32-bit value, so 80000000
	/// and above give times before 2007.
	/// </summary>
	public static DateTime HexToDateTime(string hex)
	{
		long seconds = Convert.ToInt32(hex, 16);
		return new DateTime(Epoch.Ticks + seconds * TimeSpan.TicksPerSecond);
	}

	/// <summary>
	/// Seconds since 2007-01-01 as eight lower-case hex digits. A time before 2007 counts from
	/// year 1, as the device frames did.
	/// </summary>
	public static string FormatTimestamp(DateTime time)
	{
		long ticks = time > Epoch ? time.Ticks - Epoch.Ticks : time.Ticks;
		return Convert.ToString(ticks / TimeSpan.TicksPerSecond, 16).PadLeft(8, '0').Substring(0, 8);
	}
}
