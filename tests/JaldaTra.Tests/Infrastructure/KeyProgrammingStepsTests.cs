using System.Reflection;
using JaldaTra.Shared.Keys;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

/// <summary>
/// The key programming steps (KeyProcessor's chain) on the programming key and the key held to it.
/// </summary>
public class KeyProgrammingStepsTests
{
	[Fact]
	public async Task AStepWhoseProgrammingKeyIsGoneEndsTheChainWithoutReportingTheKeyWritten()
	{
		var events = Answers.Create<IClientEvents>();
		var key = new KeyRecord(Guid.NewGuid(), "K5", "", Guid.Empty, KeyType.K5Key, KeyProgrammingState.Draft, false);

		var result = await new FinalizeAction(key, Answers.Create<IHardPacketService>(), Answers.Create<IDeviceSession>(("IsConnected", false)), events)
			.CheckAsync(CancellationToken.None);

		Assert.False(result);
		Assert.Equal(["NotifyDisconnected"], ((Answers)(object)events).Calls);
	}

	[Fact]
	public async Task AWrongK5KeyHeldForABlankOneIsReportedByItsNumber()
	{
		var events = Answers.Create<IClientEvents>();
		var key = new KeyRecord(Guid.NewGuid(), "K5", "", Guid.Empty, KeyType.K5Key, KeyProgrammingState.Draft, false);
		var held = Answers.Create<IHardPacketService>(("IsPacketValid", true), ("IsPacketOpen", true), ("PacketSerial", "4711"));
		using var cts = new CancellationTokenSource();

		var check = new ProgrammingWorkflow(key, held, Answers.Create<IDeviceSession>(("IsConnected", true)), events).CheckAsync(cts.Token);

		Assert.Equal(["OnWrongKeyFobConnectedInProgramming 4711 K5Key"], ((Answers)(object)events).Calls);
		cts.Cancel();
		await Assert.ThrowsAnyAsync<OperationCanceledException>(() => check);
	}

	/// <summary>Answers the members named with the values given (others with defaults) and records the calls made.</summary>
	public class Answers : DispatchProxy
	{
		public List<string> Calls { get; } = [];
		private Dictionary<string, object?> values = [];

		public static T Create<T>(params (string Member, object? Value)[] values) where T : class
		{
			T proxy = DispatchProxy.Create<T, Answers>();
			((Answers)(object)proxy).values = values.ToDictionary(v => v.Member, v => v.Value);
			return proxy;
		}

		protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
		{
			string name = targetMethod!.Name.Replace("get_", "");
			if (values.TryGetValue(name, out object? value))
				return value;
			if (!name.StartsWith("add_") && !name.StartsWith("remove_"))
				Calls.Add(string.Join(" ", args!.Prepend(name)));
			Type returnType = targetMethod.ReturnType;
			return returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
		}
	}
}
