/*
 * Declares reading the customer system, either alone or together with its licenses.
 */
using JaldaTra.Domain.Licenses.Get;

namespace JaldaTra.Domain.Licenses;

public interface ILicensesProvider
{
    Task<CustomerSystemWithLicensesDto> GetLicenses();
    Task<CustomerSystemDto> GetCustomerSystem();

}
