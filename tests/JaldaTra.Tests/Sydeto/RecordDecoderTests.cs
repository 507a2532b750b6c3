using System.Linq;
using Xunit;

namespace JaldaTra.Tests.Sydeto;

public class RecordDecoderTests
{
	/// <summary>
	/// A hex line of zeros with the given fields written at their character offsets.
	/// </summary>
	private static string Line(int length, params (int At, string Hex)[] fields)
	{
		char[] line = new string('0', length).ToCharArray();
		foreach (var (at, hex) in fields)
			hex.CopyTo(0, line, at, hex.Length);
		return new string(line);
	}

	[Fact]
	public void FlagRecordsTakeModeAndLoggingFromTheirFlagBytesByVersion()
	{
		// Record64: serial at 0, attributes at 12, software version at 20, status flags at 46.
		RecordBase Key(string attributes, string version, string status) =>
			new Record64(Line(64, (0, "00002A"), (12, attributes), (20, version), (46, status)));

		var modeFromAttributes = Key("02", "5E", "81");
		Assert.Equal((42, RecordBase.ConfigMode.Value2, false), (modeFromAttributes.GetValue(), modeFromAttributes.GetMode(), modeFromAttributes.IsLoggingEnabled()));
		var modeFromStatus = Key("00", "5E", "01");
		Assert.Equal((RecordBase.ConfigMode.Value1, true), (modeFromStatus.GetMode(), modeFromStatus.IsLoggingEnabled()));
		// Before version 94 the log bit is not read; an all-ones status byte leaves the mode alone.
		Assert.True(Key("00", "3C", "81").IsLoggingEnabled());
		Assert.Equal(RecordBase.ConfigMode.Value0, Key("00", "5E", "FF").GetMode());
		Assert.Equal(0, new Record64(Line(63, (0, "00002A"))).GetValue());

		// Record84: a 16 character prefix is dropped; enabled is read from version 85 and the
		// priority only in the 72 character form.
		string body = Line(68, (2, "00002A"), (16, "000100"), (28, "55"), (56, "10"));
		var prefixed = new Record84(new string('F', 16) + body);
		Assert.Equal((42, 256, true, -1), (prefixed.GetValue(), prefixed.Level(), prefixed.IsEnabled(), prefixed.Priority()));
		var older = new Record84(Line(72, (2, "00002A"), (28, "54"), (56, "10"), (58, "07")));
		Assert.Equal((false, 7), (older.IsEnabled(), older.Priority()));
	}

	[Fact]
	public void ListRecordsReadTheirEntriesAndPairsByTaskAndVersion()
	{
		// ShortRecord, task 0x8F: the count at 156 gives 30 character entries from 160, numbered
		// down from the counter at 122. A flagged entry (0x8000) is dropped but still takes a number.
		string entry = Line(30, (0, "00000001"), (8, "00000002"), (16, "0000003C"), (24, "03"));
		string dropped = Line(30, (26, "8000"));
		var shortRecord = new ShortRecord(Line(164, (76, "01"), (80, "8F"), (122, "0000000A"), (156, "0003"))[..160] + entry + dropped + entry + "0000");
		Assert.Equal(new[] { 10, 8 }, shortRecord.Records.Cast<Entry>().Select(e => e.Column));
		Assert.Equal(new System.DateTime(2007, 1, 1, 0, 1, 0), shortRecord.Records.Cast<Entry>().First().Timestamp);
		Assert.Equal(254, shortRecord.GetLength());
		// Any other task reads no entries.
		Assert.Empty(new ShortRecord(Line(164, (80, "94"), (156, "0003")) + entry).Records);

		// LongRecord up to version 500: pair count at 208, pairs from 210, then the audit count and
		// 28 character entries for task 0x88.
		string pair = "00012A000F";
		string longEntry = Line(28, (4, "01"), (6, "000005"), (12, "0000003C"));
		string head = Line(210, (76, "01"), (80, "88"), (90, "00000014"), (106, "0064"), (208, "01"));
		var longRecord = new LongRecord(head + pair + "0001" + longEntry + "00000000");
		SlotPair slot = Assert.IsType<SlotPair>(Assert.Single(longRecord.Slots));
		Assert.Equal((298, 15), (slot.FirstValue(), slot.SecondValue()));
		Entry read = Assert.IsType<Entry>(Assert.Single(longRecord.Records));
		Assert.Equal((true, 5, 20), (read.IsEnabled, read.EndOffset, read.Level));
		// Task 0x93 whose named items are cut off reads none.
		Assert.Empty(new LongRecord(Line(218, (80, "93"), (210, "0002"))).Extras);

		// HexRecord from version 711 reads its pair count at 208; a serial of FFFFFFFF stops it.
		var hex = new HexRecord(Line(210, (106, "02C7"), (136, "00000001"), (208, "01")) + pair + "00000000");
		Assert.Equal((298, 15), (((SlotPair)hex.Entries[0]).FirstValue(), ((SlotPair)hex.Entries[0]).SecondValue()));
		Assert.Empty(new HexRecord(Line(210, (136, "FFFFFFFF"), (208, "01")) + pair + "00000000").Entries);
	}

	/// <summary>
	/// A key read-out: the plain header (type, subtype, task) at 0, the crypt header from 76, the
	/// audit count at 156 and 40 character entries from 160.
	/// </summary>
	[Fact]
	public void KeyReadOutNumbersAuditRowsDownFromTheCounter()
	{
		string plain = Line(76, (0, "01"), (4, "8F"));
		string crypt = Line(80, (0, "01"), (4, "8F"), (46, "00000032"), (54, "0078"), (64, "11"));
		string first = Line(40, (2, "0000003C"), (10, "82"), (12, "05"), (26, "0000002A"), (34, "000007"));
		string second = Line(40, (0, "78"), (2, "0000003C"));
		var key = new DeviceRecord(plain + crypt + "0002" + first + second + "0000");

		Assert.Equal(2, key.Entries.Count);
		var (a, b) = (key.Entries[0].Second, key.Entries[1].Second);
		Assert.Equal((50, 42, 7, "0x1105", false), (a.GetRetries(), a.GetSlot(), a.GetPriority(), a.GetComment(), a.GetExpired()));
		// Type 0x11 reads the verified flag (0x20) only from version 2024.
		Assert.Equal((49, true, true, false), (b.GetRetries(), b.GetAcknowledged(), b.GetExpired(), b.GetVerified()));
		Assert.Equal(244, key.GetLength());
		string report = key.GetIdentifier();
		Assert.Contains("K55 Key", report);
		Assert.Contains("AuditTrailCount 2:", report);
		Assert.Contains("SW: 120", report);
		// A task other than 0x8F reads no rows.
		Assert.Empty(new DeviceRecord(Line(76, (0, "01"), (4, "94")) + Line(80, (4, "94")) + "0002" + first + second + "0000").Entries);
	}

	/// <summary>
	/// A lock read-out: the crypt header from 76, a list count at 208 followed by the audit count,
	/// then 32 character rows.
	/// </summary>
	[Fact]
	public void LockReadOutReportsItsHeaderAndNumbersRowsDown()
	{
		string header = Line(214,
			(80, "88"), (90, "0000000A"), (126, "86"), (148, "0014"), (168, "26"), (190, "FF"), (210, "0002"));
		string eventRow = Line(32, (2, "0000003C"), (10, "00002A"), (16, "05"), (24, "82"));
		string statusRow = Line(32, (0, "01"), (16, "03"), (18, "02"));
		var lockRecord = new LockRecord(header + eventRow + statusRow);

		Assert.Equal(278, lockRecord.GetLength());
		var (a, b) = (lockRecord.Entries[0].Second, lockRecord.Entries[1].Second);
		Assert.Equal((10, 42, "0x2605", KeyAckRecord.KeyAckEntry.KeyAckState.Pending), (a.GetPriority(), a.GetCode(), a.GetComment(), a.GetStage()));
		Assert.Equal((9, 3, 2, KeyAckRecord.KeyAckEntry.KeyAckState.Sent), (b.GetPriority(), b.GetSequence(), b.GetAttempts(), b.GetStage()));
		string report = lockRecord.GetIdentifier();
		Assert.Contains("State: 0x86 : Programmed", report);
		Assert.Contains("TimeProfilecount: All", report);
		Assert.Contains("LockHasClock: True", report);
		Assert.Contains("SummerTime: True", report);
		Assert.Contains("MF detected Yes", report);
		Assert.Contains("AuditTrailCount: 2", report);
	}
}
