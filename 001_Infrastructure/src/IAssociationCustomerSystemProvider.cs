using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain.CustomerSystem;

/// <summary>
/// Lists the customer systems the user is associated with; implemented by AssociationCustomerSystemProvider.
/// </summary>
public interface IAssociationCustomerSystemProvider
{
    Task<List<CustomerSystemInfo>> GetCustomerSystems();
}
