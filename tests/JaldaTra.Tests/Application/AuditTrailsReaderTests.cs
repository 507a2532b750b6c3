using JaldaTra.Domain.AuditLogs;
using JaldaTra.Domain.AuditLogs.Get;
using JaldaTra.Domain.Common;
using Xunit;

namespace JaldaTra.Tests.Application;

public class AuditTrailsReaderTests
{
	private sealed class Provider(params string?[] tokens) : IAuditLogsProvider
	{
		private readonly Queue<string?> _tokens = new(tokens);
		public List<(string? Token, DateTime? To)> Calls { get; } = [];

		public Task SendFullAuditTrails(string serialNumber, string packet) => Task.CompletedTask;

		public Task<TokenPagedResult<AuditTrailDto>> GetAuditTrails(AuditTrailsQueryParameters parameters)
		{
			Calls.Add((parameters.NextToken, parameters.To));
			return Task.FromResult(new TokenPagedResult<AuditTrailDto> { Data = [], NextToken = _tokens.Dequeue()! });
		}
	}

	[Fact]
	public async Task LoadMoreFollowsTheTokenToTheWholeEndDayAndStopsWhenItRunsOut()
	{
		var provider = new Provider("t1", null);
		var reader = new AuditTrailsReader(provider, null!);
		var day = new DateTime(2026, 3, 2, 0, 0, 0, DateTimeKind.Local);

		await reader.GetAuditTrails(new AuditTrailsQueryParameters(["lock"]) { To = day });
		Assert.True(reader.HasAuditTrails());
		await reader.GetAllAuditTrails();
		Assert.False(reader.HasAuditTrails());
		Assert.Empty(await reader.GetAllAuditTrails());

		Assert.Equal(2, provider.Calls.Count);
		Assert.Equal("t1", provider.Calls[1].Token);
		Assert.Equal(day.AddDays(1).AddSeconds(-1).ToUniversalTime(), provider.Calls[0].To);
	}
}
