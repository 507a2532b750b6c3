using JaldaTra.Domain.Common.Validation;
using JaldaTra.Domain.Users;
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
}
