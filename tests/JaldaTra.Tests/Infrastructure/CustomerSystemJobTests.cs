using JaldaTra.Tests.Application;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

public class CustomerSystemJobTests
{
	// The customer-system selection offers the user's associations that name a customer system
	// and a region; a missing name shows as empty.
	[Fact]
	public async Task SelectionOffersAssociationsWithACustomerSystemAndRegion()
	{
		Guid hall = Guid.NewGuid(), annex = Guid.NewGuid();
		var backend = new JsonBackend().Answer("/api/v1/associations", $$"""
			{"data":[
			{"region":"eu","customerSystemId":"{{hall}}","customerSystemName":"Hall"},
			{"region":"us","customerSystemId":"{{annex}}"},
			{"region":"eu"},
			{"customerSystemId":"{{Guid.NewGuid()}}","customerSystemName":"No region"}],"page":1,"pageSize":20,"totalCount":4}
			""");

		var sites = await new AssociationCustomerSystemProvider(new AssociationsProvider(backend)).LoadItems();

		Assert.Equal([(hall, "Hall", "eu"), (annex, "", "us")], sites.Select(s => (s.CustomerSystemId, s.CustomerSystemName, s.Region)));
	}
}
