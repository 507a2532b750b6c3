/*
 * Manages one serial port connection and splits received text into frames. Bind stores the device
 * and options, connects, and turns on auto-reconnect. Open configures the port but opens it only
 * when auto-reconnect is on and PortFinder matches the name; otherwise it raises a Failed message.
 * CloseSession closes the port and clears counters and bindings. ParseIncoming buffers text across
 * calls and passes each framed payload to ParseFrame.
 */
using System;
using System.IO.Ports;

public partial class DeviceFrameArgs : EventArgs
{
	public string PortName2()
	{
		return portName2;
	}

	public void SetPortName2(string value)
	{
		portName2 = value;
	}

	public bool Bind(Placement device, SerialLink options)
	{
		bool result = false;
		boundDevice = device;
		boundOptions = options;
		// If Connect reports an error, autoReconnect stays unset, so later Open calls will not
		// open the port.
		if (Connect().HasError())
		{
			return result;
		}
		autoReconnect = true;
		result = true;
		MatchDefault();
		return result;
	}

	public bool Open(string portName)
	{
		bool result = false;
		portName2 = portName;
		// busy2 rejects overlapping Open calls, and finally always clears it. portName2 is still
		// updated before the rejection.
		if (busy2)
		{
			return false;
		}
		busy2 = true;
		try
		{
			if (!serialPort.IsOpen)
			{
				serialPort.PortName = portName;
				serialPort.BaudRate = 115200;
				serialPort.DataBits = 8;
				serialPort.StopBits = StopBits.One;
				serialPort.Parity = Parity.None;
				if (GetReady())
				{
					serialPort.Handshake = Handshake.None;
				}
				else
				{
					serialPort.Handshake = Handshake.XOnXOff;
				}
				// Verbose mode replaces the 115200 baud set above with 9600.
				if (GetVerbose())
				{
					serialPort.BaudRate = 9600;
				}
				serialPort.ReadBufferSize = 20000;
				serialPort.WriteTimeout = 5000;
				configured = false;
				if (autoReconnect)
				{
					// Exceptions from Open are swallowed, so IsConnected stays false and the
					// failure branch below handles it.
					try
					{
						if (PortFinder.MatchesPort(portName2))
						{
							serialPort.Open();
						}
					}
					catch (Exception)
					{
					}
				}
				if (IsConnected)
				{
					if (Connect().HasError())
					{
						serialPort.Close();
					}
					else
					{
						result = true;
					}
				}
			}
			if (!IsConnected && isDone)
			{
				isDone = false;
				RequestAllStatuses();
				receivedHandler?.Invoke(this, new MessageEventArgs("", "", StatusCode.Failed));
				IsEnabled = false;
			}
		}
		catch (Exception)
		{
			isDone = false;
			RequestAllStatuses();
			receivedHandler?.Invoke(this, new MessageEventArgs("", "", StatusCode.Failed));
			IsEnabled = false;
		}
		finally
		{
			busy2 = false;
		}
		return result;
	}

	public void ResetState2()
	{
		Dispose4();
	}

	public ValueErrorScope<string> CloseSession()
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (IsConnected && serialPort != null)
		{
			serialPort.Close();
		}
		// Statuses are requested only when the session was neither aborted nor already closed.
		if (!abortRequested && !isClosed)
		{
			RequestAllStatuses();
		}
		Payload = null;
		IsEnabled = false;
		receivedBytes = 0;
		sendCount = 0;
		pinChanges = 0;
		errorEvents = 0;
		pageSize = 0;
		pendingOps = 0;
		isDone = false;
		boundDevice = null;
		boundOptions = null;
		return result;
	}

	private void OnPinChanged(object sender, SerialPinChangedEventArgs e)
	{
	}

	private void OnClosing(object sender)
	{
		serialPort.Close();
	}

	private void OnErrorReceived(object sender, SerialErrorReceivedEventArgs e)
	{
	}

	public void ParseIncoming(string data)
	{
		parseFailed = true;
		if (data.Length <= 0)
		{
			return;
		}
		receiveBuffer += data;
		while (true)
		{
			int start = receiveBuffer.IndexOf('\u0002');
			if (start <= -1)
			{
				return;
			}
			int nextStart = receiveBuffer.IndexOf('\u0002', start + 1);
			int end = receiveBuffer.IndexOf('\u0003', start);
			if (end == -1)
			{
				return;
			}
			// An STX before the ETX means the earlier frame is incomplete, so it is dropped.
			if (nextStart != -1 && nextStart < end)
			{
				receiveBuffer = receiveBuffer.Substring(nextStart);
				continue;
			}
			string text = receiveBuffer.Substring(start + 1, end - start - 1);
			ParseFrame(text);
			receiveBuffer = receiveBuffer.Substring(end + 1);
		}
	}
}
