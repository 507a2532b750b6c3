using System;
using System.Text;
using System.Threading;
using Sydeto.DeviceStandIn;
using Sydeto.P10if;
using Xunit;

namespace JaldaTra.Tests.Sydeto;

/// <summary>
/// FobController's transport against the programming device's stand-in, handed in through
/// ClientMessage as the client session.
/// </summary>
public class ProgrammingDeviceTests
{
	[Fact]
	public void KeyHeldToTheDeviceIsReportedAndProgrammed()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		var controller = new FobController(false, null, device);

		// The probe (command 10) is answered with the device's identity.
		Assert.False(controller.ProcessFobSession().HasError());
		Assert.Equal(eFobType.AdminFob, controller.GetFobType());
		Assert.Equal(0x00a1b2c3, controller.PortState);

		// The device's event makes the controller probe the key through itself, and the key's
		// identity reaches the status callback the programming session listens to.
		var reported = new ManualResetEventSlim();
		eFobType kind = eFobType.None;
		int serialNumber = 0;
		controller.AddErrorHandler((name, portState, level, fobType, holder, isActive, version, title, port, subStatusCode, retryCount, width, height, depth, linkedType, timeoutMs, writeCount, description, created, total, readCount, errorCount, flags, serial, label, owner, notes) =>
		{
			kind = fobType;
			serialNumber = portState;
			reported.Set();
		});
		device.HoldKey(0x00123456, eFobType.K5);

		Assert.True(reported.Wait(TimeSpan.FromSeconds(10)));
		Assert.Equal(eFobType.K5, kind);
		Assert.Equal(0x00123456, serialNumber);
		Assert.Equal(eFobType.K5, controller.Parent.GetFobType());
		Assert.Equal(ExportStatus.Status130, controller.Parent.Holder);

		// A packet handed to the key programs it, and the key's next probe says so.
		Assert.False(controller.SendFobAssignment("0102030405", (int)eFobType.K5).HasError());
		Assert.False(controller.Parent.ProcessFobSession().HasError());
		Assert.Equal(ExportStatus.Status134, controller.Parent.Holder);
	}

	[Fact]
	public void TelegramWithAWrongCrcGetsTheDeviceErrorCode()
	{
		var device = new ProgrammingDeviceStandIn(1);
		var controller = new FobController(false, null, device);
		string text = "0020" + "10" + "00" + "2010" + "00000000" + "00000007";
		uint crc = global::Crc16.ComputeCrc16(Encoding.UTF8.GetBytes(text)) ^ 1;
		string telegram = "\u0002" + text + crc.ToString("x4") + "\u0003";

		var result = controller.SendCommand(controller, telegram, 7, 100);

		Assert.True(result.HasError());
		Assert.Equal(device.CrcErrorCode, result.Error.Code);
	}
}
