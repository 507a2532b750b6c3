/*
 * Splits fixed-width hexadecimal frames into five component updates plus a lock-status code, and
 * raises the received handler when that code is "01" with a key loaded. RequestAllStatuses resets
 * the same five components and reports a pending error as dequeued.
 */
using System;

public partial class DeviceFrameArgs : EventArgs
{
	/// <summary>
	/// Treats value as hex seconds from 1 January 2007, so "3C" gives 00:01:00 that day; more than
	/// eight hex digits overflows Int32 and throws.
	/// </summary>
	internal static DateTime ParseTimestamp(string value)
	{
		long ticks;
		DateTime epoch;
		epoch = new DateTime(2007, 1, 1);
		ticks = Convert.ToInt32(value, 16);
		ticks *= 10000000;
		return new DateTime(ticks + epoch.Ticks);
	}

	private void PollLoop()
	{
		int waited = 0;
		// Checks up to 1500 times with Pause(10) between, returning once dataMirrored clears; on
		// timeout the flag is forced false.
		while (waited < 1500)
		{
			if (!dataMirrored)
			{
				return;
			}
			Pause(10);
			waited++;
		}
		dataMirrored = false;
	}

	public void ProcessMessage(string message)
	{
		// Each slot is a 16-character id, blanked when all zeros, then a 10-character value; the
		// frame needs at least 132 characters.
		Writer.Apply(message.Substring(104, 16).CompareTo("0000000000000000") != 0 ? message.Substring(104, 16).ToUpper() : "", message.Substring(120, 10).ToUpper());
		Monitor.Apply(message.Substring(78, 16).CompareTo("0000000000000000") != 0 ? message.Substring(78, 16).ToUpper() : "", message.Substring(94, 10).ToUpper());
		Parser.SetStatus(message.Substring(52, 16).CompareTo("0000000000000000") != 0 ? message.Substring(52, 16).ToUpper() : "", message.Substring(68, 10).ToUpper());
		Options.OnKeyUpdate(message.Substring(0, 16).CompareTo("0000000000000000") != 0 ? message.Substring(0, 16).ToUpper() : "", message.Substring(16, 10).ToUpper());
		Source.HandleInput(message.Substring(26, 16).CompareTo("0000000000000000") != 0 ? message.Substring(26, 16).ToUpper() : "", message.Substring(42, 10).ToUpper());
		LockStatus = message.Substring(130, 2);
		// Above 19 received bytes the handler fires only on a change into "01", tracked in
		// Payload; otherwise it fires on every "01" frame.
		if (receivedBytes > 19)
		{
			if (LockStatus.CompareTo("01") != 0 || !Options.IsKeyLoaded)
			{
				Payload = LockStatus;
				return;
			}
			if (configured || receivedHandler == null)
			{
				return;
			}
			if (Payload != null && Payload.CompareTo(LockStatus) == 0)
			{
				return;
			}
			receivedHandler.Invoke(this, new MessageEventArgs("", "", StatusCode.Sent));
			Payload = LockStatus;
		}
		else
		{
			if (LockStatus.CompareTo("01") != 0 || !Options.IsKeyLoaded || configured || receivedHandler == null)
			{
				return;
			}
			receivedHandler.Invoke(this, new MessageEventArgs("", "", StatusCode.Sent));
		}
	}

	public void RequestAllStatuses()
	{
		Options.OnKeyUpdate("", "0000000000");
		Source.HandleInput("", "0000000000");
		Parser.SetStatus("", "0000000000");
		Monitor.Apply("", "0000000000");
		Writer.Apply("", "0000000000");
		// A nonzero error code is reported once as Dequeued, then reset to zero.
		if (GetErrorCode() == 0)
		{
			return;
		}
		if (receivedHandler != null)
		{
			receivedHandler.Invoke(this, new MessageEventArgs("Lukko poistui ", "", StatusCode.Dequeued));
		}
		SetErrorCode(0);
	}

	public ValueErrorScope<string> SendCommand(string command, int argument)
	{
		return ReadResponse(command, argument, 600);
	}
}
