using System;
using System.Linq;
using Xunit;

namespace JaldaTra.Tests.Sydeto;

public class RecordListsTests
{
	static readonly Guid KeyGuid = new("0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0");
	static readonly Guid LockGuid = new("11111111-2222-3333-4444-555555555555");

	// Header: origin, offset, first size 0x100, second size 0x80, total, two offsets, a limit
	// below first + second, flags 5, mode 6.
	const string Header = "0001" + "0002" + "0100" + "0080" + "0200" + "0003" + "0004" + "0120" + "05" + "06";

	static string Guid72(Guid guid) => HexCodec.ToHexText(guid.ToString());

	static readonly string KeyRecord = "0001F1" + "ABCDEF0123456789" + Guid72(KeyGuid) + "00000E10" + "00000E11" + "01";
	static readonly string LockRecord = "000205" + "00002A" + Guid72(LockGuid) + "00000000" + "00000001" + "00" + new string('9', 16);
	const string EventRecord = "00030B" + "000007" + "00000E10";
	const string DimensionRecord = "0004DC" + "00" + "0010" + "01" + "02" + "03" + "0005";

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void ParserSortsTheRecordsOfADump(int importMode)
	{
		// An unknown code ends the dump; what follows it is dropped.
		string dump = Header + KeyRecord + LockRecord + EventRecord + DimensionRecord + "0005ZZ" + EventRecord;
		using var parser = new RecordParser(dump, importMode);

		// The limit is raised to first + second size.
		Assert.Equal(0x180, parser.Limit);
		Assert.Equal((5, 6), (parser.Flags, parser.Mode));

		var key = Assert.Single(parser.OpenEntries().Cast<ContentRecord>());
		Assert.Equal(("ABCDEF0123456789", KeyGuid, true), (key.Title, key.Identifier, key.IsEnabled));
		Assert.Equal(new DateTime(2007, 1, 1, 1, 0, 1), key.UpdatedAt);
		var lockEntry = Assert.Single(parser.PendingEntries().Cast<ContentRecord>());
		Assert.Equal(("42", LockGuid, false), (lockEntry.Title, lockEntry.Identifier, lockEntry.IsEnabled));
		// Root entries are the keys and numbered records that are not enabled.
		Assert.Same(lockEntry, Assert.Single(parser.RootEntries().Cast<ContentRecord>()));
		Assert.Same(key, Assert.Single(parser.FindEntryByGuid(KeyGuid).Cast<ContentRecord>()));
		Assert.Single(parser.LinkIndex());
		Assert.Single(parser.AliasIndex());

		// A short header has no limit, flags or mode of its own; pruning goes by record text.
		parser.ApplyRecords(Header.Substring(0, 20), KeyRecord);
		Assert.Equal((0x100, 255, 255), (parser.Limit, parser.Flags, parser.Mode));
		Assert.Empty(parser.OpenEntries());
		Assert.Single(parser.PendingEntries());
	}

	[Fact]
	public void CacheJoinsRecordsDevicesAndLabels()
	{
		using var cache = new RecordCache();
		string head = new string('0', 22);
		// Records: type 40 (0x28) links to the record of type 8, taking its id 0x20 as its limit.
		cache.RemoveItem("01" + head + "2800" + "000010" + "0001" + "02" + "03" + "0800" + "000020" + "0001" + "02" + "03");
		// One device, id 0x10, status 0x48 (relay 0 on, relay 1 off, input 1 on), stride 0, with
		// one empty slot of three.
		string slot = "000031" + "01" + "02" + "00" + "000005";
		string empty = "000000" + "00" + "00" + "00" + "000000";
		cache.RemoveItem("02" + new string('0', 20) + "02" + "000010" + "48" + "00" + "00" + "00" + "00" + slot + empty + slot);
		Assert.Equal(2, cache.Entries.Count);
		Assert.True(cache.CheckPrimaryItem(0x10, 0).Value);
		Assert.False(cache.CheckPrimaryItem(0x10, 1).Value);
		Assert.True(cache.CheckSecondaryItem(0x10, 1).Value);
		Assert.False(cache.CheckSecondaryItem(0x10, 0).HasError());
		Assert.True(cache.CheckPrimaryItem(0x99, 0).HasError());
		Assert.True(cache.CheckPrimaryItem(0x10, 2).HasError());

		// Labels: the entry of id 0x10 takes the linked record's id as its page.
		cache.RemoveItem("02" + new string('0', 20) + "01" + "000010" + "00" + "FRONTDOOR0000000" + "0000" + "00");
		Assert.Equal(0x20, Assert.Single(cache.GetWriter().Cast<PageDescriptor>()).Page);
		Assert.Equal(0x10, cache.CountItems("FRONTDOOR0000000"));
		Assert.Equal(0x10, cache.FindItem(0x10, "BACKDOOR"));
		Assert.Equal(0x10, cache.CountItems("BACKDOOR"));
		// A label no entry has is looked up among the devices, whose labels start as zeros.
		Assert.Equal(0x10, cache.CountItems("0000000000000000"));
		Assert.Equal(0, cache.CountItems("FRONTDOOR0000000"));
	}
}
