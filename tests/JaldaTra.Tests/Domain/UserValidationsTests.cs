using JaldaTra.Domain.Common.Validation;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Shared.Users;
using Xunit;

namespace JaldaTra.Tests.Domain;

public class UserValidationsTests
{
	[Theory]
	[InlineData(UserState.Invited, true)]
	[InlineData(UserState.Created, false)]
	[InlineData(UserState.Active, false)]
	[InlineData(UserState.Disabled, false)]
	[InlineData(UserState.Unknown, false)]
	public void OnlyAnInvitedUserCountsAsInvited(UserState state, bool invited)
	{
		Assert.Equal(invited, UserInvitationHelper.IsUserInvited(state));
	}

	[Theory]
	[InlineData("+41 44 668 18 00", true)]
	[InlineData("+358401234567", true)]
	[InlineData("0446681800", false)]
	[InlineData("+41 44 668", false)]
	[InlineData("+not a number", false)]
	[InlineData(" ", false)]
	public void PhoneNumberMustBeInternationalAndValid(string number, bool valid)
	{
		Assert.Equal(valid, PhoneNumberValidation.IsValidPhoneNumber(number));
	}

	[Fact]
	public void UserSearchSendsFiltersByName()
	{
		var query = new UserQueryParameters { States = [UserState.Invited], HasAnyUserRight = false, Search = "anna" };

		Assert.EndsWith("&hasanyuserright=False&states=Invited&search=anna", query.ToString());
	}

	[Theory]
	[InlineData(51, 0, 0)]
	[InlineData(0, 51, 0)]
	[InlineData(0, 0, 256)]
	public void OversizedUserSearchIsRefused(int roles, int premises, int searchLength)
	{
		var query = new UserQueryParameters
		{
			Roles = Enumerable.Range(0, roles).Select(_ => Guid.NewGuid()).ToList(),
			Premises = Enumerable.Range(0, premises).Select(_ => Guid.NewGuid()).ToList(),
			Search = new string('a', searchLength),
		};

		Assert.Throws<ArgumentException>(() => query.ToString());
	}
}
