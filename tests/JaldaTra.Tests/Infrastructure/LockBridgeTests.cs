using System.Reflection;
using JaldaTra.Application.Programming;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using Sydeto.P10if;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

public class LockBridgeTests
{
	[Theory]
	[InlineData(eFobType.Core, 2208, ExportStatus.Status134, true, DeviceState.Valid, 0)]
	[InlineData(eFobType.Core, 2208, ExportStatus.Status134, false, DeviceState.Unknown, 0)]
	[InlineData(eFobType.C50R, 3107, ExportStatus.Status130, false, DeviceState.Empty, 0)]
	[InlineData(eFobType.C50R, 3106, ExportStatus.Status134, false, DeviceState.Unsupported, 3107)]
	[InlineData(eFobType.K5, 9999, ExportStatus.Status130, false, DeviceState.Unsupported, 0)]
	public void ALockTouchingTheKeyIsReportedByItsTypeFirmwareAndState(eFobType kind, int firmware, ExportStatus status,
		bool pinned, DeviceState expected, int requiredFirmware)
	{
		var session = FakeSession.Create(null);
		var bridge = new LockBridge(session, null!, null!, null!, null!);
		DeviceLockEventArgs? reported = null;
		string? programmedSerial = null;
		((ILockProgrammingManager)bridge).LockConnected += (_, e) => reported = e;
		((ILockDeviceSession)bridge).SessionMessage += (_, serial) => programmedSerial = serial;

		((FakeSession)session).RaiseErrorOccurred(kind, firmware, status, pinned);

		Assert.Equal(expected, reported!.Device);
		Assert.Equal("1234", reported.ConnectionParameters.SerialNumber);
		// Only a programmed lock carries its versions and is announced by serial number.
		Assert.Equal(expected == DeviceState.Valid ? 7 : 0, reported.ConnectionParameters.DstVersion);
		Assert.Equal(expected == DeviceState.Valid ? "1234" : null, programmedSerial);
		Assert.Equal(expected == DeviceState.Unsupported, reported.LockHandle is not null);
		Assert.Equal(requiredFirmware, reported.LockHandle?.RequiredVersion ?? 0);
	}

	[Theory]
	[InlineData(eFobType.Core, ExportStatus.Status131, true)]
	[InlineData(eFobType.C50R, ExportStatus.Status130, true)]
	[InlineData(eFobType.C5, ExportStatus.Status0, false)]
	public void OnlyAConnectedOrAuthenticatedLockCanBeProgrammed(eFobType kind, ExportStatus status, bool supported)
	{
		var connectedLock = new FobController(true) { Kind = kind, Holder = status };
		ILockDeviceSession bridge = new LockBridge(FakeSession.Create(connectedLock), null!, null!, null!, null!);

		Assert.Equal(supported, bridge.IsDeviceTypeSupported(bridge.GetDeviceType()));
	}

	[Fact]
	public void NoLockHeldCannotBeConnected()
	{
		ILockDeviceSession bridge = new LockBridge(FakeSession.Create(null), null!, null!, null!, null!);

		Assert.False(bridge.CanConnectDevice(bridge.GetDeviceType()));
	}

	[Fact]
	public void ADisposedBridgeNoLongerHearsTheSession()
	{
		var session = FakeSession.Create(null);
		var bridge = new LockBridge(session, null!, null!, null!, null!);
		var disconnects = 0;
		((ILockProgrammingManager)bridge).LockDisconnected += (_, _) => disconnects++;

		bridge.Dispose();
		((FakeSession)session).RaiseDisconnected();

		Assert.Equal(0, disconnects);
	}

	/// <summary>
	/// The session LockBridge reads: the lock on the key is a FobController, as 006 makes it. 001's
	/// PageCache and MessageEventArgs share their names with types of 004 and 006, so they are
	/// reached through 001's assembly.
	/// </summary>
	public class FakeSession : DispatchProxy
	{
		private static readonly Assembly Infrastructure = typeof(LockBridge).Assembly;
		private FobController? connectedLock;
		private object? page;
		private readonly Dictionary<string, Delegate?> handlers = [];

		public static IAuthSession Create(FobController? connectedLock)
		{
			IAuthSession session = DispatchProxy.Create<IAuthSession, FakeSession>();
			((FakeSession)(object)session).connectedLock = connectedLock;
			return session;
		}

		public void RaiseErrorOccurred(eFobType kind, int firmware, ExportStatus status, bool pinned)
		{
			Type pageType = Infrastructure.GetType("PageCache")!;
			page = Activator.CreateInstance(pageType);
			foreach (var (name, value) in new (string, object)[] { ("Kind", kind), ("Generation", firmware), ("Page", status), ("IsPinned", pinned), ("Age", 1234), ("Limit", 7), ("Offset", 9) })
				pageType.GetProperty(name)!.SetValue(page, value);
			handlers["ErrorOccurred"]!.DynamicInvoke(this, Activator.CreateInstance(Infrastructure.GetType("MessageEventArgs")!, page));
		}

		public void RaiseDisconnected() => handlers.GetValueOrDefault("Disconnected")?.DynamicInvoke(this, EventArgs.Empty);

		protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
		{
			string name = targetMethod!.Name;
			if (name.StartsWith("add_") || name.StartsWith("remove_"))
			{
				string key = name[(name.IndexOf('_') + 1)..];
				handlers[key] = name.StartsWith("add_") ? Delegate.Combine(handlers.GetValueOrDefault(key), (Delegate)args![0]!)
					: Delegate.Remove(handlers.GetValueOrDefault(key), (Delegate)args![0]!);
				return null;
			}
			switch (name)
			{
				case "get_ActiveSettings":
					return connectedLock;
				case "get_PendingMode":
					return page;
				case "get_DeviceType":
					// The session's device is the lock on the key (ConnectionSession.DeviceType).
					return connectedLock?.GetFobType() ?? eFobType.None;
			}
			Type returnType = targetMethod.ReturnType;
			return returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
		}
	}
}
