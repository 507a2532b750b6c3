using JaldaTra.Shared.Roles;
using Xunit;

namespace JaldaTra.Tests.Application;

public class RangeMergerTests
{
	private static readonly Guid Role = Guid.NewGuid();

	private static GroupKey Period(Guid role, string? start, string? end) =>
		new(role, Guid.NewGuid(), "role", start is null ? null : DateTime.Parse(start), end is null ? null : DateTime.Parse(end), false, true, RoleType.Basic, "UTC", true);

	[Theory]
	[InlineData("2026-01-01", "2026-01-10", "2026-01-05", "2026-01-20", 1, "2026-01-01", "2026-01-20")]
	[InlineData("2026-01-01", "2026-01-10", "2026-01-10", "2026-01-20", 1, "2026-01-01", "2026-01-20")]
	[InlineData("2026-01-01", "2026-01-10", "2026-01-11", "2026-01-20", 2, "2026-01-01", "2026-01-10")]
	[InlineData("2026-01-05", null, "2026-01-01", "2026-01-06", 1, "2026-01-01", null)]
	[InlineData(null, "2026-01-10", "2026-01-05", "2026-01-20", 1, null, "2026-01-20")]
	public void PeriodsOfOneRoleMergeWhenTheyOverlapOrTouch(string? start1, string? end1, string? start2, string? end2, int count, string? firstStart, string? firstEnd)
	{
		var merged = RangeMerger.MergeOverlapping([Period(Role, start1, end1), Period(Role, start2, end2)]);

		Assert.Equal(count, merged.Count);
		Assert.Equal(firstStart is null ? null : DateTime.Parse(firstStart), merged[0].StartDate);
		Assert.Equal(firstEnd is null ? null : DateTime.Parse(firstEnd), merged[0].EndDate);
	}

	[Fact]
	public void PeriodsOfDifferentRolesStayApart()
	{
		var merged = RangeMerger.MergeOverlapping([Period(Role, "2026-01-01", "2026-01-10"), Period(Guid.NewGuid(), "2026-01-01", "2026-01-10")]);

		Assert.Equal(2, merged.Count);
	}
}
