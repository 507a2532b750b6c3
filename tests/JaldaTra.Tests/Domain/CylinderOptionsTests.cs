using JaldaTra.Domain.Locks;
using JaldaTra.Shared.OnlineDevices;
using Xunit;

namespace JaldaTra.Tests.Domain;

public class CylinderOptionsTests
{
	// Adding or updating an online device sends the product code its cylinder names, also one
	// whose member name is mixed case.
	[Fact]
	public void AMixedCaseCylinderGivesItsOnlineProductCode()
	{
		Assert.Equal(OnlineDeviceProductCode.UniCuBG11, CylinderOptions.CylinderToOnlineProductCode("UniCuBG11"));
	}
}
