/*
 * Extension that builds a CustomerSystemItem from a CustomerSite and the given environment,
 * copying the name, id and region and passing false as the third argument.
 */
using JaldaTra.Application.CustomerSystem;

namespace dalbeNia.wpf.IxneZo.Login.CustomerSystemSelection.Mappers;

public static class CustomerSystemMappers
{
    public static CustomerSystemItem ToCustomerSystemItem(this CustomerSite customerSystem,
        CognitoEnvironment environment) =>
        new(customerSystem.CustomerSystemName, customerSystem.CustomerSystemId, false, customerSystem.Region, environment);
}
