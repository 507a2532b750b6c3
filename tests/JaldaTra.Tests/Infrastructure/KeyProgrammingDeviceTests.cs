using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared;
using JaldaTra.Tests.Registration;
using Sydeto.DeviceStandIn;
using Sydeto.P10if;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

/// <summary>
/// The key jobs through the managers the UI resolves (the key manager and the programming-key
/// manager), with the programming device's stand-in as FobController's client session.
/// </summary>
public class KeyProgrammingDeviceTests
{
	private const long KeySerialNumber = 0x00123456;

	// As IoCConfig.Build builds it, with the stand-in registered as the ClientMessage that
	// FobController's constructor takes.
	private static IContainer BuildContainer(ProgrammingDeviceStandIn device) =>
		ContainerRegistrationTests.BuildContainer(builder => builder.RegisterInstance(device).As<ClientMessage>());

	// The programming key counts as the user's, as ProgrammingKeyViewModel.DetectDriversAsync
	// decides from the backend's list once the device is reported.
	private static IKeyProgrammingManager ResolveKeys(ILifetimeScope scope)
	{
		var session = scope.Resolve<IAuthSession>();
		session.IsEnabled = true;
		session.IsActive = true;
		return scope.Resolve<IKeyProgrammingManager>();
	}

	// Holds a key of this type to the device and waits for what a manager reports of it.
	private static async Task<T> HoldAsync<T>(ProgrammingDeviceStandIn device, eFobType fobType,
		Action<EventHandler<T>> subscribe, Action<EventHandler<T>> unsubscribe)
	{
		var reported = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
		EventHandler<T> handler = (_, e) => reported.TrySetResult(e);
		subscribe(handler);
		device.HoldKey(KeySerialNumber, fobType);
		var args = await reported.Task.WaitAsync(TimeSpan.FromSeconds(10));
		unsubscribe(handler);
		return args;
	}

	// Takes the key away and waits until a manager hears of it: each notice is handled on a thread
	// of its own, so a key held again before that could be heard first.
	private static async Task RemoveAsync(ProgrammingDeviceStandIn device, Action<EventHandler> subscribe)
	{
		var removed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		subscribe((_, _) => removed.TrySetResult());
		device.RemoveKey();
		await removed.Task.WaitAsync(TimeSpan.FromSeconds(10));
	}

	[Fact]
	public async Task KeyIsReportedWithItsTypeAndProgrammed()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		using var container = BuildContainer(device);
		using var scope = container.BeginLifetimeScope();
		var keys = ResolveKeys(scope);
		Task<DeviceConnectedEventArgs> Hold() => HoldAsync<DeviceConnectedEventArgs>(device, eFobType.K5,
			h => keys.KeyFobConnected += h, h => keys.KeyFobConnected -= h);

		var first = await Hold();
		Assert.True(keys.IsKeyConnected);
		// The type is the one the resolver gives for the fob type the device reported.
		Assert.Equal(scope.Resolve<IKeyTypeResolver>().ResolveKeyType(eFobType.K5), first.GetConnectionParameters().Type);
		Assert.Equal(DeviceState.Empty, first.GetDeviceState());

		// The programming steps write the key's packet through the same manager, and the job's last
		// step (CleanupAction) reads the key again: the top bar hears it from the key manager, valid.
		var packets = scope.Resolve<IHardPacketService>();
		await packets.WritePacket("0102030405");
		var reported = new List<(object? Sender, DeviceState State)>();
		scope.Resolve<IClientEvents>().DeviceInfoReceived += (s, e) => reported.Add((s, e.State));
		packets.ResetPacket();
		Assert.Equal([(keys, DeviceState.Valid)], reported);
	}

	// A programming key held to the device, as the top bar and the dialogs hear of it.
	[Fact]
	public async Task AHeldProgrammingKeyIsReportedEmptyThenValidOnceProgrammed()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		using var container = BuildContainer(device);
		using var scope = container.BeginLifetimeScope();
		ResolveKeys(scope);
		var manager = scope.Resolve<IProgrammingKeyProgrammingManager>();
		Task<DeviceStateEventArgs> Hold() => HoldAsync<DeviceStateEventArgs>(device, eFobType.AdminFob,
			h => manager.ProgrammingKeyConnected += h, h => manager.ProgrammingKeyConnected -= h);

		Assert.Equal(DeviceState.Empty, (await Hold()).State);

		await scope.Resolve<IHardPacketService>().WritePacket("0102030405");
		await RemoveAsync(device, h => manager.ProgrammingKeyDisconnected += (s, e) => h(s, e));
		Assert.Equal(DeviceState.Valid, (await Hold()).State);
	}

	// The device's own key, its controller opened on a serial port, as the top bar and the dialogs
	// hear of it once the backend is asked, and its going on the device's close notice.
	[Fact]
	public async Task TheDevicesOwnKeyOnItsSerialPortIsReportedOnceTheBackendIsAskedAndItsGoingToo()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		// The backend lists none of the user's programming keys.
		using var container = ContainerRegistrationTests.BuildContainer(builder =>
		{
			builder.RegisterInstance(device).As<ClientMessage>();
			builder.RegisterInstance(DispatchProxy.Create<IProgrammingKeyQuery, NoKeys>()).As<IProgrammingKeyQuery>();
		});
		using var scope = container.BeginLifetimeScope();
		// The controller as if opened on a serial port: its own record carries the port name.
		scope.Resolve<FobController>().CommandName = "COM3";
		var session = scope.Resolve<IAuthSession>();
		var manager = scope.Resolve<IProgrammingKeyProgrammingManager>();
		var locks = scope.Resolve<ILockProgrammingManager>();
		var reported = new TaskCompletionSource<DeviceState>(TaskCreationOptions.RunContinuationsAsynchronously);
		manager.ProgrammingKeyConnected += (_, e) => reported.TrySetResult(e.State);
		DeviceLockEventArgs? lockReported = null;
		locks.LockConnected += (_, e) => lockReported = e;

		session.IsConnected();

		Assert.Equal(DeviceState.Invalid, await reported.Task.WaitAsync(TimeSpan.FromSeconds(10)));
		// The key is no lock, and it is asked with no lock held, as the audit-trail and clearing
		// dialogs ask when they open.
		Assert.Null(lockReported);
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

	[Fact]
	public async Task DeviceErrorReachesTheManager()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		using var container = BuildContainer(device);
		using var scope = container.BeginLifetimeScope();
		ResolveKeys(scope);

		// With no key held, the device refuses the packet, and its code leads the message.
		var error = await Assert.ThrowsAsync<ProgrammingException>(() => scope.Resolve<IHardPacketService>().WritePacket("0102030405"));
		Assert.StartsWith(device.NoKeyErrorCode.ToString(), error.Message);
	}

	[Fact]
	public async Task LockHeldToTheDeviceIsReportedAndItsGoingToo()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		using var container = BuildContainer(device);
		using var scope = container.BeginLifetimeScope();
		ResolveKeys(scope);
		var locks = scope.Resolve<ILockProgrammingManager>();
		var connected = new TaskCompletionSource<DeviceLockEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
		var disconnected = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		locks.LockConnected += (_, e) => connected.TrySetResult(e);
		locks.LockDisconnected += (_, _) => disconnected.TrySetResult();

		device.HoldKey(KeySerialNumber, eFobType.Core);
		var args = await connected.Task.WaitAsync(TimeSpan.FromSeconds(10));
		// The stand-in's firmware (1) is below the C50's minimum, so the lock is reported outdated.
		Assert.Equal(DeviceState.Unsupported, args.Device);
		Assert.True(args.LockHandle!.IsOutdated);

		device.RemoveKey();
		await disconnected.Task.WaitAsync(TimeSpan.FromSeconds(10));
	}
}
