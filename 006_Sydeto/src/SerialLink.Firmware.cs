using System;
using System.Resources;
using System.Threading;
using Sydeto.P10if.Properties;

public partial class SerialLink : EventSourceBase, IDisposable
{
	/// <summary>
	/// Sends each line of A_0 as one command-13 packet and retries a failed line once. A second
	/// failure stops the upload, and the returned result is that failed send. A_1 is decremented
	/// once per line, not per attempt.
	/// </summary>
	public ValueErrorScope<string> UploadFirmware(string A_0, ref int A_1)
	{
		string[] array = null;
		ValueErrorScope<string> q6Var = new ValueErrorScope<string>();
		DateTime now = DateTime.Now;
		int num = 0;
		int num2 = 0;
		if (!IsPortOpen())
		{
			q6Var.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
		}
		else
		{
			// Dropping CR lets CRLF and LF input split into the same lines. An empty A_0 still
			// yields one empty line, which is sent.
			array = A_0.Replace("\r", "").Split('\n');
			num = 0;
			this.LogAsync(this, ReportField.Field0, string.Format("Lähetän koodin: {0} lohkoa", A_0.Length));
			Console.WriteLine(string.Format("Sending client FW: {0} blocks", A_0.Length));
			while (num2 < array.Length)
			{
				A_1--;
				num++;
				if (deleted != null)
				{
					// The listener receives the 1-based number of the line about to be sent.
					deleted(num.ToString());
				}
				q6Var = SendPacket("13", array[num2], 25, false);
				if (q6Var.HasError())
				{
					q6Var = SendPacket("13", array[num2], 25, false);
					if (q6Var.HasError())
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
				q6Var = SendPacket("13", array[num2 - 1].Substring(0, Math.Min(26, array[num2 - 1].Length)), 25);
			}
		}
		TimeSpan timeSpan = DateTime.Now - now;
		this.LogAsync(this, ReportField.Field0, string.Format("Jäi lähettämättä {0} lohkoa Aikaa kului: {1}", A_0.Length - num2, timeSpan));
		this.LogAsync(this, ReportField.Field0, string.Format("{0} blocks failed. Time used for download: {1}", A_0.Length - num2, timeSpan));
		if (!q6Var.HasError())
		{
			this.LogAsync(this, ReportField.Field0, "Firmwaren lataus onnistui");
			Console.WriteLine("Firmware download succeed");
		}
		else
		{
			this.LogAsync(this, ReportField.Field0, string.Format("Firmwaren lataus epäonnistui,virhekoodi 0x{0}:{1}", Convert.ToString(q6Var.Error.Code, 16), q6Var.Error.Message));
			Console.WriteLine(string.Format("Firmware download failed,error code 0x{0}:{1}", Convert.ToString(q6Var.Error.Code, 16), q6Var.Error.Message));
		}
		return q6Var;
	}
	public ValueErrorScope<string> SendPacket(string A_0, string A_1, int A_2, bool A_3 = false)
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
		// The sequence counter advances on every call, including retries, so no two frames share a
		// number.
		int num = dataBits + 1;
		dataBits = num;
		text5 = num.ToString("X8").Trim();
		string text7 = null;
		A_0 = A_0.ToLower();
		A_1 = A_1.ToLower();
		byte[] array = new byte[3];
		// The length field counts bytes. Each byte is two hex characters, so A_1 must have even
		// length. For example, a 40-character payload gives 15 + 20 = 35, written as "0023".
		double num2 = 15.0 + A_1.Length / 2.0;
		text7 = num2.ToString();
		uint num3 = Convert.ToUInt32(text7);
		text7 = num3.ToString("X4").Trim();
		text7 = text7.ToLower();
		// Field order is length, command, "00", label, timestamp, sequence, payload. The CRC is
		// computed over this exact lowercased text, so any change to the order or case alters the
		// checksum.
		text = text7 + A_0 + text2 + text3 + text4 + text5 + A_1;
		text = text.ToLower();
		HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(text)), array, 0, 2);
		// array[1] is appended before array[0], as two lowercase hex digits each.
		text += Convert.ToString(array[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
		text += Convert.ToString(array[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
		// The frame is wrapped in the ASCII STX (0x02) and ETX (0x03) control characters.
		text += "\u0003";
		text = "\u0002" + text;
		// Firmware blocks (command "13") go through ExchangeFrame; all other commands go through
		// Envelope.
		if (A_0 == "13")
		{
			return ExchangeFrame(text, dataBits, 2400, A_3);
		}
		return Envelope(text, dataBits, A_3);
	}
	/// <summary>
	/// Returns null for an unknown code or for any lookup failure, and never throws.
	/// </summary>
	public static string GetErrorMessage(int A_0)
	{
		string name = "virhe" + A_0;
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
	/// Value is never null; it is empty when no text exists for the code.
	/// </summary>
	public static ValueErrorScope<string> BuildResult(int A_0)
	{
		ValueErrorScope<string> q6Var = new ValueErrorScope<string>();
		string text = DeviceFrameArgs.GetErrorMessage(A_0);
		if (text == null)
		{
			text = DeviceFrameArgs.GetErrorMessage(A_0);
		}
		if (text != null)
		{
			q6Var.Value = text;
		}
		else
		{
			q6Var.Value = "";
		}
		return q6Var;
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

	public void LogAsync(object A_0, ReportField A_1, string A_2)
	{
		// Each message runs on its own thread, so listeners may receive messages out of order.
		new Thread(new PageLoadRequest(this, A_1, A_2).Load).Start();
	}

	public event EventSourceBase.ChangeHandler3 StatusChanged2
	{
		// This is a lock-free add. If another thread changes the field between the read and the
		// swap, the loop retries. The same pattern is used for every event below.
		add
		{
			EventSourceBase.ChangeHandler3 x;
			EventSourceBase.ChangeHandler3 x2 = changeInfo;
			do
			{
				x = x2;
				EventSourceBase.ChangeHandler3 value2 = (EventSourceBase.ChangeHandler3)Delegate.Combine(x, value);
				x2 = Interlocked.CompareExchange(ref changeInfo, value2, x);
			}
			while (x2 != x);
		}
		remove
		{
			EventSourceBase.ChangeHandler3 x;
			EventSourceBase.ChangeHandler3 x2 = changeInfo;
			do
			{
				x = x2;
				EventSourceBase.ChangeHandler3 value2 = (EventSourceBase.ChangeHandler3)Delegate.Remove(x, value);
				x2 = Interlocked.CompareExchange(ref changeInfo, value2, x);
			}
			while (x2 != x);
		}
	}

	public event EventSourceBase.ChangeArgs ProgressChanged2
	{
		add
		{
			EventSourceBase.ChangeArgs y;
			EventSourceBase.ChangeArgs y2 = changeArgs;
			do
			{
				y = y2;
				EventSourceBase.ChangeArgs value2 = (EventSourceBase.ChangeArgs)Delegate.Combine(y, value);
				y2 = Interlocked.CompareExchange(ref changeArgs, value2, y);
			}
			while (y2 != y);
		}
		remove
		{
			EventSourceBase.ChangeArgs y;
			EventSourceBase.ChangeArgs y2 = changeArgs;
			do
			{
				y = y2;
				EventSourceBase.ChangeArgs value2 = (EventSourceBase.ChangeArgs)Delegate.Remove(y, value);
				y2 = Interlocked.CompareExchange(ref changeArgs, value2, y);
			}
			while (y2 != y);
		}
	}

	public event EventSourceBase.CancelHandler ErrorRaised2
	{
		add
		{
			EventSourceBase.CancelHandler ab;
			EventSourceBase.CancelHandler ab2 = errorRaised;
			do
			{
				ab = ab2;
				EventSourceBase.CancelHandler value2 = (EventSourceBase.CancelHandler)Delegate.Combine(ab, value);
				ab2 = Interlocked.CompareExchange(ref errorRaised, value2, ab);
			}
			while (ab2 != ab);
		}
		remove
		{
			EventSourceBase.CancelHandler ab;
			EventSourceBase.CancelHandler ab2 = errorRaised;
			do
			{
				ab = ab2;
				EventSourceBase.CancelHandler value2 = (EventSourceBase.CancelHandler)Delegate.Remove(ab, value);
				ab2 = Interlocked.CompareExchange(ref errorRaised, value2, ab);
			}
			while (ab2 != ab);
		}
	}

	public event EventSourceBase.MessageHandler MessageReceived2
	{
		add
		{
			EventSourceBase.MessageHandler ah;
			EventSourceBase.MessageHandler ah2 = logSink;
			do
			{
				ah = ah2;
				EventSourceBase.MessageHandler value2 = (EventSourceBase.MessageHandler)Delegate.Combine(ah, value);
				ah2 = Interlocked.CompareExchange(ref logSink, value2, ah);
			}
			while (ah2 != ah);
		}
		remove
		{
			EventSourceBase.MessageHandler ah;
			EventSourceBase.MessageHandler ah2 = logSink;
			do
			{
				ah = ah2;
				EventSourceBase.MessageHandler value2 = (EventSourceBase.MessageHandler)Delegate.Remove(ah, value);
				ah2 = Interlocked.CompareExchange(ref logSink, value2, ah);
			}
			while (ah2 != ah);
		}
	}

	public event EventSourceBase.CompletedHandler Completed
	{
		add
		{
			EventSourceBase.CompletedHandler ado;
			EventSourceBase.CompletedHandler ado2 = completed;
			do
			{
				ado = ado2;
				EventSourceBase.CompletedHandler value2 = (EventSourceBase.CompletedHandler)Delegate.Combine(ado, value);
				ado2 = Interlocked.CompareExchange(ref completed, value2, ado);
			}
			while (ado2 != ado);
		}
		remove
		{
			EventSourceBase.CompletedHandler ado;
			EventSourceBase.CompletedHandler ado2 = completed;
			do
			{
				ado = ado2;
				EventSourceBase.CompletedHandler value2 = (EventSourceBase.CompletedHandler)Delegate.Remove(ado, value);
				ado2 = Interlocked.CompareExchange(ref completed, value2, ado);
			}
			while (ado2 != ado);
		}
	}
}
