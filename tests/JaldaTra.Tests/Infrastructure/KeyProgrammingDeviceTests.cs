using System;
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

		// The programming steps write the key's packet through the same manager.
		await scope.Resolve<IHardPacketService>().WritePacket("0102030405");

		// Held again, the key says it is programmed, which the top bar shows as a valid key.
		device.RemoveKey();
		Assert.Equal(DeviceState.Valid, (await Hold()).GetDeviceState());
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
		device.RemoveKey();
		Assert.Equal(DeviceState.Valid, (await Hold()).State);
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
}
