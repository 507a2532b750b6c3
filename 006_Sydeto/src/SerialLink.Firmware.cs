/*
 * Uploads firmware over the serial link by sending each text line as a command-13 packet, and also
 * holds the link's error-text lookup, logging and thread-safe event accessors. UploadFirmware
 * splits the text, calls SendPacket once per line and reports progress through LogAsync, which
 * runs each message on a new thread. SendPacket builds an STX/ETX-wrapped hex frame with a length
 * field, the link label, a UTC timestamp, a per-packet counter kept in dataBits and a CRC-16, then
 * passes it to ExchangeFrame or Envelope. The event accessors add and remove handlers on shared
 * delegate fields; ApplyChange invokes one of these, logSink.
 */
using System;
using System.Resources;
using System.Threading;
using Sydeto.P10if.Properties;

public partial class SerialLink : EventSourceBase, IDisposable
{
	/// <summary>
	/// Sends each line of firmware as one command-13 packet and retries a failed line once. A second
	/// failure stops the upload, and the returned result is that failed send. remainingBlocks is decremented
	/// once per line, not per attempt.
	/// </summary>
	public ValueErrorScope<string> UploadFirmware(string firmware, ref int remainingBlocks)
	{
		string[] array = null;
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		DateTime now = DateTime.Now;
		// num counts lines started and is passed, 1-based, to the deleted callback. num2 is the
		// index of the line being sent and ends as the count of lines that went through, which the
		// closing check and the log lines use.
		int num = 0;
		int num2 = 0;
		if (!IsPortOpen())
		{
			// The port check comes before any splitting, so on a closed port array stays null,
			// nothing is sent, num2 stays 0, and code 307 reaches the failure log below.
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
		}
		else
		{
			// Dropping CR lets CRLF and LF input split into the same lines. An empty firmware still
			// yields one empty line, which is sent.
			array = firmware.Replace("\r", "").Split('\n');
			num = 0;
			this.LogAsync(this, ReportField.Field0, string.Format("Lähetän koodin: {0} lohkoa", firmware.Length));
			Console.WriteLine(string.Format("Sending client FW: {0} blocks", firmware.Length));
			while (num2 < array.Length)
			{
				remainingBlocks--;
				num++;
				// The callback fires once per line, before the first attempt, so a retried line
				// does not report its number twice.
				if (deleted != null)
				{
					deleted(num.ToString());
				}
				result = SendPacket("13", array[num2], 25, false);
				if (result.HasError())
				{
					result = SendPacket("13", array[num2], 25, false);
					if (result.HasError())
					{
						break;
					}
				}
				num2++;
			}
			// This is reached only when every line was sent. Up to the first 26 characters of the
			// last line are then sent as one closing packet.
			if (num2 == array.Length)
			{
				// Math.Min keeps Substring in range for lines shorter than 26 characters. For
				// example, firmware ending in "\n" splits with a final empty line, so that empty
				// line is sent in the loop and the closing packet carries an empty payload with
				// length field "000f".
				result = SendPacket("13", array[num2 - 1].Substring(0, Math.Min(26, array[num2 - 1].Length)), 25);
			}
		}
		// Elapsed time runs from method entry, so it includes the closed-port case and every
		// retry.
		TimeSpan timeSpan = DateTime.Now - now;
		this.LogAsync(this, ReportField.Field0, string.Format("Jäi lähettämättä {0} lohkoa Aikaa kului: {1}", firmware.Length - num2, timeSpan));
		this.LogAsync(this, ReportField.Field0, string.Format("{0} blocks failed. Time used for download: {1}", firmware.Length - num2, timeSpan));
		// Success is judged on result alone: after a full upload that is the closing packet's
		// result, so a line that failed once and passed on retry counts as no error.
		if (!result.HasError())
		{
			this.LogAsync(this, ReportField.Field0, "Firmwaren lataus onnistui");
			Console.WriteLine("Firmware download succeed");
		}
		else
		{
			// The code is printed in hex without padding; for example, 307 appears as 0x133.
			this.LogAsync(this, ReportField.Field0, string.Format("Firmwaren lataus epäonnistui,virhekoodi 0x{0}:{1}", Convert.ToString(result.Error.Code, 16), result.Error.Message));
			Console.WriteLine(string.Format("Firmware download failed,error code 0x{0}:{1}", Convert.ToString(result.Error.Code, 16), result.Error.Message));
		}
		return result;
	}
	/// <summary>
	/// The frame is STX, then lowercase hex text: length, command, the fixed "00", the label ("fe"
	/// when Label is null), a UTC timestamp, an eight-digit counter and the payload, followed by
	/// four CRC digits and ETX.
	/// </summary>
	public ValueErrorScope<string> SendPacket(string command, string payloadHex, int timeout, bool noReply = false)
	{
		string text = "";
		string text2 = "00";
		string text3 = "";
		string text4 = "";
		string text5 = "";
		string text6 = Label;
		if (text6 == null)
		{
			text6 = "fe";
		}
		text3 = text6;
		text4 = EventSourceBase.FormatTimestamp(DateTime.UtcNow);
		// dataBits is the shared packet counter: each call increments it once, writes it as eight
		// hex digits and passes the same value on. Past int.MaxValue, default unchecked arithmetic
		// wraps it negative, and X8 then prints the two's-complement form, such as -1 as
		// "ffffffff" after lowering.
		int num = dataBits + 1;
		dataBits = num;
		text5 = num.ToString("X8").Trim();
		string text7 = null;
		command = command.ToLower();
		payloadHex = payloadHex.ToLower();
		byte[] array = new byte[3];
		// The length field counts bytes. Each byte is two hex characters, so payloadHex must have even
		// length. For example, a 40-character payload gives 15 + 20 = 35, written as "0023".
		double num2 = 15.0 + payloadHex.Length / 2.0;
		text7 = num2.ToString();
		uint num3 = Convert.ToUInt32(text7);
		text7 = num3.ToString("X4").Trim();
		text7 = text7.ToLower();
		text = text7 + command + text2 + text3 + text4 + text5 + payloadHex;
		text = text.ToLower();
		// The CRC-16 covers the UTF-8 bytes of the text from the length field through the payload,
		// so STX, ETX and the CRC are outside it. The next two lines append array[1] before
		// array[0].
		HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(text)), array, 0, 2);
		// PadLeft keeps a byte below 0x10 at two digits, such as 0x0a as "0a".
		text += Convert.ToString(array[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
		text += Convert.ToString(array[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
		text += "\u0003";
		text = "\u0002" + text;
		// Only firmware packets go through ExchangeFrame, with the fixed 2400. Every other command
		// goes through Envelope.
		if (command == "13")
		{
			return ExchangeFrame(text, dataBits, 2400, noReply);
		}
		return Envelope(text, dataBits, noReply);
	}
	/// <summary>
	/// Looks up the resource named "virhe" plus the code, such as "virhe307". ResourceManager
	/// returns null for a missing key, and both catch blocks also turn a failed lookup into null,
	/// so callers must test for null.
	/// </summary>
	public static string GetErrorMessage(int code)
	{
		string name = "virhe" + code;
		try
		{
			return Resources.ResourceManager.GetString(name);
		}
		catch (MissingManifestResourceException ex)
		{
			_ = ex.Message;
			return null;
		}
		catch (Exception ex2)
		{
			ex2.ToString();
			return null;
		}
	}
	/// <summary>
	/// Puts the error text in the result's Value, not its Error, and uses an empty string when the
	/// lookup yields null twice; the result carries no error.
	/// </summary>
	public static ValueErrorScope<string> BuildResult(int code)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		string text = DeviceFrameArgs.GetErrorMessage(code);
		if (text == null)
		{
			text = DeviceFrameArgs.GetErrorMessage(code);
		}
		if (text != null)
		{
			result.Value = text;
		}
		else
		{
			result.Value = "";
		}
		return result;
	}
	/// <summary>
	/// As EventHub.DispatchCommand for the fields this link raises: the default field's text goes to
	/// the message handler; Field20 (link lost) has no handler, as in the hub.
	/// </summary>
	internal void ApplyChange(object sender, ReportField field, string value)
	{
		if (field == default(ReportField) && logSink != null)
		{
			logSink(value);
		}
	}

	/// <summary>
	/// Each message runs PageLoadRequest.Load on its own new thread, so the call returns at once
	/// and this code does not fix the order in which messages arrive.
	/// </summary>
	public void LogAsync(object sender, ReportField field, string message)
	{
		new Thread(new PageLoadRequest(this, field, message).Load).Start();
	}

	/// <summary>
	/// Handlers are added without a lock: each pass combines the handler into a snapshot of
	/// changeInfo and stores the result only if the field still holds that snapshot. Otherwise
	/// CompareExchange returns the newer list and the loop retries with it. The events below repeat
	/// this on their own fields.
	/// </summary>
	public event EventSourceBase.ChangeHandler3 StatusChanged2
	{
		add
		{
			EventSourceBase.ChangeHandler3 previous;
			EventSourceBase.ChangeHandler3 current = changeInfo;
			do
			{
				previous = current;
				EventSourceBase.ChangeHandler3 updated = (EventSourceBase.ChangeHandler3)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref changeInfo, updated, previous);
			}
			while (current != previous);
		}
		remove
		{
			EventSourceBase.ChangeHandler3 previous;
			EventSourceBase.ChangeHandler3 current = changeInfo;
			do
			{
				previous = current;
				EventSourceBase.ChangeHandler3 updated = (EventSourceBase.ChangeHandler3)Delegate.Remove(previous, value);
				current = Interlocked.CompareExchange(ref changeInfo, updated, previous);
			}
			while (current != previous);
		}
	}

	public event EventSourceBase.ChangeArgs ProgressChanged2
	{
		add
		{
			EventSourceBase.ChangeArgs previous;
			EventSourceBase.ChangeArgs current = changeArgs;
			do
			{
				previous = current;
				EventSourceBase.ChangeArgs updated = (EventSourceBase.ChangeArgs)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref changeArgs, updated, previous);
			}
			while (current != previous);
		}
		remove
		{
			EventSourceBase.ChangeArgs previous;
			EventSourceBase.ChangeArgs current = changeArgs;
			do
			{
				previous = current;
				EventSourceBase.ChangeArgs updated = (EventSourceBase.ChangeArgs)Delegate.Remove(previous, value);
				current = Interlocked.CompareExchange(ref changeArgs, updated, previous);
			}
			while (current != previous);
		}
	}

	public event EventSourceBase.CancelHandler ErrorRaised2
	{
		add
		{
			EventSourceBase.CancelHandler previous;
			EventSourceBase.CancelHandler current = errorRaised;
			do
			{
				previous = current;
				EventSourceBase.CancelHandler updated = (EventSourceBase.CancelHandler)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref errorRaised, updated, previous);
			}
			while (current != previous);
		}
		remove
		{
			EventSourceBase.CancelHandler previous;
			EventSourceBase.CancelHandler current = errorRaised;
			do
			{
				previous = current;
				EventSourceBase.CancelHandler updated = (EventSourceBase.CancelHandler)Delegate.Remove(previous, value);
				current = Interlocked.CompareExchange(ref errorRaised, updated, previous);
			}
			while (current != previous);
		}
	}

	/// <summary>
	/// These handlers fill logSink, which ApplyChange invokes for the default field.
	/// </summary>
	public event EventSourceBase.MessageHandler MessageReceived2
	{
		add
		{
			EventSourceBase.MessageHandler previous;
			EventSourceBase.MessageHandler current = logSink;
			do
			{
				previous = current;
				EventSourceBase.MessageHandler updated = (EventSourceBase.MessageHandler)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref logSink, updated, previous);
			}
			while (current != previous);
		}
		remove
		{
			EventSourceBase.MessageHandler previous;
			EventSourceBase.MessageHandler current = logSink;
			do
			{
				previous = current;
				EventSourceBase.MessageHandler updated = (EventSourceBase.MessageHandler)Delegate.Remove(previous, value);
				current = Interlocked.CompareExchange(ref logSink, updated, previous);
			}
			while (current != previous);
		}
	}

	public event EventSourceBase.CompletedHandler Completed
	{
		add
		{
			EventSourceBase.CompletedHandler previous;
			EventSourceBase.CompletedHandler current = completed;
			do
			{
				previous = current;
				EventSourceBase.CompletedHandler updated = (EventSourceBase.CompletedHandler)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref completed, updated, previous);
			}
			while (current != previous);
		}
		// Removing a handler that is not in the list leaves it unchanged, so the exchange succeeds
		// at once and the loop ends.
		remove
		{
			EventSourceBase.CompletedHandler previous;
			EventSourceBase.CompletedHandler current = completed;
			do
			{
				previous = current;
				EventSourceBase.CompletedHandler updated = (EventSourceBase.CompletedHandler)Delegate.Remove(previous, value);
				current = Interlocked.CompareExchange(ref completed, updated, previous);
			}
			while (current != previous);
		}
	}
}
