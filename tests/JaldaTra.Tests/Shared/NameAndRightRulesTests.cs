using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Users;
using Xunit;

namespace JaldaTra.Tests.Shared;

public class NameAndRightRulesTests
{
	[Theory]
	[InlineData("A1", "Door", "A1, Door")]
	[InlineData(" ", "Door", "Door")]
	[InlineData("A1", "", "A1")]
	public void PlacementCodeAndNameRoundTrip(string code, string name, string label)
	{
		Assert.Equal(label, LockNameMapper.MapPlacementCodeAndNameToString(code, name));
		if (!string.IsNullOrWhiteSpace(code) && name.Length > 0)
		{
			Assert.Equal(name, LockNameMapper.ParseNameFromDisplayString(label, code));
		}
	}

	[Theory]
	[InlineData("B2, Gate", "A1", "B2, Gate")]
	[InlineData("A1, Gate", "", "A1, Gate")]
	[InlineData("a1, Gate", "A1", "a1, Gate")]
	public void LabelWithoutTheCodePrefixStaysWhole(string label, string code, string expected)
	{
		Assert.Equal(expected, LockNameMapper.ParseNameFromDisplayString(label, code));
	}

	[Theory]
	[InlineData("Ann", "Lee", "Lee, Ann")]
	[InlineData("Ann", " ", "Ann")]
	[InlineData(null, "Lee", "Lee")]
	[InlineData("", "", "")]
	public void FullName(string? first, string? last, string expected)
	{
		Assert.Equal(expected, UserNameConverter.GetFullName(first, last));
	}

	[Theory]
	[InlineData(new[] { "Operator", UserRights.ViewAllLogs }, true)]
	[InlineData(new[] { "manageusers" }, false)]
	[InlineData(new string[0], false)]
	public void IsAdmin(string[] rights, bool expected)
	{
		Assert.Equal(expected, UserRights.IsAdmin(rights));
	}
}
