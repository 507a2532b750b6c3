using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.Locks;
using Xunit;

namespace JaldaTra.Tests.Application;

public class DeviceMappersTests
{
	[Theory]
	[InlineData(DeviceStatus.Planned, WorkType.Program, DisplayDeviceState.Draft)]
	[InlineData(DeviceStatus.Planned, WorkType.Utilize, DisplayDeviceState.ChangesPlanned)]
	[InlineData(DeviceStatus.Planned, WorkType.Clear, DisplayDeviceState.ClearingPlanned)]
	[InlineData(DeviceStatus.PacketCreated, WorkType.Clear, DisplayDeviceState.ClearingPrepared)]
	[InlineData(DeviceStatus.PacketCreated, WorkType.Program, DisplayDeviceState.ProgrammingPrepared)]
	[InlineData(DeviceStatus.PacketRetrieved, WorkType.Utilize, DisplayDeviceState.ProgrammingPending)]
	[InlineData(DeviceStatus.ProgrammingStarted, WorkType.Clear, DisplayDeviceState.ClearingIncomplete)]
	[InlineData(DeviceStatus.Programmed, WorkType.Clear, DisplayDeviceState.Programmed)]
	public void StatusAndWorkTypeGiveTheDisplayedState(DeviceStatus status, WorkType workType, DisplayDeviceState expected)
	{
		Assert.Equal(expected, DeviceMappers.ToDisplayState(status, workType));
	}

	[Theory]
	[InlineData(DeviceStatus.Planned, WorkType.Unknown)]
	[InlineData(DeviceStatus.Cleared, WorkType.Program)]
	public void UnknownCombinationsThrow(DeviceStatus status, WorkType workType)
	{
		Assert.ThrowsAny<ArgumentException>(() => DeviceMappers.ToDisplayState(status, workType));
	}
}
