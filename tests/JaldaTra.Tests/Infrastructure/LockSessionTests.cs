using System.Reflection;
using JaldaTra.Application.Locks;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

public class LockSessionTests
{
	[Fact]
	public async Task AWrongLockReportedConnectedIsNamedWrongBeforeTheSessionIsOpened()
	{
		var device = Recorder.Create<ILockDeviceSession>();
		var events = Recorder.Create<IClientEvents>();
		var request = new LockRequest(Guid.NewGuid(), Guid.NewGuid(), "Hall", "A1", null, DeviceStatus.Planned,
			DeviceType.S50, "S50-1", string.Empty, WorkType.Program);
		using var cts = new CancellationTokenSource();
		// No lock is held yet, so the check waits for the device's state change.
		var check = new LockSession(request, device, Recorder.Create<IDeviceSession>(), events).CheckAsync(cts.Token);

		((Recorder)(object)device).Raise(new DeviceLockEventArgs(new LockConnectionParameters { SerialNumber = "S50-2" }) { Device = DeviceState.Unknown });

		Assert.DoesNotContain("TryOpenSession", ((Recorder)(object)device).Calls);
		Assert.Contains("OnOnlineDeviceConnected", ((Recorder)(object)events).Calls);
		cts.Cancel();
		await Assert.ThrowsAnyAsync<OperationCanceledException>(() => check);
	}

	/// <summary>Records the members called; TryOpenSession succeeds; DeviceEvent can be raised.</summary>
	public class Recorder : DispatchProxy
	{
		public List<string> Calls { get; } = [];
		private Delegate? deviceEvent;

		public static T Create<T>() where T : class => DispatchProxy.Create<T, Recorder>();

		public void Raise(DeviceLockEventArgs args) => deviceEvent!.DynamicInvoke(this, args);

		protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
		{
			Calls.Add(targetMethod!.Name);
			switch (targetMethod.Name)
			{
				case "add_DeviceEvent":
					deviceEvent = Delegate.Combine(deviceEvent, (Delegate)args![0]!);
					return null;
				case "TryOpenSession":
					return true;
			}
			Type returnType = targetMethod.ReturnType;
			return returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
		}
	}
}
