using System;
using System.IO;

/// <summary>
/// What the other pieces of DeviceFrameArgs call and none declared: the five token states of the
/// lock's status message, the port's set-up, the reply reading and the flags that PageLoader sets.
/// </summary>
public partial class DeviceFrameArgs : System.EventArgs
{
	/// <summary>
	/// The five parts of ProcessMessage's status message, each told to its own state.
	/// </summary>
	public MasterKeyState Options = new MasterKeyState();

	public TagTokenState Source = new TagTokenState();

	public ProtocolSession Parser = new ProtocolSession();

	public SecondaryTokenState Monitor = new SecondaryTokenState();

	public PrimaryTokenState Writer = new PrimaryTokenState();

	/// <summary>
	/// The cipher ProtocolSession starts with the pairing values once a time frame is acknowledged.
	/// </summary>
	public IdeaCipher Packets = new IdeaCipher();

	private readonly object sendLock = new object();

	private bool noHandshake;

	private bool lowBaudRate;

	private bool cryptEnabled;

	private int lockCode;

	public DeviceFrameArgs()
	{
		Options.Link = this;
		Source.Link = this;
		Parser.Link = this;
		Monitor.Link = this;
		Writer.Link = this;
		// An acknowledgement request (0x01) is answered with ACK.
		delimiters = new byte[] { 0x06 };
		serialPort.DataReceived += OnSerialDataReceived;
		serialPort.PinChanged += OnPinChanged;
		serialPort.ErrorReceived += OnErrorReceived;
	}

	public void AddDataReceivedHandler(DataReceivedHandler handler)
	{
		receivedHandler = (DataReceivedHandler)Delegate.Combine(receivedHandler, handler);
	}

	public void SetReady(bool value)
	{
		noHandshake = value;
	}

	private bool GetReady()
	{
		return noHandshake;
	}

	public void SetVerbose(bool value)
	{
		lowBaudRate = value;
	}

	private bool GetVerbose()
	{
		return lowBaudRate;
	}

	public void SetEnabled(bool value)
	{
		cryptEnabled = value;
	}

	public bool GetEnabled()
	{
		return cryptEnabled;
	}

	public void SetBusy(bool value)
	{
		strictMode = value;
	}

	/// <summary>
	/// The present lock's code: RequestAllStatuses reports the lock leaving while it is nonzero and
	/// clears it. Nothing sets it nonzero (the lock's info reply is not in the code).
	/// </summary>
	public int GetErrorCode()
	{
		return lockCode;
	}

	private void SetErrorCode(int value)
	{
		lockCode = value;
	}

	/// <summary>
	/// The lock's version, which decides the read timeouts and whether daylight data is sent; it
	/// stays 0, as nothing reads the lock's info reply into it.
	/// </summary>
	public int GetTimeout()
	{
		return receivedBytes;
	}

	public void Dispose4()
	{
		serialPort.DataReceived -= OnSerialDataReceived;
		if (serialPort.IsOpen)
		{
			serialPort.Close();
		}
		serialPort.Dispose();
	}

	/// <summary>
	/// Write-and-wait, as SerialLink.ExchangeFrame and EventHub.SendCommand do it: one exchange at a
	/// time, the port reopened if it was closed, the frame written, then 10 ms ticks until a reply of
	/// the expected type arrives (1: any reply), error 338 after timeout milliseconds and 339 on an
	/// I/O error. A timeout of 0 only writes. An acknowledgement reply (type 01) ends any wait and
	/// carries a status of up to four hex digits: empty or zero is OK, any other value is the
	/// device's error code.
	/// </summary>
	private ValueErrorScope<string> ReadResponse(string frame, int replyType, int timeout)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		lock (sendLock)
		{
			try
			{
				if (!IsConnected && portName2 != null)
				{
					Open(portName2);
				}
				if (!IsConnected)
				{
					result.Error.Report(307, GetErrorMessage(307));
					return result;
				}
				replyBuffer = "";
				serialPort.Write(frame);
				if (timeout <= 0)
				{
					return result;
				}
				for (int waited = 0; ; waited += 10)
				{
					string reply = replyBuffer;
					if (reply != null && reply.Length > 0)
					{
						replyBuffer = "";
						int type = ReplyType(reply);
						if (replyType <= 1 || type == replyType || type == 1)
						{
							result.Value = reply;
							if (type == 1 && reply.Length > 10 && reply.Length <= 14 && IsHex(reply.Substring(6, reply.Length - 10)))
							{
								int status = Convert.ToInt32(reply.Substring(6, reply.Length - 10), 16);
								if (status != 0)
								{
									string message = GetErrorMessage(status);
									result.Error.Report(status, message == null || message.Length < 1 ? GetErrorMessage(-1) : message);
								}
							}
							return result;
						}
					}
					if (waited >= timeout)
					{
						result.Error.Report(338, GetErrorMessage(338));
						serialPort.DiscardOutBuffer();
						return result;
					}
					Pause(10);
				}
			}
			catch (IOException ex)
			{
				result.Error.Report(339, ex.ToString());
			}
			catch (Exception ex)
			{
				result.Error.Report(339, ex.ToString());
			}
		}
		return result;
	}

	/// <summary>
	/// The type of a framed reply (hex at 4..5); -1 for an acknowledgement byte or a reader's
	/// parenthesised or 'B' reply, which carry no length field.
	/// </summary>
	private static int ReplyType(string reply)
	{
		if (reply.Length < 10 || !IsHex(reply.Substring(0, 6)))
		{
			return -1;
		}
		return Convert.ToInt32(reply.Substring(4, 2), 16);
	}

	private static bool IsHex(string text)
	{
		return int.TryParse(text, System.Globalization.NumberStyles.HexNumber, null, out _);
	}

	/// <summary>
	/// Takes one received frame, without its delimiters, as EventHub's HandleFrame does: a framed
	/// one must have the length its first four hex digits give (in characters) and the CRC-16 of all
	/// but its last four characters, or it is dropped. A lock's status message (a 132-character
	/// payload) goes to ProcessMessage; any other frame is the reply that ReadResponse waits for.
	/// </summary>
	private void ParseFrame(string frame)
	{
		if (frame.Length < 10 || !IsHex(frame.Substring(0, 6)))
		{
			replyBuffer = frame;
			return;
		}
		int length = Convert.ToInt32(frame.Substring(0, 4), 16);
		if (length != frame.Length || !IsHex(frame.Substring(length - 4, 4)))
		{
			return;
		}
		uint received = Convert.ToUInt32(frame.Substring(length - 4, 4), 16);
		if (received != Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(frame.Substring(0, length - 4))))
		{
			return;
		}
		if (length - 10 == 132)
		{
			// On a thread of its own, as EventHub hands on its events: ProcessMessage may start an
			// exchange, whose reply this receive handler must be free to read.
			string message = frame.Substring(6, 132);
			new System.Threading.Thread(() => ProcessMessage(message)).Start();
			return;
		}
		replyBuffer = frame;
	}

	// PageLoader's reads below have no frame in the code; they answer as EventHub's reads of
	// the same interface do.
	public ValueErrorScope<string> SendRaw(string text)
	{
		return NotSupported();
	}

	public ValueErrorScope<string> Query(string text)
	{
		return NotSupported();
	}

	public ValueErrorScope<string> ReadRecord(string text)
	{
		return NotSupported();
	}

	public ValueErrorScope<string> StoreItem(string text)
	{
		return NotSupported();
	}

	public ValueErrorScope<string> AcquireLock(string text)
	{
		return NotSupported();
	}

	public ValueErrorScope<string> DeleteItem(string text)
	{
		return NotSupported();
	}

	public ValueErrorScope<string> VerifyChecksum(string text)
	{
		return NotSupported();
	}

	public ValueErrorScope<string> GetVersion()
	{
		return NotSupported();
	}

	public ValueErrorScope<string> ResetState()
	{
		return NotSupported();
	}

	private static ValueErrorScope<string> NotSupported()
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		result.Error.Report(-1, "Not supported");
		return result;
	}
}
