/*
 * Drives a fob over a serial link or a parent session. ProcessFobSession waits for the line,
 * probes it with command "10" while trying fob kinds in turn, then reads creation time, owner and
 * notes from fixed hex offsets in the reply. The other public methods each send one command
 * through BuildFramedRequest or BuildSignedRequest and return its ValueErrorScope. SendChunkedData
 * wraps data with BuildPacket, which bumps the shared RequestCounter and appends a CRC-16, then
 * sends the packet in 1400-char pieces. Waits use Thread.Sleep, so calls block the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Sydeto.P10if;

	public partial class FobController : EventSourceBase, IDisposable
	{
		public ValueErrorScope<string> ProcessFobSession()
		{
			ValueErrorScope<string> result = new ValueErrorScope<string>();
			string errorText;
			try
			{
				// With no parent session, context or session and a closed port, there is nothing
				// to talk to, so the controller is marked not running and an empty value is
				// returned without sending.
				if (ParentSession == null && !serialPort.IsOpen && context == null && Session == null)
				{
					SetIsRunning(false);
					result.Value = "";
				}
				else
				{
					// Waits at most five seconds, one second per try, for CTS; the loop ends early
					// once CTS is held or the port is gone. If CTS is still not held afterwards,
					// flow control switches to XOnXOff.
					if (ParentSession == null && context == null && Session == null && serialPort != null && serialPort.IsOpen && !serialPort.CtsHolding)
					{
						for (int attempt = 0; attempt < 5; attempt++)
						{
							Pause(1000);
							if (serialPort == null || (serialPort.IsOpen && serialPort.CtsHolding))
							{
								break;
							}
						}
					}
					if (ParentSession == null && context == null && Session == null && serialPort != null && serialPort.IsOpen && !serialPort.CtsHolding)
					{
						serialPort.Handshake = Handshake.XOnXOff;
					}
					result = BuildFramedRequest("10", "", 10, false);
					if (!result.HasError())
					{
						isDisposed = true;
					}
					else if (result.Error.Code == 4363)
					{
						// Error 4363 makes the probe repeat with Kind set to KeyFob, then
						// AdminFob, then FobTester, stopping at the first kind that gets another
						// result.
						Kind = eFobType.KeyFob;
						result = BuildFramedRequest("10", "", 10, false);
					}
					if (result.Error.Code == 4363)
					{
						Kind = eFobType.AdminFob;
						result = BuildFramedRequest("10", "", 10, false);
					}
					if (result.Error.Code == 4363)
					{
						Kind = eFobType.FobTester;
						result = BuildFramedRequest("10", "", 10, false);
					}
					if (!result.HasError())
					{
						isDisposed = true;
					}
				}
			}
			catch (IOException ex)
			{
				// I/O and adapter faults are reported as code -1 with the full exception text; the
				// parsing below still runs on whatever Value holds.
				errorText = ex.ToString();
				result.Error.Report(-1, errorText);
			}
			catch (AdapterException ex2)
			{
				errorText = ex2.ToString();
				result.Error.Report(-1, errorText);
			}
			// The first 24 chars are a header whose chars 8 to 15 hold the creation time; the body
			// after them is parsed and read by fixed offsets.
			if (result.Value == null || result.Value.Length <= 24)
			{
				return result;
			}
			// Notes default to eight zeros and are replaced only for a KeyFob body longer than 84
			// chars, taking chars 84 to 91.
			Notes = "00000000";
			ParseFrame(result.Value.Substring(24));
			Created = EventSourceBase.HexToDateTime(result.Value.Substring(8, 8));
			string data = result.Value.Substring(24);
			bool extendedType = GetFobType() == eFobType.C5 || GetFobType() == eFobType.D5 || GetFobType() == eFobType.D5i || GetFobType() == eFobType.D5R || GetFobType() == eFobType.C5R;
			// C5, D5, D5i, D5R and C5R bodies of at least 104 chars give both Created and Owner
			// from chars 96 to 103, replacing the header time; K5 bodies over 64 chars use chars
			// 64 to 71.
			if (extendedType && data.Length >= 104)
			{
				Created = EventSourceBase.HexToDateTime(data.Substring(96, 8));
				Owner = data.Substring(96, 8);
			}
			else if (GetFobType() == eFobType.K5 && data.Length > 64)
			{
				Created = EventSourceBase.HexToDateTime(data.Substring(64, 8));
				Owner = data.Substring(64, 8);
			}
			if (GetFobType() == eFobType.KeyFob && data.Length > 84)
			{
				Notes = data.Substring(84, 8);
			}
			return result;
		}

		public ValueErrorScope<string> BuildDeviceInfoRequest(LookupMode mode)
		{
			return BuildFramedRequest("08", "", 25, false);
		}

		public ValueErrorScope<string> RequestSerialNumber()
		{
			return BuildFramedRequest("09", "", 25, false);
		}

		public ValueErrorScope<string> SendCardNumber(string cardNumber)
		{
			ValueErrorScope<string> result = new ValueErrorScope<string>();
			if (!IsConnected())
			{
				result.Error.Report(307, ErrorMessages.GetErrorMessage(307));
				return result;
			}
			result = BuildFramedRequest("04", cardNumber, 25, false);
			return result;
		}

		public ValueErrorScope<string> SendConfigBlock(string part1, string part2, string part3, string part4, string part5, string part6 = "")
		{
			ValueErrorScope<string> result = new ValueErrorScope<string>();
			if (!IsConnected() || DeviceId == null)
			{
				result.Error.Report(423, ErrorMessages.GetErrorMessage(423));
				return result;
			}
			// On error 4108, BuildAuthToken runs and the request is signed and sent once more;
			// only the second attempt's result is returned.
			result = BuildSignedRequest("81", part1 + part2 + part3 + part4 + part5 + part6, 25);
			if (result.Error.Code == 4108)
			{
				result = BuildAuthToken();
				result = BuildSignedRequest("81", part1 + part2 + part3 + part4 + part5 + part6, 25);
			}
			return result;
		}

		public ValueErrorScope<string> SendLockCommand(string command)
		{
			ValueErrorScope<string> result = new ValueErrorScope<string>();
			if (!IsConnected())
			{
				result.Error.Report(423, ErrorMessages.GetErrorMessage(423));
				return result;
			}
			result = BuildFramedRequest("95", command, 149, false);
			return result;
		}

		public ValueErrorScope<string> SendFobAssignment(string fobId, int slot)
		{
			ValueErrorScope<string> result = new ValueErrorScope<string>();
			if (!IsConnected())
			{
				result.Error.Report(423, ErrorMessages.GetErrorMessage(423));
				return result;
			}
			// The slot becomes two uppercase hex digits ahead of the fob id, e.g. slot 10 gives
			// "0A"; 300 ("12C") keeps only "12". Replies longer than 160 chars go through Decode.
			result = BuildFramedRequest("82", slot.ToString("X02").ToUpper().Substring(0, 2) + fobId, 130, false);
			if (!result.HasError() && result.Value != null && result.Value.Length > 160)
			{
				result = Decode(result.Value);
			}
			return result;
		}

		public ValueErrorScope<string> SendChunkedData(string data)
		{
			ChunkState state = new ChunkState();
			ValueErrorScope<string> result = new ValueErrorScope<string>();
			state.Content = BuildPacket(data);
			// Chunk count rounds up: a 3000-char packet gives (3000+1399)/1400 = 3 chunks of 1400,
			// 1400 and 200 chars.
			List<string> chunks = Enumerable.Range(0, (state.Content.Length + 1400 - 1) / 1400).Select(state.GetChunk).ToList();
			int count = chunks.Count;
			for (int i = 0; i < count; i++)
			{
				string chunk = chunks[i];
				// Each frame starts with packet bytes, chunk bytes, chunk count and zero-based
				// index as 4-digit hex; chunk 0 above gives "05DC", "02BC", "0003", "0000".
				string frame = (state.Content.Length / 2).ToString("X04")
					+ (chunk.Length / 2).ToString("X04")
					+ count.ToString("X04")
					+ i.ToString("X04")
					+ chunk;
				ValueErrorScope<string> response = BuildFramedRequest("33", frame, 25, false);
				result.Value += response.Value;
				// Replies are concatenated; when PropagateTo returns true, sending stops and the
				// replies gathered so far are kept.
				if (response.PropagateTo(result.Error))
				{
					return result;
				}
			}
			return result;
		}

		private string BuildPacket(string data)
		{
			string reserved = "00";
			int typeCode = (int)GetFobType();
			string typeField = "20" + typeCode.ToString("X2");
			string timestamp = EventSourceBase.FormatTimestamp(DateTime.UtcNow);
			int counter = ++RequestCounter;
			string sequence = counter.ToString("X8").Trim();
			string command = "95".ToLower();
			string payload = data.ToLower();
			byte[] checksum = new byte[3];
			// The length field is 32 plus the payload chars as four lowercase hex digits, e.g. a
			// 10-char payload gives 42, "002a".
			int length = 32 + payload.Length;
			string lengthText = length.ToString();
			uint lengthValue = Convert.ToUInt32(lengthText);
			lengthText = lengthValue.ToString("X4").Trim();
			lengthText = lengthText.ToLower();
			string packet = (lengthText + command + reserved + typeField + timestamp + sequence + payload).ToLower();
			// The CRC-16 covers the UTF-8 bytes of the lowercased packet and is appended as two
			// hex chars from checksum byte 1, then byte 0.
			HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(packet)), checksum, 0, 2);
			string high = Convert.ToString(checksum[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
			string low = Convert.ToString(checksum[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
			return packet + high + low;
		}

		private void Pause(int milliseconds)
		{
			Thread.Sleep(milliseconds);
		}

		/// <summary>
		/// Holds the packet SendChunkedData splits; chunk i is the i-th run of 1400 chars, the last
		/// one shorter.
		/// </summary>
		private sealed class ChunkState
		{
			public string Content;

			public string GetChunk(int index)
			{
				int start = index * 1400;
				return Content.Substring(start, Math.Min(1400, Content.Length - start));
			}
		}
	}
