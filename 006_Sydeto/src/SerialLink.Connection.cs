using System;
using System.Linq;
using System.Management;
using System.IO.Ports;
using System.Threading;
using System.IO;
using System.Net.Sockets;
using System.Net.NetworkInformation;

public partial class SerialLink : EventSourceBase, IDisposable
{
	#region GwConect_Serial

	public ValueErrorScope<string> QueryStatus()
	{

		ValueErrorScope<string> AnswData = new ValueErrorScope<string>();

		//try to send command to reader
		if (IsPortOpen())
		{
			AnswData = SendPacket("02", "00", 1, false);

		}
		else
		{
			AnswData.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
		}

		return AnswData;
	}

	#endregion

	#region GwConectUART_Fucntions

	public ValueErrorScope<string> Connect(string commConnectUARTString, string NetDevice = "")
	{
		ValueErrorScope<string> ret = new ValueErrorScope<string>();

		// Stored before the busy check, so the latest requested port is kept even when this call
		// is skipped.
		pendingCommand = commConnectUARTString;

		//if another port is being opened then abort
		if (isBusy) return ret;
		isBusy = true;

		try
		{
			//if there is an open port do nothing, if not configure and open
			if (serialPort.IsOpen == false)
			{
				serialPort.PortName = commConnectUARTString;

				serialPort.BaudRate = 230400;
				serialPort.DataBits = 8;
				serialPort.StopBits = StopBits.One;
				serialPort.Parity = Parity.None;
				serialPort.Handshake = System.IO.Ports.Handshake.None;
				serialPort.ReadBufferSize = 1000;
				serialPort.WriteTimeout = 500;

				disposeRequested = false;

				if (isEnabled)
				{
					//try to open port
					try
					{
						serialPort.Open();
					}
					catch (Exception) { }
				}

				// close the port again if the reader does not answer
				if (IsPortOpen() && !IsPaused && VerifyLink().HasError())
				{
					serialPort.Close();
				}
			}

			// call disconnect event to inform surrounding system that reader is disconnected
			if (!IsPortOpen() && isConnected)
			{
				isConnected = false;
				LogAsync(this, ReportField.Field20, "");
				IsReady = false;
			}
		}
		catch (Exception)
		{
			isConnected = false;
			LogAsync(this, ReportField.Field20, "");
			IsReady = false;
		}
		finally
		{
			// Must run even after an exception, or every later Connect would return at the busy
			// check.
			this.isBusy = false;
		}

		return ret;
	}

	private void WatchConnection()
	{
		int failedChecks = 0;

		// check the link until the port is released
		while (!disposed && !disposeRequested)
		{
			VerifyLink();
			Thread.Sleep(1000);
		}

		while (!disposeRequested)
		{
			// wait one second
			Thread.Sleep(1000);

			if (disposeRequested) break;

			TimeSpan idle = DateTime.Now - lastActivity;

			// Whole seconds only; up to 60 idle seconds still counts as active and resets the
			// counter.
			if (idle.Ticks / TimeSpan.TicksPerSecond <= 60)
			{
				failedChecks = 0;
				continue;
			}

			// Counts one-second checks after 60 idle seconds, so Connect runs about every ten
			// seconds. After 180 such checks, about four minutes idle, the loop throws.
			failedChecks++;

			// reestablish connection on every tenth check without data
			if (failedChecks % 10 == 0 && failedChecks <= 180)
			{
				Connect();
			}
			else if (failedChecks > 180)
			{
				throw new Exception("Unable to communicate with HMSP, System reboot!");
			}
		}
	}

	public ValueErrorScope<string> StopAndReport()
	{
		ValueErrorScope<string> ret = new ValueErrorScope<string>();
		ValueErrorScope<bool> closeResult = Disconnect();

		if (closeResult.HasError())
		{
			ret.Error.CopyFrom(closeResult.Error);
		}

		return ret;
	}

	public ValueErrorScope<bool> Disconnect()
	{
		ValueErrorScope<bool> ret_ = new ValueErrorScope<bool>();
		ret_.Value = true;

		if (IsPortOpen() && this.serialPort != null) serialPort.Close();

		IsReady = false;
		this.isConnected = false;

		// call disconnect event to inform surrounding system that reader is disconnected
		LogAsync(this, ReportField.Field20, "");

		return ret_;
	}

	private ValueErrorScope<bool> VerifyLink()
	{
		ValueErrorScope<bool> retR = new ValueErrorScope<bool>();

		if (IsReady) return retR;

		if (disposeRequested)
		{
			// An error here makes Connect close the port instead of keeping it during disposal.
			retR.Error.Report(9999, "");
			return retR;
		}

		retR = Connect();

		if (retR.HasError())
		{
			IsReady = false;
		}
		else if (!IsReady)
		{
			IsReady = retR.Value;
		}

		return retR;
	}

	//receives data from serial port and splits completed messages to strings

	private void OnDataReceived(object senderP, SerialDataReceivedEventArgs eP)
	{
		int startIndex;
		int nextStartIndex;
		int endIndex;
		bool searching;

		lock (errorBuffer)
		{
			try
			{
				// Each lock covers one handler call, so the buffer is not parsed by two calls at
				// once.
				if (serialPort.BytesToRead <= 0) return;

				// read data
				lastError += serialPort.ReadExisting();
				lastActivity = DateTime.Now;
				searching = true;

				while (searching)
				{
					startIndex = lastError.IndexOf('\x02');

					if (startIndex <= -1)
					{
						searching = false;
						continue;
					}

					nextStartIndex = lastError.IndexOf('\x02', startIndex + 1);

					//search for any end characters after found start character
					endIndex = lastError.IndexOf('\x03', startIndex);

					if (endIndex == -1)
					{
						searching = false;
						continue;
					}

					//if another start character comes before the end character then purge old data
					if (nextStartIndex != -1 && nextStartIndex < endIndex)
					{
						// Drops an unterminated frame. For example, "\x02AB\x02CD\x03" becomes
						// "\x02CD\x03", so only "CD" is delivered.
						lastError = lastError.Substring(nextStartIndex);
						continue;
					}

					// process complete message
					string completeMsg = lastError.Substring(startIndex + 1, (endIndex - startIndex - 1));

					this.HandleFrame(completeMsg);
					//purge old data that is left in buffer
					lastError = lastError.Substring(endIndex + 1);
				}
			}
			catch (IOException ex)
			{
				var errString = ex.ToString();

				Console.WriteLine("Serial IO Exception: " + errString);

				// Data read before the error stays buffered for the next event.
				return;
			}
		}
	}

	#endregion
}
