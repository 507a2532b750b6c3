using System.Collections.Generic;
using System.Text;
using Xunit;

namespace JaldaTra.Tests.Sydeto;

public class DeviceFrameArgsTests
{
	// A lock's status message: five 26-character parts (16-character id, 10-character stamp), the
	// master key first, then the lock state byte.
	private const string Zeros = "00000000000000000000000000";

	private static string Status(string key, string state) => key + "0000000001" + Zeros + Zeros + Zeros + Zeros + state;

	private static string Frame(string type, string payload, bool goodCrc = true)
	{
		string body = (payload.Length + 10).ToString("x4") + type + payload;
		uint crc = global::Crc16.ComputeCrc16(Encoding.UTF8.GetBytes(body));
		return "\u0002" + body + (goodCrc ? crc : crc ^ 1).ToString("x4") + "\u0003";
	}

	[Fact]
	public void StatusFramesAreCheckedAndReported()
	{
		var link = new DeviceFrameArgs();
		var notices = new List<StatusCode>();
		link.AddDataReceivedHandler((sender, e) => notices.Add(e.Session));

		// A wrong CRC, a lock state other than "01" and a frame cut off by the next STX say nothing.
		link.ParseIncoming(Frame("0a", Status("1122334455667788", "01"), goodCrc: false));
		link.ParseIncoming(Frame("0a", Status("1122334455667788", "00")));
		Assert.Empty(notices);

		string good = Frame("0a", Status("1122334455667788", "01"));
		link.ParseIncoming(good.Substring(0, 40) + good);
		Assert.Equal(new[] { StatusCode.Sent }, notices);
		Assert.Equal("01", link.LockStatus);

		// Without a master key the lock present is not reported.
		link.ParseIncoming(Frame("0a", Status("0000000000000000", "01")));
		Assert.Single(notices);
	}

	[Fact]
	public void ClosedPortAnswers307()
	{
		var reply = new DeviceFrameArgs().ReadUid();
		Assert.Equal(307, reply.Error.Code);
		Assert.Null(reply.Value);
	}
}
