using JaldaTra.Domain.Common;
using Xunit;

namespace JaldaTra.Tests.Domain;

public class NetworkAddressValidationsTests
{
	[Theory]
	[InlineData("10.0.0.1", true)]
	[InlineData("255.255.255.255", true)]
	[InlineData("10.0.0.256", false)]
	[InlineData("10.0.01.1", false)]
	[InlineData("10.0.0", false)]
	[InlineData("10..0.1", false)]
	public void IPv4Address(string address, bool valid)
	{
		Assert.Equal(valid, NetworkAddressValidations.IsValidIPv4Address(address));
	}

	[Theory]
	[InlineData("255.255.255.0", true)]
	[InlineData("255.255.240.0", true)]
	[InlineData("0.0.0.0", true)]
	[InlineData("255.0.255.0", false)]
	[InlineData("255.255.255.1", false)]
	public void SubnetMaskOnesAreContiguous(string mask, bool valid)
	{
		Assert.Equal(valid, NetworkAddressValidations.IsValidSubnetMask(mask));
	}
}
