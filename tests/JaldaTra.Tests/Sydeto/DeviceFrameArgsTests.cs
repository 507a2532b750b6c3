using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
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
	public void FramesAreCheckedBeforeTheStatusIsRead()
	{
		var link = new DeviceFrameArgs();
		var notices = new List<StatusCode>();
		link.AddDataReceivedHandler((sender, e) => { lock (notices) notices.Add(e.Session); });

		// A wrong CRC and a frame cut off by the next STX are dropped; the whole frame after them
		// reports the lock.
		link.ParseIncoming(Frame("0a", Status("1122334455667788", "01"), goodCrc: false));
		string good = Frame("0a", Status("1122334455667788", "01"));
		link.ParseIncoming(good.Substring(0, 40) + good);
		Assert.True(SpinWait.SpinUntil(() => { lock (notices) return notices.Count > 0; }, 5000));
		Assert.Equal(new[] { StatusCode.Sent }, notices);
		Assert.Equal("01", link.LockStatus);
	}

	[Fact]
	public void LockIsReportedOnlyWithAMasterKey()
	{
		var link = new DeviceFrameArgs();
		var notices = new List<StatusCode>();
		link.AddDataReceivedHandler((sender, e) => notices.Add(e.Session));
		link.ProcessMessage(Status("1122334455667788", "00"));
		link.ProcessMessage(Status("0000000000000000", "01"));
		Assert.Empty(notices);
		link.ProcessMessage(Status("1122334455667788", "01"));
		Assert.Equal(new[] { StatusCode.Sent }, notices);
	}

	[Fact]
	public void ClosedPortAnswers307()
	{
		var reply = new DeviceFrameArgs().ReadUid();
		Assert.Equal(307, reply.Error.Code);
		Assert.Null(reply.Value);

		// A bind through another reader whose port is closed fails, and PageLoader says so (001
		// and 004 name a PageLoader too, so 006's is taken from its assembly).
		dynamic loader = Activator.CreateInstance(typeof(SerialLink).Assembly.GetType("PageLoader")!)!;
		ValueErrorScope<string> bound = loader.ExecuteRequest(new Placement { Index = 1 }, new SerialLink());
		Assert.Equal(307, bound.Error.Code);
	}
}
