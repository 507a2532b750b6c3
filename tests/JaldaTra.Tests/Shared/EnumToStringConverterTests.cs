using JaldaTra.Shared;
using JaldaTra.Shared.AuditLogs;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.OnlineDevices;
using Xunit;

namespace JaldaTra.Tests.Shared;

public class EnumToStringConverterTests
{
	[Fact]
	public void SharedStringsAnswerFromTheEmbeddedResource()
	{
		Assert.Equal("K5Keys", SharedStrings.K5Keys);
	}

	[Theory]
	[InlineData(KeyType.RemoteOpeningKey, "RemoteUnlock")]
	[InlineData(KeyType.K5Key, "K5Key")]
	[InlineData(KeyType.SnapOpenKey, "SnapOpenKey")]
	public void KeyTypeText(KeyType type, string expected)
	{
		Assert.Equal(expected, EnumToStringConverter.Convert(type));
	}

	[Theory]
	[InlineData(AuditTrailLogEntryEventType.AccessGranted, new AuditLogEntryLogAdditionalEventType[0], KeyType.KeyFob, "AccessGranted")]
	[InlineData(AuditTrailLogEntryEventType.RelayInput, new[] { AuditLogEntryLogAdditionalEventType.RelayOff, AuditLogEntryLogAdditionalEventType.RelayOn }, null, "RelayActivated")]
	[InlineData(AuditTrailLogEntryEventType.RelayInput, new[] { AuditLogEntryLogAdditionalEventType.RelayOff }, null, "RelayDeactivated")]
	[InlineData(AuditTrailLogEntryEventType.RelayInput, new AuditLogEntryLogAdditionalEventType[0], null, "RelayInput")]
	[InlineData(AuditTrailLogEntryEventType.AccessGranted, new[] { AuditLogEntryLogAdditionalEventType.RelayOn }, KeyType.RemoteOpeningKey, "RelayActivated")]
	public void AuditEventText(AuditTrailLogEntryEventType type, AuditLogEntryLogAdditionalEventType[] properties, KeyType? keyType, string expected)
	{
		Assert.Equal(expected, EnumToStringConverter.Convert(type, properties.ToList(), keyType));
	}

	[Theory]
	[InlineData(OnlineDeviceProductCode.N510_200, "OnlineDeviceProductCode_HotSpotN510_200")]
	[InlineData(OnlineDeviceProductCode.N507, "OnlineDeviceProductCode_N507")]
	[InlineData(OnlineDeviceProductCode.Unknown, "Unknown")]
	public void ProductCodeText(OnlineDeviceProductCode code, string expected)
	{
		Assert.Equal(expected, EnumToStringConverter.Convert(code));
	}
}
