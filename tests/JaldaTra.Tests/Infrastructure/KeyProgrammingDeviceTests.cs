using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Infrastructure;
using JaldaTra.Shared;
using Sydeto.DeviceStandIn;
using Sydeto.P10if;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

/// <summary>
/// The key jobs through the managers the UI resolves, with the programming device's stand-in as
/// FobController's client session.
/// </summary>
public class KeyProgrammingDeviceTests
{
	private const long KeySerialNumber = 0x00123456;

	// As IoCConfig.Build builds it, with the stand-in registered as the ClientMessage that
	// FobController's constructor takes.
	private static IContainer BuildContainer(ProgrammingDeviceStandIn device)
	{
		var builder = new ContainerBuilder();
		builder.Register(_ => WeakReferenceMessenger.Default).As<IMessenger>().SingleInstance();
		ApplicationModule.RegisterTypes(builder);
		sydeto10IfModule.RegisterTypes(builder);
		builder.RegisterInstance(device).As<ClientMessage>();
		return builder.Build();
	}

	// The programming key counts as the user's, as ProgrammingKeyViewModel.DetectDriversAsync
	// decides from the backend's list once the device is reported.
	private static IKeyProgrammingManager ResolveKeys(ILifetimeScope scope)
	{
		var session = scope.Resolve<IAuthSession>();
		session.IsEnabled = true;
		session.IsActive = true;
		return scope.Resolve<IKeyProgrammingManager>();
	}

	private static async Task<DeviceConnectedEventArgs> HoldAsync(ProgrammingDeviceStandIn device, IKeyProgrammingManager keys)
	{
		var connected = new TaskCompletionSource<DeviceConnectedEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
		EventHandler<DeviceConnectedEventArgs> handler = (_, e) => connected.TrySetResult(e);
		keys.KeyFobConnected += handler;
		device.HoldKey(KeySerialNumber, eFobType.K5);
		var args = await connected.Task.WaitAsync(TimeSpan.FromSeconds(10));
		keys.KeyFobConnected -= handler;
		return args;
	}

	[Fact]
	public async Task KeyIsReportedWithItsTypeAndProgrammed()
	{
		var device = new ProgrammingDeviceStandIn(0x00a1b2c3);
		using var container = BuildContainer(device);
		using var scope = container.BeginLifetimeScope();
		var keys = ResolveKeys(scope);

		var first = await HoldAsync(device, keys);
		Assert.True(keys.IsKeyConnected);
		// The type is the one the resolver gives for the fob type the device reported.
		Assert.Equal(scope.Resolve<IKeyTypeResolver>().ResolveKeyType(eFobType.K5), first.GetConnectionParameters().Type);
		Assert.Equal(DeviceState.Empty, first.GetDeviceState());

		// The programming steps write the key's packet through the same manager.
		await scope.Resolve<IHardPacketService>().WritePacket("0102030405");

		// Held again, the key says it is programmed, which the top bar shows as a valid key. Each
		// notice is handled on a thread of its own, so it is held again once its going is heard.
		var removed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		keys.KeyFobDisconnected += (_, _) => removed.TrySetResult();
		device.RemoveKey();
		await removed.Task.WaitAsync(TimeSpan.FromSeconds(10));
		var again = await HoldAsync(device, keys);
		Assert.Equal(DeviceState.Valid, again.GetDeviceState());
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
