using JaldaTra.Domain.Common;
using Xunit;

namespace JaldaTra.Tests.Domain;

public class DeviceSerialNumberValidationsTests
{
	[Theory]
	[InlineData("12345678", true)]
	[InlineData("123456789", true)]
	[InlineData("01234567", false)]
	[InlineData("1234567", false)]
	[InlineData("1234567890", false)]
	[InlineData("1234x678", false)]
	[InlineData("", false)]
	public void SerialNumberRule(string serial, bool valid)
	{
		Assert.Equal(valid, DeviceSerialNumberValidations.IsValidSerialNumber(serial));
	}
}
