using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace JaldaTra.Tests.Sydeto;

public class PacketDecoderTests
{
	private const string Header = "003A80010220044600000005";
	private const string Counters = "0102030405060708090A0B0C";
	private const string Guid = "0123456789abcdef0123456789abcdef";

	private sealed class GuidFrames : PacketDecoder
	{
		public List<TaskItem> Decode(string frame) => LoadItems(frame).ToList();
	}

	private sealed class PlainFrames : PacketDecoder2
	{
		public List<TaskItem> Decode(string frame) => LoadItems(frame).ToList();
	}

	[Fact]
	public void GuidChainDecodesCountersThenRecordsUntilUnknownType()
	{
		string frame = Header + Counters
			+ Guid + "0A" + "01" + "00000005" + "00000010" + "ABCD" + "0001" + "0002"
			+ Guid + "0B" + "04" + "0007"
			+ Guid + "0C" + "99" + "0000";
		List<TaskItem> items = new GuidFrames().Decode(frame);

		Assert.Equal(14, items.Count);
		var counter = Assert.IsType<Slot>(items[11].Schedule);
		Assert.Equal((SegmentKind.Closed, 12), (counter.Owner, counter.Index));

		var access = Assert.IsType<AccessRightPack>(items[12].Schedule);
		Assert.Equal((5, 16, "ABCD", 1, 2, 10, 1), (access.SerialNumber, access.TaskId, access.ZoneId, access.DataVersionHard, access.DataVersionSoft, access.SequenceNumber, access.PacketType));
		Assert.Equal(Guid, items[12].Notes);
		Assert.Equal("0A", items[12].Owner);

		var dst = Assert.IsType<global::Range>(items[13].Schedule);
		Assert.Equal((7, 11, "0007"), (dst.Minimum, dst.Maximum, dst.RawData));
	}

	[Fact]
	public void PlainChainReadsLockAcknowledgement()
	{
		string frame = Header + Counters + "03" + "10" + "4B1D0000" + "0000002A" + "00000007" + "ABCD";
		List<TaskItem> items = new PlainFrames().Decode(frame);

		var ack = Assert.IsType<SessionRecord>(items.Last().Schedule);
		Assert.Equal(("4B1D0000", 42, "00000007", "ABCD", 3, 16), (ack.Reason, ack.Priority, ack.Detail, ack.Status, ack.SequenceNumber, ack.PacketType));
	}
}
