// A plain stand-in for the programming device (the key reader at the other end of FobController's
// serial port), not a rebuilt device. It sits behind ClientMessage, the seam through which
// FobController writes its telegrams (LoadAsync) and hears the device's notices (ProcessBuffer).
// It reads each telegram as FobController frames it (STX, length, command, send and fob fields,
// timestamp, counter, payload, CRC-16, ETX) and answers in the layout ParseMessage reads, echoing
// the counter: a reply of the command's type where there is something to read back, then an
// acknowledgement whose status is "0000", or CrcErrorCode when the telegram's CRC is wrong, or
// NoKeyErrorCode when it is for a key and none is held. Its answers come from its own identity and
// the held key's (serial number, fob type), given at set-up, and from what was written to them.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Sydeto.P10if;

namespace Sydeto.DeviceStandIn;

public class ProgrammingDeviceStandIn : ClientMessage
{
	private readonly object sync = new object();
	private readonly List<EventHandler<NoticeEventArgs>> handlers = new List<EventHandler<NoticeEventArgs>>();
	private readonly Unit device;
	private readonly Dictionary<long, Unit> knownKeys = new Dictionary<long, Unit>();
	private Unit key;

	public ProgrammingDeviceStandIn(long serialNumber, eFobType fobType = eFobType.AdminFob)
	{
		device = new Unit(serialNumber, fobType);
		// The programming key itself is ready (134, ConnectionSession.TryReset).
		device.Status = 134;
	}

	/// <summary>
	/// "TTEE" as ErrorMessages reads it: the device's fob type, then the error.
	/// </summary>
	public int CrcErrorCode => ((int)device.FobType << 8) | 0x01;

	/// <summary>
	/// The answer to a telegram for the held key when none is held.
	/// </summary>
	public int NoKeyErrorCode => ((int)device.FobType << 8) | 0x02;

	public bool IsReady() => true;

	public void AddStatusHandler(EventHandler<NoticeEventArgs> handler)
	{
		lock (sync)
		{
			handlers.Add(handler);
		}
	}

	public void RemoveStatusHandler(EventHandler<NoticeEventArgs> handler)
	{
		lock (sync)
		{
			handlers.Remove(handler);
		}
	}

	/// <summary>
	/// A key is held to the device: the device reports it (event "02", as FobController.HandleFobEvent
	/// reads it: version at 34, fob type at 38, tag at 40, label from 42). A key held before keeps
	/// what was written to it.
	/// </summary>
	public void HoldKey(long serialNumber, eFobType fobType)
	{
		lock (sync)
		{
			if (!knownKeys.TryGetValue(serialNumber, out key))
			{
				key = new Unit(serialNumber, fobType);
				key.Status = 130;
				knownKeys[serialNumber] = key;
			}
		}
		string label = serialNumber.ToString("x8");
		string payload = "02" + (serialNumber & 0xffffff).ToString("x6") + "00" + key.Version.ToString("x4") + ((int)fobType).ToString("x2") + key.Tag + (label.Length / 2).ToString("x2") + label;
		Notify(Frame("01", "00", device, 0, payload));
	}

	/// <summary>
	/// The key is taken away (event "03").
	/// </summary>
	public void RemoveKey()
	{
		key = null;
		Notify(Frame("01", "00", device, 0, "03"));
	}

	public Task LoadAsync(string value)
	{
		int start = value.IndexOf('\u0002');
		int end = value.IndexOf('\u0003', start + 1);
		if (start < 0 || end < 0)
		{
			return Task.CompletedTask;
		}
		string telegram = value.Substring(start + 1, end - start - 1).ToLower();
		// Length 4, command 2, send field 2, fob field 4, timestamp 8, counter 8, payload, CRC 4.
		if (telegram.Length < 32)
		{
			return Task.CompletedTask;
		}
		string command = telegram.Substring(4, 2);
		string sendField = telegram.Substring(6, 2);
		int counter = Convert.ToInt32(telegram.Substring(20, 8), 16);
		string payload = telegram.Substring(28, telegram.Length - 32);
		Unit heldKey = key;
		// "40" and "c0" go on to the held key, "00" and "80" stay with the device.
		Unit target = sendField == "40" || sendField == "c0" ? heldKey : device;
		ushort crc = Convert.ToUInt16(telegram.Substring(telegram.Length - 4), 16);
		bool intact = Convert.ToInt32(telegram.Substring(0, 4), 16) == telegram.Length
			&& crc == Crc16.ComputeCrc16(Encoding.UTF8.GetBytes(telegram.Substring(0, telegram.Length - 4)));
		if (!intact)
		{
			Notify(Frame("19", sendField, device, counter, CrcErrorCode.ToString("x4")));
			return Task.CompletedTask;
		}
		// Command 82 hands a packet to the held key, led by the key's type (FobController.SendFobAssignment).
		if (command == "82" && target == device)
		{
			target = heldKey;
			payload = payload.Substring(Math.Min(2, payload.Length));
		}
		if (target == null)
		{
			// No key is held: the device says so.
			Notify(Frame("19", sendField, device, counter, NoKeyErrorCode.ToString("x4")));
			return Task.CompletedTask;
		}
		string reply = null;
		if (command == "10")
		{
			reply = target.Identity(target == device ? heldKey : null);
		}
		else if (payload.Length > 0)
		{
			target.LastWritten[command] = payload;
			if (target == heldKey)
			{
				// Data written to a key programs it: it then reports itself ready (134) and in use.
				heldKey.Status = 134;
				heldKey.Tag = "01";
			}
		}
		else if (target.LastWritten.TryGetValue(command, out string written))
		{
			reply = written;
		}
		string answer = reply == null ? "" : Frame(command, sendField, target, counter, reply);
		Notify(answer + Frame("19", sendField, target, counter, "0000"));
		return Task.CompletedTask;
	}

	// STX, length, type, send field, fob field, timestamp, counter, payload, CRC-16, ETX; the length
	// counts the characters between STX and ETX, and the CRC covers those before it, as
	// FobController.ParseMessage checks them.
	private static string Frame(string type, string sendField, Unit unit, int counter, string payload)
	{
		string message = type + sendField + "20" + ((int)unit.FobType).ToString("x2") + EventSourceBase.FormatTimestamp(DateTime.UtcNow) + counter.ToString("x8") + payload;
		string text = (message.Length + 8).ToString("x4") + message.ToLower();
		return "\u0002" + text + Crc16.ComputeCrc16(Encoding.UTF8.GetBytes(text)).ToString("x4") + "\u0003";
	}

	private void Notify(string frames)
	{
		EventHandler<NoticeEventArgs>[] current;
		lock (sync)
		{
			current = handlers.ToArray();
		}
		foreach (EventHandler<NoticeEventArgs> handler in current)
		{
			handler(this, new NoticeEventArgs { Message = frames });
		}
	}

	private class Unit
	{
		public Unit(long serialNumber, eFobType fobType)
		{
			SerialNumber = serialNumber;
			FobType = fobType;
		}

		public long SerialNumber { get; }

		public eFobType FobType { get; }

		public int Version { get; } = 1;

		public int Status { get; set; }

		public string Tag { get; set; } = "00";

		public Dictionary<string, string> LastWritten { get; } = new Dictionary<string, string>();

		// The 96 characters FobController.ParseFrame reads after the header: version 0-3, fob type
		// 4-5, serial number 8-15, tag 32-33, status 34-35, no level 44-49, the held key's type
		// 72-73, model text 74-83.
		public string Identity(Unit heldKey)
		{
			StringBuilder data = new StringBuilder();
			data.Append(Version.ToString("x4")).Append(((int)FobType).ToString("x2")).Append("00");
			data.Append(SerialNumber.ToString("x8")).Append('0', 16).Append(Tag).Append(Status.ToString("x2"));
			data.Append('0', 8).Append("ffffff").Append('0', 22);
			data.Append(heldKey == null ? "00" : ((int)heldKey.FobType).ToString("x2"));
			data.Append(Convert.ToHexString(Encoding.ASCII.GetBytes(FobType.ToString().PadRight(5, '0').Substring(0, 5))).ToLower());
			data.Append('0', 12);
			return data.ToString();
		}
	}
}
