using JaldaTra.Application.CustomerSystem;

namespace dalbeNia.wpf.IxneZo.Login.CustomerSystemSelection.Mappers;

public static class CustomerSystemMappers
{
    /// <summary>
    /// Every mapped item gets false as its third argument, whatever the source data holds.
    /// </summary>
    public static CustomerSystemItem ToCustomerSystemItem(this CustomerSystemData customerSystem,
        CognitoEnvironment environment) =>
        new(customerSystem.Id(), customerSystem.Name(), false, customerSystem.AbbreviatedName(), environment);
}
