using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace JaldaTra.Tests.Sydeto;

/// <summary>
/// FobController's transport over its client-session seam: what the controller writes is answered
/// with frames built by hand, which come back through ProcessBuffer and ParseMessage.
/// </summary>
public class FobControllerTransportTests
{
	// Answers each telegram through the status handler the controller registered.
	private sealed class AnsweringSession : ClientMessage
	{
		private EventHandler<NoticeEventArgs> handler;

		public Func<int, string> Answer = counter => "";

		public bool IsReady() => true;

		public void AddStatusHandler(EventHandler<NoticeEventArgs> value) => handler += value;

		public void RemoveStatusHandler(EventHandler<NoticeEventArgs> value) => handler -= value;

		public Task LoadAsync(string value)
		{
			// STX, the 4-character length, then the counter at 16-23 of the header.
			int counter = Convert.ToInt32(value.Substring(1 + 4 + 16, 8), 16);
			handler?.Invoke(this, new NoticeEventArgs { Message = Answer(counter) });
			return Task.CompletedTask;
		}
	}

	// A message framed as the device frames it: length in characters, CRC-16, STX and ETX.
	private static string Frame(string message, bool badCrc = false)
	{
		string text = (message.Length + 8).ToString("x4") + message;
		uint crc = global::Crc16.ComputeCrc16(Encoding.UTF8.GetBytes(text));
		return "\u0002" + text + (badCrc ? crc ^ 1 : crc).ToString("x4") + "\u0003";
	}

	private static string Message(string type, int counter, string payload)
		=> type + "00" + "2000" + "0000003c" + counter.ToString("x8") + payload;

	[Fact]
	public void ReplyWithTheRequestsCounterIsTheResult()
	{
		var session = new AnsweringSession();
		session.Answer = counter => Frame(Message("0c", counter, "2a3b4c5d"));
		var controller = new FobController(false, null, session);

		ValueErrorScope<string> result = controller.BuildFramedRequest("0c", "", 12);

		Assert.False(result.HasError());
		Assert.Equal("2a3b4c5d", result.Value.Substring(24));
	}

	// A stray reply to another request is not taken, and the request's own reply with a wrong
	// CRC is dropped, so the wait runs out.
	[Fact]
	public void StrayReplyOrAWrongCrcDoesNotEndTheWaitWhichTimesOut()
	{
		var session = new AnsweringSession();
		session.Answer = counter => Frame(Message("0c", counter + 5, "11111111")) + Frame(Message("0c", counter, "2a3b4c5d"), badCrc: true);
		var controller = new FobController(false, null, session);

		ValueErrorScope<string> result = controller.SendCommand(controller, Frame(Message("0c", 7, "")), 7, 20);

		Assert.Equal(338, result.Error.Code);
		Assert.Null(result.Value);
	}

	[Fact]
	public void AcknowledgementStatusIsTheDeviceCode()
	{
		var session = new AnsweringSession();
		// An acknowledgement (type 19) carries the status after the counter: fob type 0x10, error
		// 0x0c.
		session.Answer = counter => Frame(Message("19", counter, "100c"));
		var controller = new FobController(false, null, session);

		ValueErrorScope<string> result = controller.BuildFramedRequest("31", "", 31);

		Assert.Equal(4108, result.Error.Code);
	}

	// A C5 device answers the probe (command 10) with the same 96 characters after the header as
	// other devices: version, fob type 0x1a, serial number, status 0x86, no level.
	[Fact]
	public void ProbeOfAC5DeviceReadsItsShortIdentity()
	{
		var session = new AnsweringSession();
		string identity = "0001" + "1a" + "00" + "00a1b2c3" + new string('0', 18) + "86" + new string('0', 8) + "ffffff" + new string('0', 46);
		session.Answer = counter => Frame(Message("10", counter, identity));
		var controller = new FobController(false, null, session);

		ValueErrorScope<string> result = controller.ProcessFobSession();

		Assert.False(result.HasError());
		Assert.Equal(global::Sydeto.P10if.eFobType.C5, controller.GetFobType());
	}

	[Fact]
	public void KeyExitEventReachesTheController()
	{
		var controller = new FobController(false, null, new AnsweringSession());
		var closed = new ManualResetEventSlim();
		controller.AddResized(sender => closed.Set());

		// An event (type 1a) whose kind, read where EventHub reads it (22-23), is 06: key exit.
		controller.ProcessBuffer(Frame(Message("1a", 0x06, "")));

		Assert.True(closed.Wait(TimeSpan.FromSeconds(5)));
	}

	// A garbled message (its length field is not hex) is dropped, and the next one is still read.
	[Fact]
	public void MessageThatFailsToParseDoesNotHoldUpTheNext()
	{
		var controller = new FobController(false, null, new AnsweringSession());
		var closed = new ManualResetEventSlim();
		controller.AddResized(sender => closed.Set());

		controller.ProcessBuffer("\u0002zzzzzzzz\u0003");
		controller.ProcessBuffer(Frame(Message("1a", 0x06, "")));

		Assert.True(closed.Wait(TimeSpan.FromSeconds(5)));
	}
}
