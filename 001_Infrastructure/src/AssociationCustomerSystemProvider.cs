/*
 * Turns the association list into customer sites. Only associations that carry both a customer
 * system id and a region are kept, and a missing system name becomes an empty string, so no site
 * gets a null name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Domain.Associations;
using JaldaTra.Domain.CustomerSystem;

internal class AssociationCustomerSystemProvider : IItemListProvider
{
    private readonly IAssociationsProvider associationsProvider;

    public AssociationCustomerSystemProvider(IAssociationsProvider associationsProvider)
    {
        this.associationsProvider = associationsProvider;
    }

    public async Task<List<CustomerSite>> LoadItems()
    {
        var associations = (await associationsProvider.GetAssociations()).Data;

        return associations
            .Where(x => x.CustomerSystemId.HasValue && x.Region != null)
            .Select(x => new CustomerSite(x.CustomerSystemId!.Value, x.CustomerSystemName ?? string.Empty, x.Region))
            .ToList();
    }
}
