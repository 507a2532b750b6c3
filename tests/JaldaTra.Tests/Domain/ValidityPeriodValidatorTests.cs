using JaldaTra.Domain.Users.Validations;
using JaldaTra.Shared.Users;
using Xunit;

namespace JaldaTra.Tests.Domain;

public class ValidityPeriodValidatorTests
{
	private static readonly DateTime Now = new(2026, 3, 10, 12, 0, 0);

	private static DateTime? At(string? value) => value is null ? null : DateTime.Parse(value);

	[Theory]
	[InlineData("2026-03-09 13:00", null, ValidityPeriodValidationResult.PastDate)]
	[InlineData("2026-03-10 11:00", null, ValidityPeriodValidationResult.PastTime)]
	[InlineData(null, "2026-03-09 13:00", ValidityPeriodValidationResult.PastEndDate)]
	[InlineData(null, "2026-03-10 11:00", ValidityPeriodValidationResult.PastEndTime)]
	[InlineData("2026-03-12 10:00", "2026-03-11 12:00", ValidityPeriodValidationResult.OverlappingDates)]
	[InlineData("2026-03-12 10:00", "2026-03-12 10:00", ValidityPeriodValidationResult.OverlappingTimes)]
	[InlineData("2026-03-12 10:00", "2026-03-12 11:00", ValidityPeriodValidationResult.Ok)]
	public void PeriodAgainstNowAndItself(string? start, string? end, ValidityPeriodValidationResult expected)
	{
		var result = new ValidityPeriodValidator().Validate(At(start), At(start), At(end), At(end), Now);

		Assert.Equal(expected, result);
	}

	[Theory]
	[InlineData("2026-03-01 08:00", "2026-03-01 12:00", "2026-03-01 11:00", "2026-03-01 14:00", true)]
	[InlineData("2026-03-01 08:00", "2026-03-01 12:00", "2026-03-01 12:00", "2026-03-01 14:00", false)]
	[InlineData("2026-03-01 08:00", null, "2026-05-01 00:00", "2026-05-02 00:00", true)]
	[InlineData("2026-03-01 08:00", "2026-03-02 08:00", "2026-03-05 00:00", null, false)]
	public void ConflictingPeriods(string start1, string? end1, string start2, string? end2, bool conflicting)
	{
		var result = new ValidityPeriodValidator().IsConflictingPeriods(
			At(start1), At(start1), At(end1), At(end1), At(start2), At(start2), At(end2), At(end2));

		Assert.Equal(conflicting, result);
	}
}
