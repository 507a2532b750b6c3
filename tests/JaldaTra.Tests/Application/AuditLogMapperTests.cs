using JaldaTra.Domain.AuditLogs.Get;
using JaldaTra.Shared.AuditLogs;
using JaldaTra.Shared.Keys;
using Xunit;

namespace JaldaTra.Tests.Application;

public class AuditLogMapperTests
{
	[Theory]
	[InlineData(KeyType.KeyFob, "fob@example.test", AuditTrailLogEntryEventType.AccessDenied)]
	[InlineData(KeyType.RemoteOpeningKey, "-", AuditTrailLogEntryEventType.AccessGranted)]
	public void EntryCarriesTheKeyHoldersNameAndTheErrorCodeApart(KeyType keyType, string expectedUser, AuditTrailLogEntryEventType expectedEvent)
	{
		var key = new EntryLogKeyDto { Email = "fob@example.test", KeyType = keyType };
		var dto = new AuditTrailDto(AuditTrailLogEntryEventType.AccessDenied, AuditTrailLogEntrySourceType.Lock, null, "E12",
			null!, key, null!, Guid.NewGuid(), [], DateTime.UtcNow);

		var entry = dto.ToAuditEntry();

		Assert.Equal(expectedUser, entry.UserName);
		Assert.Equal("E12", entry.Details);
		Assert.Equal(expectedEvent, entry.EventType);
	}
}
