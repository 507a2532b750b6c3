using System.Reflection;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application;
using JaldaTra.Application.Programming;
using JaldaTra.Infrastructure;
using JaldaTra.Shared;
using Sydeto.DeviceStandIn;
using Sydeto.P10if;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

/// <summary>
/// A programming key held to the programming device, as the top bar and the dialogs hear of it
/// through the manager the UI resolves, with the device's stand-in as FobController's client session.
/// </summary>
public class ProgrammingKeyManagerTests
{
	private const long KeySerialNumber = 0x00123456;

	[Fact]
	public async Task AHeldProgrammingKeyIsReportedEmptyThenValidOnceProgrammed()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		var builder = new ContainerBuilder();
		builder.Register(_ => WeakReferenceMessenger.Default).As<IMessenger>().SingleInstance();
		ApplicationModule.RegisterTypes(builder);
		sydeto10IfModule.RegisterTypes(builder);
		builder.RegisterInstance(device).As<ClientMessage>();
		using var container = builder.Build();
		using var scope = container.BeginLifetimeScope();
		// The programming key counts as the user's, as DetectDriversAsync decides from the backend.
		var session = scope.Resolve<IAuthSession>();
		session.IsEnabled = true;
		session.IsActive = true;
		var manager = scope.Resolve<IProgrammingKeyProgrammingManager>();

		var first = await HoldAsync(device, manager);
		Assert.Equal(DeviceState.Empty, first);

		await scope.Resolve<IHardPacketService>().WritePacket("0102030405");
		// Each notice is handled on a thread of its own, so the key is held again only once its
		// going has been heard.
		var removed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		manager.ProgrammingKeyDisconnected += (_, _) => removed.TrySetResult();
		device.RemoveKey();
		await removed.Task.WaitAsync(TimeSpan.FromSeconds(10));
		var again = await HoldAsync(device, manager);
		Assert.Equal(DeviceState.Valid, again);
	}

	private static async Task<DeviceState> HoldAsync(ProgrammingDeviceStandIn device, IProgrammingKeyProgrammingManager manager)
	{
		var held = new TaskCompletionSource<DeviceState>(TaskCreationOptions.RunContinuationsAsynchronously);
		EventHandler<DeviceStateEventArgs> handler = (_, e) => held.TrySetResult(e.State);
		manager.ProgrammingKeyConnected += handler;
		device.HoldKey(KeySerialNumber, eFobType.AdminFob);
		var state = await held.Task.WaitAsync(TimeSpan.FromSeconds(10));
		manager.ProgrammingKeyConnected -= handler;
		return state;
	}

	[Fact]
	public async Task TheDevicesOwnKeyOnItsSerialPortIsReportedOnceTheBackendIsAskedAndItsGoingToo()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		var builder = new ContainerBuilder();
		builder.Register(_ => WeakReferenceMessenger.Default).As<IMessenger>().SingleInstance();
		ApplicationModule.RegisterTypes(builder);
		sydeto10IfModule.RegisterTypes(builder);
		builder.RegisterInstance(device).As<ClientMessage>();
		// The backend lists none of the user's programming keys.
		builder.RegisterInstance(DispatchProxy.Create<IProgrammingKeyQuery, NoKeys>()).As<IProgrammingKeyQuery>();
		using var container = builder.Build();
		using var scope = container.BeginLifetimeScope();
		// The controller as if opened on a serial port: its own record carries the port name.
		scope.Resolve<FobController>().CommandName = "COM3";
		var session = scope.Resolve<IAuthSession>();
		var manager = scope.Resolve<IProgrammingKeyProgrammingManager>();
		var reported = new TaskCompletionSource<DeviceState>(TaskCreationOptions.RunContinuationsAsynchronously);
		manager.ProgrammingKeyConnected += (_, e) => reported.TrySetResult(e.State);

		session.IsConnected();

		Assert.Equal(DeviceState.Invalid, await reported.Task.WaitAsync(TimeSpan.FromSeconds(10)));
		// Asked with no lock held, as the audit-trail and clearing dialogs ask when they open.
		var locks = scope.Resolve<ILockProgrammingManager>();
		Assert.True(locks.IsProgrammingKeyProgrammer());
		Assert.True(locks.IsLockConnected(true));
		Assert.False(locks.IsLockTouching());

		// The device's close notice (event 55) takes it away.
		var gone = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		manager.ProgrammingKeyDisconnected += (_, _) => gone.TrySetResult();
		var controller = scope.Resolve<FobController>();
		controller.StartWorker(controller, ColumnKind.Column55, "");
		await gone.Task.WaitAsync(TimeSpan.FromSeconds(10));
	}

	public class NoKeys : DispatchProxy
	{
		protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
			targetMethod!.Name == nameof(IProgrammingKeyQuery.GetKeyList) ? Task.FromResult(new List<DeviceInfo>()) : null;
	}
}
