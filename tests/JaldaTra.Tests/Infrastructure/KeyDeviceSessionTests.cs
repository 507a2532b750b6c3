using JaldaTra.Application.Programming;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using Sydeto.P10if;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

/// <summary>
/// The key held to the programming key, as the key manager reports it: the programming key is
/// 006's FobController (no port opened), the key a child controller of it.
/// </summary>
public class KeyDeviceSessionTests
{
	// An empty and a programmed key are reported through the device in KeyProgrammingDeviceTests;
	// here a programmed key not in use, and a fob type the manager does not program.
	[Theory]
	[InlineData(eFobType.K55R, ExportStatus.Status134, false, DeviceState.Unknown, KeyType.KeyFob)]
	[InlineData(eFobType.KeyFob, ExportStatus.Status134, true, DeviceState.Unknown, KeyType.KeyFob)]
	public void AConnectedKeyIsReportedWithItsTypeAndState(eFobType kind, ExportStatus holder, bool active, DeviceState state, KeyType type)
	{
		var (programmingKey, keys) = Connect();
		DeviceConnectedEventArgs? reported = null;
		keys.KeyFobConnected += (_, e) => reported = e;

		var key = new FobController(true, programmingKey) { Kind = kind, Holder = holder, IsActive = active, PortState = 4711 };
		key.RaiseStatusUpdate();

		Assert.NotNull(reported);
		Assert.Equal(state, reported.GetDeviceState());
		Assert.Equal(type, reported.GetConnectionParameters().Type);
		Assert.Equal("4711", reported.GetConnectionParameters().SerialNumber);
	}

	[Fact]
	public void TheKeyHeldToTheProgrammingKeyDecidesWhatTheManagerAnswers()
	{
		var (programmingKey, keys) = Connect();
		Assert.False(keys.IsKeyConnected);

		programmingKey.Parent = new FobController(true, programmingKey) { Kind = eFobType.K5, Holder = ExportStatus.Status130, PortState = 4711 };
		Assert.True(keys.IsKeyConnected);
		Assert.True(keys.IsBluetoothK5Key);
		// An empty key has nothing on it to clear.
		Assert.True(keys.SkipKeyProgramming);
		Assert.Equal("4711", keys.GetSerialNumber());

		programmingKey.Parent = new FobController(true, programmingKey) { Kind = eFobType.K55R, Holder = ExportStatus.Status134 };
		Assert.True(keys.IsKeyConnected);
		Assert.False(keys.IsBluetoothK5Key);
		Assert.False(keys.SkipKeyProgramming);
	}

	private static (FobController ProgrammingKey, IKeyProgrammingManager Keys) Connect()
	{
		var programmingKey = new FobController();
		var session = new ConnectionSession(programmingKey, new ResourceMessages()) { IsActive = true, IsEnabled = true };
		return (programmingKey, new KeyDeviceSession(session, null!, null!, new KeyInternalService(), new ResourceMessages()));
	}
}
