/*
 * Builds hex-text packets for a framed link and turns incoming text into checked messages.
 * BuildPacket writes fixed-width hex fields, passes the packet to ResolveFrame, and splices the
 * body it returns behind a rebuilt header. The request helpers call BuildFramedRequest and cut
 * fixed offsets out of its result, and the Check methods pass straight to currentSession. On
 * receive, ProcessBuffer appends text to pendingBuffer under bufferLock and cuts out
 * STX/ETX-delimited frames. ParseMessage checks each frame's length and CRC, then stores replies
 * in ownerId or authToken or raises events through StartWorker.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

public partial class FobController : EventSourceBase, IDisposable
{
	/// <summary>
	/// Returns early with any error from ParseFields or ResolveFrame; otherwise the value is the
	/// whole packet, lowercased.
	/// </summary>
	public ValueErrorScope<string> BuildPacket(byte packetType, byte flags, string command, long sourceId, int sequence, int counter, int targetId, string fields, string prefix, string items, short option, string field1, string field2, string field3, string field4, string field5, string records, string recordFlag, string codes = "", string label = "")
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		int fieldCount = 0;
		int fieldIndex = 0;
		string lengthHex = "0000";
		string packet = null;
		string frameFlag = null;
		string frameHeader = null;
		result = ParseFields(command, packetType, flags, fields, ref fieldCount, "", ref fieldIndex, 2);
		if (result.HasError())
		{
			return result;
		}
		// Bit 0x80 of flags selects frame flag 01 for ResolveFrame; for example, flags 0x80 gives
		// frameFlag 01 and a flags field of 82.
		frameFlag = "00";
		if ((flags & 0x80) == 128)
		{
			frameFlag = "01";
		}
		// Each number is formatted as hex and cut to a fixed width so that the header offsets used
		// in the final assembly stay put.
		packet = packetType.ToString("X02").Substring(0, 2);
		packet = packet + (2 + flags).ToString("X02").Substring(0, 2);
		packet += command;
		packet += targetId.ToString("X08").Substring(0, 8);
		packet += sourceId.ToString("X08").Substring(0, 8);
		packet += sequence.ToString("X06").Substring(0, 6);
		packet += counter.ToString("X04").Substring(0, 4);
		// The option field exists only for type 1 and above. The final assembly keeps it only for
		// type 1 and writes FFFF in its place for every other type.
		if (packetType >= 1)
		{
			packet += option.ToString("X04").Substring(0, 4);
		}
		packet += prefix;
		packet += fieldCount.ToString("X02").Substring(0, 2);
		packet += fields;
		// Counts come from hex lengths: an item is 4 characters, so 12 characters of items give
		// count 03. A code takes 8 characters and a record takes 26.
		packet += (items.Length / 4).ToString("X02").Substring(0, 2);
		packet += items;
		if (packetType >= 1 && command == "12")
		{
			packet += (codes.Length / 8).ToString("X02").Substring(0, 2);
			packet += codes.ToLower();
			packet = packet + (records.Length / 26).ToString("X02").Substring(0, 2);
			packet += records.ToLower();
			// recordFlag must be a decimal integer string; int.Parse throws on anything else, and
			// nothing here catches it.
			packet = packet + int.Parse(recordFlag).ToString("X02").Substring(0, 2);
			if (label.Length > 0)
			{
				// The label is sent as UTF-8 bytes in hex behind a 4-digit byte count, so "ab"
				// gives two bytes and length 0002.
				string labelHex = HexCodec.ToHexString(Encoding.UTF8.GetBytes(label));
				packet += (labelHex.Length / 2).ToString("X04").Substring(0, 4);
				packet += labelHex;
			}
			else
			{
				packet += "0000";
			}
		}
		// ResolveFrame fills frameHeader and returns the body; a null or empty body is reported as
		// error 422.
		result = ResolveFrame(packet, ref frameHeader, frameFlag);
		if (result.HasError())
		{
			return result;
		}
		if (result.Value == null || result.Value.Length <= 0)
		{
			result.Error.Report(422, "Error in crypting Programming packet");
			return result;
		}
		string body = result.Value;
		// The length counts body bytes: 40 hex characters give 20, written as 0014.
		lengthHex = (body.Length / 2).ToString("X04").Substring(0, 4);
		if (packetType != 1)
		{
			result.Value = (packet.Substring(0, 14) + frameHeader + lengthHex + packet.Substring(14, 18) + "FFFF" + body).ToLower();
		}
		else
		{
			result.Value = (packet.Substring(0, 14) + frameHeader + lengthHex + packet.Substring(14, 22) + body).ToLower();
		}
		return result;
	}

	public ValueErrorScope<string> ExtractKey()
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		result = BuildFramedRequest("0c", "", 12, false);
		if (!result.HasError())
		{
			// Keeps the 8 characters starting at offset 22 of the result.
			result.Value = result.Value.Substring(22, 8);
		}
		return result;
	}

	public ValueErrorScope<bool> CheckPair(int first, int second)
	{
		return currentSession.CheckPrimaryItem(first, second);
	}

	public ValueErrorScope<bool> CheckIndexPair(int first, int second)
	{
		return currentSession.CheckSecondaryItem(first, second);
	}

	public ValueErrorScope<bool> CheckIndex(int index)
	{
		// Same as CheckIndexPair with the second argument fixed at 1.
		return currentSession.CheckSecondaryItem(index, 1);
	}

	public ValueErrorScope<RecordCache> WrapStore()
	{
		return new ValueErrorScope<RecordCache>
		{
			Value = currentSession
		};
	}

	public ArrayList CopyItemList(string filter)
	{
		// The clone is shallow: the list is new, but its elements are shared with the session.
		return (ArrayList)currentSession.Entries.Clone();
	}

	public ValueErrorScope<CardResponse> BuildDefaultResult(bool force)
	{
		// Always yields CardResponse.Failed and reports no error.
		return new ValueErrorScope<CardResponse>
		{
			Value = CardResponse.Failed
		};
	}

	public ValueErrorScope<string> TrimPacketHeader(int packetType, int index)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (index != 0)
		{
			// A non-zero index is sent as two lowercase hex digits, and the result is returned
			// untrimmed.
			result = BuildFramedRequest("30", index.ToString("x02"), 48, false);
			return result;
		}
		result = BuildFramedRequest("30", "00", 48, false);
		if (result.HasError())
		{
			return result;
		}
		// Type 16 drops 24 characters but needs at least 26, so a 24- or 25-character result
		// becomes empty. Other types drop 22 characters only when the result is longer than 21.
		if (packetType == 16)
		{
			if (result.Value.Length >= 26)
			{
				result.Value = result.Value.Substring(24);
			}
			else
			{
				result.Value = "";
			}
		}
		else if (result.Value.Length > 21)
		{
			result.Value = result.Value.Substring(22);
		}
		return result;
	}

	public int Priority
	{
		get
		{
			return 100;
		}
	}

	public bool PassThrough(bool value)
	{
		return value;
	}

	public ValueErrorScope<string> BuildFlagPacket(bool enabled)
	{
		return BuildFramedRequest("05", enabled ? "01" : "00", 25, false);
	}

	public ValueErrorScope<string> BuildStatusPacket()
	{
		return BuildFramedRequest("31", "", 31, false);
	}

	public void ProcessBuffer(string data)
	{
		bool pending = false;
		try
		{
			// The lock keeps chunks from concurrent calls joining pendingBuffer in order.
			lock (bufferLock)
			{
				int start = 0;
				int nextStart = 0;
				int end = 0;
				if (data.Length <= 0)
				{
					return;
				}
				pendingBuffer += data;
				pending = true;
				while (pending)
				{
					start = pendingBuffer.IndexOf('\u0002');
					if (start <= -1)
					{
						// Text without an STX stays in the buffer until a later call.
						pending = false;
						continue;
					}
					nextStart = pendingBuffer.IndexOf('\u0002', start + 1);
					end = pendingBuffer.IndexOf('\u0003', start);
					if (end == -1)
					{
						// With no ETX yet, the frame is incomplete and waits for more data.
						pending = false;
					}
					else if (nextStart == -1 || nextStart >= end)
					{
						string message = pendingBuffer.Substring(start + 1, end - start - 1);
						// The buffer advances before ParseMessage, so a message that makes it throw
						// is dropped and not parsed again on the next call.
						pendingBuffer = pendingBuffer.Substring(end + 1);
						ParseMessage(message);
					}
					else
					{
						// A second STX before the ETX abandons the first one. For example, STX AB
						// STX CD ETX keeps STX CD ETX and then parses CD.
						pendingBuffer = pendingBuffer.Substring(nextStart);
					}
				}
			}
		}
		catch (IOException)
		{
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// As EventHub.HandleFrame: the length field counts the frame's characters (the builders
	/// write 32 plus the payload), and the CRC-16 covers everything before the last four. The
	/// message handed on is the frame without length and CRC: type at 0-1, counter at 16-23,
	/// payload from 24. Type 25 (0x19) is an acknowledgement, kept in ownerId for the waiting
	/// request; type 26 (0x1a) is an event whose kind sits where EventHub reads it (22-23); every
	/// other message is a reply, kept in authToken, and type 1 is also handed on as event 42.
	/// </summary>
	private void ParseMessage(string frame)
	{
		// A valid frame needs at least the 4-digit length, the 4-digit CRC and a type, so shorter
		// text is ignored.
		if (frame.Length <= 6)
		{
			return;
		}
		int frameLength = Convert.ToInt32(frame.Substring(0, 4), 16);
		if (frameLength != frame.Length)
		{
			StartWorker(this, ColumnKind.Column0, string.Format("Uart viestin pituus Fail,oli {0} pitäisi olla {1}. Viesti= {2}", frame.Substring(0, 4), frame.Length.ToString("X4"), frame));
			return;
		}
		// The CRC is checked over the bytes HexCodec.GetUtf8Bytes gives for the text before the
		// last four characters.
		byte[] checkedData = HexCodec.GetUtf8Bytes(frame.Substring(0, frameLength - 4));
		ushort receivedCrc = Convert.ToUInt16(frame.Substring(frameLength - 4, 4), 16);
		uint computedCrc = Crc16.ComputeCrc16(checkedData);
		if (receivedCrc != computedCrc)
		{
			StartWorker(this, ColumnKind.Column0, string.Format("Uart viestin CRC Fail,oli {0} pitäisi olla {1}. Viesti= {2}", frame.Substring(frameLength - 4, 4), computedCrc.ToString("X4"), frame));
			return;
		}
		// This strips the length and the CRC; for example, a 40-character frame yields
		// Substring(4, 32).
		string message = frame.Substring(4, frameLength - 8);
		int messageType = Convert.ToInt32(message.Substring(0, 2), 16);
		switch (messageType)
		{
			case 25:
				ownerId = message;
				return;
			case 26:
				// An event shorter than 24 characters has no kind field and is dropped.
				if (message.Length < 24)
				{
					return;
				}
				switch (message.Substring(22, 2))
				{
					case "01":
						StartWorker(this, ColumnKind.Column53, message);
						return;
					case "04":
						StartWorker(this, ColumnKind.Column54, message);
						return;
					case "06":
						StartWorker(this, ColumnKind.Column55, message);
						return;
				}
				// Event kinds other than 01, 04 and 06 are ignored.
				return;
			case 1:
				authToken = message;
				StartWorker(this, ColumnKind.Column42, message);
				return;
			default:
				authToken = message;
				return;
		}
	}
}
